// Stand-in for Unity's animation, audio, lights, cameras, renderers, assets and application
// services: each records what the scripts set on it so a host can see it. Nothing is drawn or
// heard. Not the Unity engine.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public class Animator : Behaviour
	{
		/// <summary>Every trigger set, in order.</summary>
		public List<string> triggers = new List<string>();
		public void SetTrigger(string name) { triggers.Add(name); }

		internal override Component CloneTo(GameObject copy)
		{
			Animator clone = (Animator)base.CloneTo(copy);
			clone.triggers = new List<string>();
			return clone;
		}
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		private float _volume = 1f;
		public AudioClip clip;
		public float pitch = 1f;
		public float time;
		public bool isPlaying { get; private set; }
		public float volume { get { return _volume; } set { _volume = Mathf.Clamp01(value); } }

		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
		public void PlayOneShot(AudioClip oneShot) { isPlaying = true; }
	}

	public class Light : Behaviour { }

	public class Camera : Behaviour
	{
		/// <summary>Where the frame is rendered; OnRenderImage gets it as the destination when set.</summary>
		public RenderTexture targetTexture;
		/// <summary>These scenes lock the cursor at the centre, so every ray runs along the camera's forward.</summary>
		public Ray ScreenPointToRay(Vector3 position) { return new Ray(transform.position, transform.forward); }
	}

	public class Texture : Object
	{
		public FilterMode filterMode = FilterMode.Bilinear;
	}

	public enum FilterMode { Point, Bilinear, Trilinear }

	public class RenderTexture : Texture
	{
		/// <summary>What the last Blit into this texture took.</summary>
		public Texture blitSource;
		public Material blitMaterial;
	}

	public class Sprite : Object { }

	public class Material : Object
	{
		private readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
		public Texture mainTexture;
		public void SetTextureOffset(string name, Vector2 value) { offsets[name] = value; }
		public Vector2 GetTextureOffset(string name) { return offsets.TryGetValue(name, out Vector2 value) ? value : Vector2.zero; }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		private Material _material;
		public Material material { get { return _material ?? (_material = new Material()); } set { _material = value; } }
	}

	public class MeshRenderer : Renderer { }

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
		public bool flipX;
	}

	public class TextAsset : Object
	{
		public TextAsset(string text) { this.text = text; }
		public string text { get; internal set; }
	}

	public static class Graphics
	{
		public static void Blit(Texture source, RenderTexture dest) { Blit(source, dest, null); }
		public static void Blit(Texture source, RenderTexture dest, Material mat)
		{
			dest.blitSource = source;
			dest.blitMaterial = mat;
		}
	}

	public enum CursorLockMode { None, Locked, Confined }

	public static class Cursor
	{
		public static bool visible = true;
		public static CursorLockMode lockState;
	}

	public static class Application
	{
		private static string dataPath;
		public static bool isPlaying = true;

		/// <summary>A real folder for saved data, made on first use.</summary>
		public static string persistentDataPath
		{
			get { return dataPath ?? (persistentDataPath = Path.Combine(Path.GetTempPath(), "unity-standin-data")); }
			set { dataPath = Directory.CreateDirectory(value).FullName; }
		}
	}

	public static class Debug
	{
		/// <summary>Every message logged, in order.</summary>
		public static readonly List<string> messages = new List<string>();
		public static void Log(object message) { messages.Add(message?.ToString()); }
	}

	[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
	public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Class)]
	public class ExecuteInEditMode : Attribute { }
	[AttributeUsage(AttributeTargets.Class)]
	public class CreateAssetMenuAttribute : Attribute
	{
		public string fileName, menuName;
		public int order;
	}
}

namespace UnityEngine.Serialization
{
	[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
	public class FormerlySerializedAsAttribute : Attribute { public FormerlySerializedAsAttribute(string oldName) { } }
}

namespace UnityEngine.SceneManagement
{
	public struct Scene { public string name; }

	/// <summary>Records the scene loaded; nothing else is loaded.</summary>
	public static class SceneManager
	{
		private static string active = "";
		public static void LoadScene(string sceneName) { active = sceneName; }
		public static Scene GetActiveScene() { return new Scene { name = active }; }
		internal static void Reset() { active = ""; }
	}
}

namespace UnityEngine.UI
{
	public class Image : Behaviour
	{
		public Sprite sprite;
		public Color color = Color.white;
	}

	public class InputField : Behaviour
	{
		public string text = "";
		public bool interactable = true;
		public bool isFocused { get; private set; }
		public void ActivateInputField() { isFocused = true; }
	}
}
