using UnityEngine;

/// <summary>
/// Options that last the whole show; StartGameScript sets the difficulty and the games read it.
/// </summary>
public class GlobalOptions : MonoBehaviour
{
    [Header("Difficulty")]
    public bool hardMode;
}
