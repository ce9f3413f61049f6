/*
 * Scrolls the _BGGradient texture offset of this object's material by speedX and speedY per second
 * while scrollBg is set.
 */
using UnityEngine;

public class ScrollBackground : MonoBehaviour {
	
	Material EffectMaterial;

	public bool scrollBg;
    public float speedX;
    public float speedY; 
    public float positionX;
    public float positionY;


	void Start () 	{
		EffectMaterial = GetComponent<MeshRenderer>().material;
	}
	
	// Update is called once per frame
	void Update () {

		if (scrollBg){
			positionX = positionX + Time.deltaTime * speedX; 
			positionY = positionY + Time.deltaTime * speedY; 

			// Reaching 1 or -1 snaps the offset back to 0 rather than keeping the overshoot.
			if (positionX >= 1){
				positionX = 0;
			} else if(positionX <= -1){
				positionX = 0;
			}
			if (positionY >= 1){
				positionY = 0;
			} else if (positionY <= -1){
				positionY = 0;
			}

			EffectMaterial.SetTextureOffset("_BGGradient", new Vector2(positionX, positionY));
		}
	}
}
