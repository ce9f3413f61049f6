// Stand-in for the Super Text Mesh asset: holds the text and reads it out over time (readDelay
// seconds a character) until it has all been read or SkipToEnd is called. Nothing is drawn or
// voiced. Not the real asset.
using UnityEngine;

public class SuperTextMesh : MonoBehaviour
{
	private string _text = "";
	private float readStart;
	private bool skipped;

	public float readDelay = 0.05f;
	public AudioSource audioSource;
	public AudioClip[] audioClips;
	public Color32 color = new Color32(255, 255, 255, 255);

	public string text
	{
		get { return _text; }
		set
		{
			_text = value ?? "";
			readStart = Time.time;
			skipped = false;
		}
	}

	public bool reading
	{
		get { return !skipped && _text.Length > 0 && Time.time - readStart < readDelay * _text.Length; }
	}

	public void SkipToEnd() { skipped = true; }

	/// <summary>Redraws the mesh in the real asset; the stand-in draws nothing.</summary>
	public void Rebuild() { }
}
