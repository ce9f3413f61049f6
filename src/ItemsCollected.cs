using UnityEngine;

/// <summary>
/// The prizes won on the way; ActivatePrizesScript shows the ones that are set.
/// </summary>
public class ItemsCollected : MonoBehaviour
{
    [Header("Prizes")]
    public bool dog;
    public bool drill;
    public bool fertalizer;
    public bool van;
    public bool demon;
    public bool goat;
}
