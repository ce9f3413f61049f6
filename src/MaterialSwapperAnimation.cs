using UnityEngine;

public class MaterialSwapperAnimation : MonoBehaviour
{
    public Texture[] textures;
    public float changeInterval = 0.35f;
    private float swapTimer;
    public Renderer rend;
    public int[] orderOfAnimation; // Unique
    private int index; // Making sure this loops

    // Start is called before the first frame update
    void Start()
    {
        rend = GetComponent<Renderer>();
        swapTimer = Time.time;
    }

    // Update is called once per frame
    void Update()
    {
        if (Time.time - swapTimer >= changeInterval)
        {
            // index is advanced before use, so the first swap shows orderOfAnimation[1] and
            // element 0 appears only after wrapping.
            index++;

            if (index == orderOfAnimation.Length)
            {
                index = 0;
            }
            // Entries past the end of textures are skipped, keeping the previous texture for that
            // interval.
            if (textures.Length > orderOfAnimation[index])
            {
                rend.material.mainTexture = textures[orderOfAnimation[index]];
            }

            swapTimer = Time.time;
        }
    }
}
