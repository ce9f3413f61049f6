// Stand-in for Unity's player loop, Time and coroutines: a host calls EngineLoop.Step to run one
// frame of the scene as the engine would. Not the Unity engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float timeScale = 1f;
		public static int frameCount { get; internal set; }
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal IEnumerator routine;
		internal MonoBehaviour owner;
		internal int waitFrame;
		internal float resumeAt;
		internal Coroutine waitFor;
		internal bool done;
	}

	/// <summary>The player loop. Each Step runs one frame: Start on behaviours not yet started,
	/// FixedUpdate and the rigidbodies, Update and the nav agents, coroutines, LateUpdate,
	/// OnRenderImage under enabled cameras, then the Destroys that are due.</summary>
	public static class EngineLoop
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		private static readonly List<Coroutine> coroutines = new List<Coroutine>();
		private static readonly List<(Object target, float time)> destroys = new List<(Object, float)>();
		private static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		/// <summary>Empties the scene and sets time, input and the recorded engine state back to their start.</summary>
		public static void Reset()
		{
			foreach (GameObject g in objects) g.inScene = false;
			objects.Clear();
			coroutines.Clear();
			destroys.Clear();
			Time.time = 0f;
			Time.deltaTime = 0f;
			Time.timeScale = 1f;
			Time.frameCount = 0;
			Application.isPlaying = true;
			Input.Reset();
			Cursor.visible = true;
			Cursor.lockState = CursorLockMode.None;
			SceneManagement.SceneManager.Reset();
			Debug.messages.Clear();
		}

		/// <summary>Runs one frame of dt seconds (scaled by Time.timeScale).</summary>
		public static void Step(float dt = 1f / 60f)
		{
			Time.deltaTime = dt * Time.timeScale;
			Time.time += Time.deltaTime;
			Time.frameCount++;

			foreach (Behaviour b in Behaviours().Where(b => !b.started).ToList())
			{
				if (!Live(b) || b.started) continue;
				b.started = true;
				if (b is MonoBehaviour m) Call(m, "Start", null);
			}
			// FixedUpdate runs exactly once per Step here, at the frame's own deltaTime, unlike
			// Unity, which runs it zero or more times per frame on a fixed timestep.
			EachScript("FixedUpdate");
			foreach (Component c in Components().ToList())
			{
				// This loop moves a rigidbody only by its velocity times deltaTime and adds no
				// gravity and resolves no collisions, unlike Unity's physics, which does both.
				if (c is Rigidbody body && Live(body)) body.transform.position += body.velocity * Time.deltaTime;
				if (c is Rigidbody2D body2D && Live(body2D)) body2D.transform.position += (Vector3)(body2D.velocity * Time.deltaTime);
			}
			EachScript("Update");
			foreach (AI.NavMeshAgent agent in Components().OfType<AI.NavMeshAgent>().ToList())
			{
				if (Live(agent)) agent.Move(Time.deltaTime);
			}
			RunCoroutines();
			EachScript("LateUpdate");
			foreach (GameObject g in objects.ToList())
			{
				Camera camera = g.GetComponent<Camera>();
				if (camera == null || !Live(camera)) continue;
				foreach (MonoBehaviour m in g.components.OfType<MonoBehaviour>().ToList())
				{
					if (Live(m) && m.started) Call(m, "OnRenderImage", new RenderTexture(), camera.targetTexture ?? new RenderTexture());
				}
			}
			foreach (var due in destroys.Where(d => d.time <= Time.time).ToList())
			{
				destroys.Remove(due);
				DestroyNow(due.target);
			}
			Input.EndFrame();
		}

		/// <summary>Runs frames of dt until the given seconds of scaled time have passed.</summary>
		public static void Run(float seconds, float dt = 1f / 60f)
		{
			float end = Time.time + seconds;
			while (Time.time < end - dt * 0.01f) Step(dt);
		}

		internal static void Register(GameObject g) { g.inScene = true; objects.Add(g); }
		internal static void Unregister(GameObject g) { g.inScene = false; objects.Remove(g); }

		// Every caller takes a snapshot with ToList before it runs scripts that may change the scene.
		private static IEnumerable<Component> Components() { return objects.SelectMany(g => g.components); }
		private static IEnumerable<Behaviour> Behaviours() { return Components().OfType<Behaviour>(); }

		private static bool Live(Component c)
		{
			if (c.destroyed || !c.gameObject.activeInHierarchy) return false;
			return !(c is Behaviour b) || b.enabled;
		}

		private static void EachScript(string message)
		{
			foreach (MonoBehaviour m in Behaviours().OfType<MonoBehaviour>().ToList())
			{
				if (Live(m) && m.started) Call(m, message, null);
			}
		}

		internal static void Call(MonoBehaviour target, string message, params object[] args)
		{
			Type type = target.GetType();
			if (!methods.TryGetValue((type, message), out MethodInfo method))
			{
				for (Type t = type; method == null && t != typeof(MonoBehaviour); t = t.BaseType)
				{
					method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(m => m.Name == message);
				}
				methods[(type, message)] = method;
			}
			if (method == null) return;
			int count = method.GetParameters().Length;
			object[] values = new object[count];
			if (args != null) Array.Copy(args, values, Math.Min(count, args.Length));
			try
			{
				method.Invoke(target, values);
			}
			catch (TargetInvocationException e)
			{
				ExceptionDispatchInfo.Capture(e.InnerException).Throw();
			}
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine co = new Coroutine { routine = routine, owner = owner };
			Advance(co);
			if (!co.done) coroutines.Add(co);
			return co;
		}

		private static void Advance(Coroutine co)
		{
			co.waitFor = null;
			co.resumeAt = 0f;
			co.waitFrame = Time.frameCount;
			if (!co.routine.MoveNext())
			{
				co.done = true;
				return;
			}
			switch (co.routine.Current)
			{
				case WaitForSeconds wait: co.resumeAt = Time.time + wait.seconds; break;
				case Coroutine inner: co.waitFor = inner; break;
				case IEnumerator nested: co.waitFor = StartCoroutine(co.owner, nested); break;
			}
		}

		private static void RunCoroutines()
		{
			foreach (Coroutine co in coroutines.ToList())
			{
				// As in Unity, a coroutine ends with its object's destruction or deactivation.
				if (co.owner.destroyed || !co.owner.gameObject.activeInHierarchy) co.done = true;
				if (co.done) continue;
				bool ready = co.waitFor != null ? co.waitFor.done : co.waitFrame < Time.frameCount && Time.time >= co.resumeAt;
				if (ready) Advance(co);
			}
			coroutines.RemoveAll(c => c.done);
		}

		internal static void QueueDestroy(Object target, float t)
		{
			if (!(target is null)) destroys.Add((target, Time.time + t));
		}

		private static void DestroyNow(Object target)
		{
			if (target.destroyed) return;
			if (target is GameObject g)
			{
				foreach (Transform child in g.transform.children.ToList()) DestroyNow(child.gameObject);
				foreach (Component c in g.components) c.destroyed = true;
				Unregister(g);
				g.destroyed = true;
			}
			else if (target is Transform)
			{
				throw new InvalidOperationException("Destroying a transform is not permitted; destroy its game object.");
			}
			else if (target is Component c)
			{
				c.destroyed = true;
				c.gameObject.components.Remove(c);
			}
			else
			{
				target.destroyed = true;
			}
		}
	}
}
