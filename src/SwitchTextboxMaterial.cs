/*
 * Swaps the dialogue box sprite when another script raises one of the switch flags. Each flag is
 * cleared as it is handled, so it acts as a one-shot request processed on this object's next
 * Update.
 */
using UnityEngine;
using UnityEngine.UI;

public class SwitchTextboxMaterial : MonoBehaviour
{
    [Header("Connections")]
    public Image uiTextBox;

    [Header("Sprites")]
    public Sprite defaultBox;
    public Sprite kirstenBox;
    public Sprite plantBox;
    public Sprite moonBox;
    public Sprite codeBox;
    public Sprite hunterBox;

    [Header("Triggers")]
    public bool switchToDefault;
    public bool switchToKirsten;
    public bool switchToPlant;
    public bool switchToMoon;
    public bool switchToCode;
    public bool switchToHunter;

    private void Start()
    {
        // At start, uiTextBox is replaced with this object's own Image, overriding any value
        // assigned in the Inspector.
        uiTextBox = GetComponent<Image>();
    }

    /// <summary>
    /// Flags are checked in declaration order, so if several are raised in the same frame, the last
    /// one checked sets the final sprite, with hunter winning over all the others.
    /// </summary>
    private void Update()
    {
        if (switchToDefault == true)
        {
            switchToDefault = false;
            uiTextBox.sprite = defaultBox;
        }

        if (switchToKirsten == true)
        {
            switchToKirsten = false;
            uiTextBox.sprite = kirstenBox;
        }

        if (switchToPlant == true)
        {
            switchToPlant = false;
            uiTextBox.sprite = plantBox;
        }

        if (switchToMoon == true)
        {
            switchToMoon = false;
            uiTextBox.sprite = moonBox;
        }

        if (switchToCode == true)
        {
            switchToCode = false;
            uiTextBox.sprite = codeBox;
        }

        if (switchToHunter == true)
        {
            switchToHunter = false;
            uiTextBox.sprite = hunterBox;
        }
    }
}
