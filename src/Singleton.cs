/*
 * Provides a generic MonoBehaviour singleton. Instance returns the registered component, and
 * creates a GameObject holding one if none exists. Awake keeps the first instance and destroys the
 * GameObject of any later duplicate.
 */
namespace FitIt3D 
{
	using UnityEngine;

	public class Singleton<T> : MonoBehaviour where T : Singleton<T>
	{
		private static volatile T instance;
		
		private static object syncRoot = new object();

		[SerializeField]
		private bool isPersistant = true;
		
		public static T Instance
		{
			get
			{
				if (instance == null)
				{
					lock (syncRoot)
					{
						if (instance == null)
						{
							var go = new GameObject(typeof(T).ToString());
							instance = go.AddComponent<T>();
							Debug.Log(string.Format("Created singleton : {0}", go.name));
						}
					}
				}

				return instance;
			}
			private set
			{
				
			}
		}

		protected virtual void Awake()
		{
			// Comparing instance IDs lets the registered instance pass its own Awake.
			if (instance != null && instance.GetInstanceID() != GetInstanceID())
			{
				Destroy(gameObject);
			}
			else
			{
				instance = this as T;	
				if (isPersistant)
				{
					// Keeps the object alive across scene loads when isPersistant is set.
					DontDestroyOnLoad(this);
				}
				
			}
		}
	}
}
