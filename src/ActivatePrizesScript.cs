/*
 * Once at start, shows or hides each of six prize objects according to the matching flag on the
 * ItemsCollected record, with the fertalizer flag driving the crud object.
 */
using UnityEngine;
using UnityEngine.UI;

public class ActivatePrizesScript : MonoBehaviour
{
    public ItemsCollected itemList;

    public GameObject puppy;
    public GameObject drill;
    public GameObject crud;
    public GameObject van;
    public GameObject demon;
    public GameObject goat;

    private void Start()
    {
        puppy.SetActive(itemList.dog);
        drill.SetActive(itemList.drill);
        crud.SetActive(itemList.fertalizer);
        van.SetActive(itemList.van);
        demon.SetActive(itemList.demon);
        goat.SetActive(itemList.goat);
    }

    private void Update()
    {

    }
}
