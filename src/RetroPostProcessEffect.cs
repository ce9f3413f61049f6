using UnityEngine.Rendering.PostProcessing;

/// <summary>
/// Settings of the retro screen effect; PostProcessingAnimations fades its colour depth.
/// </summary>
[System.Serializable]
public sealed class RetroPostProcessEffect : PostProcessEffectSettings
{
    public FloatParameter ColorDepth = new FloatParameter { value = 0.1f };
}
