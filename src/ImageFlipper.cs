/*
 * Cycles a UI Image through sprites, advancing one every timeToSwap seconds and wrapping to the
 * first after the last.
 */
using UnityEngine;
using UnityEngine.UI;

public class ImageFlipper : MonoBehaviour
{
	public Sprite[] sprites;
	private float swapTimer;
	public float timeToSwap;
	private int spriteCounter;
	private Image imageToFlip;
	void Start()
	{
		imageToFlip = GetComponent<Image>();
		swapTimer = Time.time;
	}

	void Update()
	{
		if (Time.time - swapTimer >= timeToSwap)
		{
			// The first swap shows sprites[1], not sprites[0].
			spriteCounter += 1;

			if (spriteCounter == sprites.Length)
			{
				spriteCounter = 0;
			}

			imageToFlip.sprite = sprites[spriteCounter];

			swapTimer = Time.time;
		}
	}
}
