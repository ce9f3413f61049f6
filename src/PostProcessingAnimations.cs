/*
 * Fades chromatic aberration and a retro effect's ColorDepth on a post-process volume over
 * transitionTime seconds. Other scripts set fadeInTrigger or fadeOutTrigger, and the next Update
 * clears the flag and starts the timed lerp. FadeIn and FadeOut jump straight to the end values.
 */
using UnityEngine;
using UnityEngine.Rendering.PostProcessing;

public class PostProcessingAnimations : MonoBehaviour {

	public PostProcessVolume volume;
	public float transitionTime = 3.0f;
	public bool fadeInTrigger;
	public bool fadeOutTrigger;
	private bool fadingOut;
	private bool fadingIn;
	private float fadeValue;
	private float transitionTimer;


	private ChromaticAberration chromaSettings;
	private RetroPostProcessEffect retroSettings;

	void Start () {

		volume.profile.TryGetSettings(out chromaSettings);
		volume.profile.TryGetSettings(out retroSettings);
	}
	
	// Update is called once per frame
	void Update () {

		if (fadeInTrigger){
			fadeInTrigger = false;
			fadingIn = true;
			transitionTimer = Time.time;
		}
		if (fadeOutTrigger){
			fadeOutTrigger = false;
			fadingOut = true;
			transitionTimer = Time.time;
		}

		if (fadingOut){
			// Lerp clamps, so the values hold at their end once fadeValue passes 1. With
			// transitionTime 3, one and a half seconds in gives intensity 0.55.
			fadeValue = (Time.time - transitionTimer) / transitionTime;
			chromaSettings.intensity.value = Mathf.Lerp(0.1f, 1, fadeValue);
			retroSettings.ColorDepth.value = Mathf.Lerp(0.1f, 0, fadeValue);
			
			if (fadeValue >= 1){
				fadingOut = false;
			}
		}

		if (fadingIn){
			fadeValue = (Time.time - transitionTimer) / transitionTime;
			chromaSettings.intensity.value = Mathf.Lerp(1, 0.1f, fadeValue);
			retroSettings.ColorDepth.value = Mathf.Lerp(0, 0.1f, fadeValue);
			if (fadeValue >= 1){
				fadingIn = false;
			}
		}
		
	}

	public void FadeOut(){
		chromaSettings.intensity.value = 1;
		retroSettings.ColorDepth.value = 0;
	}
	public void FadeIn(){
		chromaSettings.intensity.value = 0.1f;
		retroSettings.ColorDepth.value = 0.1f;
	}
}
