// Stand-in for the game engine (UnityEngine): the engine's own loop. Frame, AddScene and Prefab are
// this stand-in's own, for the program that hosts the game here; they are not the engine's API.
namespace UnityEngine
{
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.Linq;
	using System.Reflection;

	public static class Host
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		private static readonly List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
		private static HashSet<(GameObject, GameObject)> touching = new HashSet<(GameObject, GameObject)>();
		private static Action sceneToLoad;
		internal static double time;
		internal static int frameCount;

		/// <summary>Names a scene; LoadScene with this name, or with its index in the order of
		/// adding, builds it by calling build.</summary>
		public static void AddScene(string name, Action build)
		{
			scenes.Add(new KeyValuePair<string, Action>(name, build));
		}

		/// <summary>An object that is not part of the running scene: its scripts never wake, and
		/// Instantiate makes live copies of it.</summary>
		public static GameObject Prefab(string name)
		{
			return new GameObject(name, false);
		}

		/// <summary>One frame of deltaTime seconds: a scene load asked for, Start, the coroutines
		/// that are due, then collisions.</summary>
		public static void Frame(float deltaTime)
		{
			Time.deltaTime = deltaTime;
			time += deltaTime;
			frameCount++;
			if (sceneToLoad != null)
			{
				var build = sceneToLoad;
				sceneToLoad = null;
				foreach (var gameObject in objects.Where(o => !o.keptOnLoad).ToArray()) gameObject.DestroyNow();
				build();
			}
			foreach (var component in objects.Where(o => o.activeSelf).SelectMany(o => o.components).ToArray())
			{
				if (component.awake && !component.started && !component.destroyed)
				{
					component.started = true;
					Send(component, "Start");
				}
			}
			foreach (var coroutine in coroutines.ToArray())
			{
				if (!coroutine.stopped && coroutine.IsDue()) coroutine.Step();
			}
			coroutines.RemoveAll(c => c.stopped);
			Collide();
		}

		internal static void LoadScene(string name)
		{
			sceneToLoad = scenes.First(s => s.Key == name).Value;
		}

		internal static void LoadScene(int index)
		{
			sceneToLoad = scenes[index].Value;
		}

		internal static void Quit()
		{
			sceneToLoad = null;
			foreach (var gameObject in objects.ToArray()) gameObject.DestroyNow();
		}

		/// <summary>Calls the named method of a script, if it has one, whatever its access.</summary>
		internal static void Send(Component target, string methodName, params object[] args)
		{
			var types = args.Select(a => a.GetType()).ToArray();
			for (var type = target.GetType(); type != null; type = type.BaseType)
			{
				var method = type.GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic |
				                                        BindingFlags.DeclaredOnly, null, types, null);
				if (method != null)
				{
					method.Invoke(target, args);
					return;
				}
			}
		}

		/// <summary>OnCollisionEnter to both objects when the boxes (position ± localScale / 2) of
		/// two live objects with a BoxCollider start to overlap.</summary>
		private static void Collide()
		{
			var live = objects.Where(o => o.activeSelf && o.GetComponent<BoxCollider>() != null).ToArray();
			var now = new HashSet<(GameObject, GameObject)>();
			for (var i = 0; i < live.Length; i++)
			{
				for (var j = i + 1; j < live.Length; j++)
				{
					if (Overlap(live[i].transform, live[j].transform)) now.Add((live[i], live[j]));
				}
			}
			var started = now.Where(pair => !touching.Contains(pair)).ToArray();
			touching = now;
			foreach (var (a, b) in started)
			{
				if (a.destroyed || b.destroyed) continue;
				foreach (var component in a.components.Concat(b.components).ToArray())
				{
					if (!component.destroyed) Send(component, "OnCollisionEnter", new Collision());
				}
			}
		}

		private static bool Overlap(Transform a, Transform b)
		{
			return Math.Abs(a.position.x - b.position.x) * 2 < Math.Abs(a.localScale.x) + Math.Abs(b.localScale.x) &&
			       Math.Abs(a.position.y - b.position.y) * 2 < Math.Abs(a.localScale.y) + Math.Abs(b.localScale.y) &&
			       Math.Abs(a.position.z - b.position.z) * 2 < Math.Abs(a.localScale.z) + Math.Abs(b.localScale.z);
		}
	}

	public class YieldInstruction
	{
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal readonly MonoBehaviour owner;
		private readonly IEnumerator routine;
		private double resumeTime;
		private int resumeFrame;
		internal bool stopped;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			this.owner = owner;
			this.routine = routine;
		}

		internal bool IsDue()
		{
			if (owner == null || !owner.gameObject.activeSelf)
			{
				stopped = true;
				return false;
			}
			return Host.frameCount >= resumeFrame && Host.time + 1e-6 >= resumeTime;
		}

		internal void Step()
		{
			if (!routine.MoveNext())
			{
				stopped = true;
				return;
			}
			resumeFrame = Host.frameCount + 1;
			resumeTime = routine.Current is WaitForSeconds wait ? Host.time + wait.seconds : 0;
		}
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public sealed class WaitForEndOfFrame : YieldInstruction
	{
	}

	public class Collision
	{
	}

	/// <summary>Makes its object collide, as a box of the transform's size.</summary>
	public class BoxCollider : Component
	{
	}
}
