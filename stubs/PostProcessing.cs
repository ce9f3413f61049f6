// Stand-in for Unity's post-processing stack (UnityEngine.Rendering.PostProcessing): a volume's
// profile holds effect settings whose parameters the scripts set. Nothing is rendered. Not the
// real package.
using System.Collections.Generic;

namespace UnityEngine.Rendering.PostProcessing
{
	public class FloatParameter
	{
		public float value;
	}

	public class PostProcessEffectSettings : ScriptableObject { }

	public sealed class ChromaticAberration : PostProcessEffectSettings
	{
		public FloatParameter intensity = new FloatParameter();
	}

	public sealed class PostProcessProfile : ScriptableObject
	{
		public List<PostProcessEffectSettings> settings = new List<PostProcessEffectSettings>();

		public bool TryGetSettings<T>(out T outSettings) where T : PostProcessEffectSettings
		{
			foreach (PostProcessEffectSettings s in settings)
			{
				if (s is T found)
				{
					outSettings = found;
					return true;
				}
			}
			outSettings = null;
			return false;
		}
	}

	public sealed class PostProcessVolume : MonoBehaviour
	{
		public PostProcessProfile profile;
	}
}
