// Stand-in for the game engine (UnityEngine): objects, components and their lifecycle, as far as
// the game's scripts use them. Not the engine itself.
namespace UnityEngine
{
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.Linq;

	public class Object
	{
		private static int lastInstanceId;
		private readonly int instanceId = ++lastInstanceId;
		internal bool destroyed;

		public string name { get; set; }

		public int GetInstanceID()
		{
			return instanceId;
		}

		/// <summary>A copy of a prefab's object (or of a live one), whose references to its own
		/// object and components point at the copy.</summary>
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			var component = original as Component;
			var copy = (component != null ? component.gameObject : (GameObject)(Object)original).Clone(position, rotation);
			return (T)(component != null ? (Object)copy.GetComponent(original.GetType()) : copy);
		}

		/// <summary>
		/// A GameObject is torn down at once here, with OnDisable and OnDestroy sent before the
		/// call returns, while the engine waits until the end of the frame. Any other object only
		/// comes to equal null: a component stays in its object's list and gets no OnDestroy,
		/// whereas the engine removes it and calls OnDestroy.
		/// </summary>
		public static void Destroy(Object obj)
		{
			if (obj is GameObject gameObject) gameObject.DestroyNow();
			else if (obj != null) obj.destroyed = true;
		}

		public static void DontDestroyOnLoad(Object target)
		{
			((target as Component)?.gameObject ?? (GameObject)target).keptOnLoad = true;
		}

		public static T[] FindObjectsOfType<T>() where T : Object
		{
			return Host.objects.Where(o => o.activeSelf).SelectMany(o => o.components).OfType<T>().ToArray();
		}

		public static T FindObjectOfType<T>() where T : Object
		{
			return FindObjectsOfType<T>().FirstOrDefault();
		}

		/// <summary>A destroyed object equals null, as the engine's objects do.</summary>
		public static bool operator ==(Object a, Object b)
		{
			var aIsNull = ReferenceEquals(a, null) || a.destroyed;
			var bIsNull = ReferenceEquals(b, null) || b.destroyed;
			return aIsNull || bIsNull ? aIsNull && bIsNull : ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public override bool Equals(object obj)
		{
			return obj is Object other && this == other;
		}

		public override int GetHashCode()
		{
			return instanceId;
		}

		public override string ToString()
		{
			return name;
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool keptOnLoad;
		private readonly bool inScene;

		public GameObject(string name) : this(name, true)
		{
		}

		internal GameObject(string name, bool inScene)
		{
			this.name = name;
			this.inScene = inScene;
			transform = (Transform)Attach(typeof(Transform));
			if (inScene) Host.objects.Add(this);
		}

		public Transform transform { get; }

		public bool activeSelf { get; private set; } = true;

		public T AddComponent<T>() where T : Component
		{
			var component = Attach(typeof(T));
			if (activeSelf) Wake(component);
			return (T)component;
		}

		public T GetComponent<T>()
		{
			return components.OfType<T>().FirstOrDefault();
		}

		public T[] GetComponents<T>()
		{
			return components.OfType<T>().ToArray();
		}

		internal Component GetComponent(Type type)
		{
			return components.FirstOrDefault(type.IsInstanceOfType);
		}

		/// <summary>Activating wakes the components (Awake once, then OnEnable); deactivating
		/// disables them and ends their coroutines.</summary>
		public void SetActive(bool value)
		{
			if (value == activeSelf) return;
			activeSelf = value;
			foreach (var component in components.ToArray())
			{
				if (value) Wake(component);
				else if (inScene && component.awake) Host.Send(component, "OnDisable");
			}
		}

		/// <summary>Calls the named method on every script of this object.</summary>
		public void SendMessage(string methodName)
		{
			foreach (var component in components.ToArray()) Host.Send(component, methodName);
		}

		private Component Attach(Type type)
		{
			var component = (Component)Activator.CreateInstance(type, true);
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		private void Wake(Component component)
		{
			if (!inScene || destroyed) return;
			if (!component.awake)
			{
				component.awake = true;
				Host.Send(component, "Awake");
			}
			if (!destroyed) Host.Send(component, "OnEnable");
		}

		internal GameObject Clone(Vector3 position, Quaternion rotation)
		{
			var copy = new GameObject(name + "(Clone)") { activeSelf = false };
			copy.transform.localScale = transform.localScale;
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			var copies = new Dictionary<object, object> { [this] = copy, [transform] = copy.transform };
			foreach (var component in components.Where(c => c != transform))
			{
				copies[component] = copy.Attach(component.GetType());
			}
			foreach (var component in components.Where(c => c != transform))
			{
				// The script's own fields, down to the engine's base classes.
				for (var type = component.GetType(); type.Assembly != typeof(Object).Assembly; type = type.BaseType)
				{
					foreach (var field in type.GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public |
					                                     System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly))
					{
						var value = field.GetValue(component);
						field.SetValue(copies[component], value != null && copies.TryGetValue(value, out var own) ? own : value);
					}
				}
			}
			copy.SetActive(activeSelf);
			return copy;
		}

		/// <summary>OnDisable, then OnDestroy, on every woken script; then the object equals null.</summary>
		internal void DestroyNow()
		{
			if (destroyed) return;
			var woken = components.Where(c => c.awake).ToArray();
			if (activeSelf) foreach (var component in woken) Host.Send(component, "OnDisable");
			foreach (var component in woken) Host.Send(component, "OnDestroy");
			destroyed = true;
			foreach (var component in components) component.destroyed = true;
			Host.objects.Remove(this);
		}
	}

	public class Component : Object
	{
		internal bool awake;
		internal bool started;

		public GameObject gameObject { get; internal set; }

		public Transform transform
		{
			get { return gameObject.transform; }
		}

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}
	}

	public class Transform : Component
	{
		public Vector3 position { get; set; }
		public Vector3 localScale { get; set; } = new Vector3(1, 1, 1);
		public Quaternion rotation { get; set; } = Quaternion.identity;

		public void Rotate(Vector3 eulers)
		{
			rotation = rotation * Quaternion.Euler(eulers);
		}
	}

	public class MonoBehaviour : Component
	{
		/// <summary>Runs the routine to its first yield now; the frames resume it.</summary>
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			// The coroutine starts and runs to its first yield even when the object is inactive,
			// and is only dropped at the next frame's check; the engine refuses to start a
			// coroutine on an inactive object.
			var coroutine = new Coroutine(this, routine);
			Host.coroutines.Add(coroutine);
			coroutine.Step();
			return coroutine;
		}

		public void StopCoroutine(Coroutine routine)
		{
			routine.stopped = true;
		}

		public void StopAllCoroutines()
		{
			foreach (var coroutine in Host.coroutines.Where(c => c.owner == this)) coroutine.stopped = true;
		}
	}

	public class ScriptableObject : Object
	{
		public static T CreateInstance<T>() where T : ScriptableObject, new()
		{
			return new T { name = typeof(T).Name };
		}
	}
}
