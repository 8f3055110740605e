// Stands in for the Unity engine: objects, components, behaviours and transforms, with no scenes.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		// A copy of a GameObject and its components, placed where the original stands.
		public static Object Instantiate(Object original)
		{
			// Only a GameObject can be copied here and a component throws InvalidCastException;
			// its children are left behind, whereas Unity copies components and whole hierarchies.
			GameObject source = (GameObject)original;
			GameObject copy = new GameObject(source.name);
			copy.transform.position = source.transform.position;
			copy.transform.localScale = source.transform.localScale;
			foreach (Component component in source.m_Components.Where(c => !(c is Transform)))
			{
				copy.Add(component.Copy());
			}
			return copy;
		}

		// A destroyed GameObject leaves the world, so it gets no more calls.
		public static void Destroy(Object obj)
		{
			// Takes effect at once and ignores components, whereas Unity destroys either kind
			// after the current update.
			GameObject gameObject = obj as GameObject;
			if (gameObject != null)
			{
				gameObject.SetActiveRecursively(false);
				GameObject.s_World.Remove(gameObject);
			}
		}
	}

	public class GameObject : Object
	{
		internal static List<GameObject> s_World = new List<GameObject>();
		internal List<Component> m_Components = new List<Component>();
		public Transform transform;
		public bool active = true;

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			s_World.Add(this);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			return (T)Add(new T());
		}

		internal Component Add(Component component)
		{
			component.gameObject = this;
			m_Components.Add(component);
			Engine.Send(component, "Awake");
			return component;
		}

		public T GetComponent<T>() where T : Component
		{
			return m_Components.OfType<T>().FirstOrDefault();
		}

		internal void Collect<T>(List<T> found)
		{
			found.AddRange(m_Components.OfType<T>());
			foreach (Transform child in transform.m_Children)
			{
				child.gameObject.Collect(found);
			}
		}

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public ParticleEmitter particleEmitter { get { return GetComponent<ParticleEmitter>(); } }

		public void SetActiveRecursively(bool state)
		{
			active = state;
			foreach (Transform child in transform.m_Children)
			{
				child.gameObject.SetActiveRecursively(state);
			}
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public Renderer renderer { get { return gameObject.renderer; } }
		public ParticleEmitter particleEmitter { get { return gameObject.particleEmitter; } }

		public T GetComponent<T>() where T : Component
		{
			return gameObject.GetComponent<T>();
		}

		public T[] GetComponentsInChildren<T>() where T : Component
		{
			List<T> found = new List<T>();
			// Includes inactive objects, unlike Unity's default, which leaves them out.
			gameObject.Collect(found);
			return found.ToArray();
		}

		internal virtual Component Copy()
		{
			return (Component)MemberwiseClone();
		}
	}

	public class Behaviour : Component
	{
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool m_Started;
		List<IEnumerator> m_Coroutines = new List<IEnumerator>();

		// Runs to the first yield at once, as the engine does.
		public void StartCoroutine(IEnumerator routine)
		{
			if (routine.MoveNext())
			{
				m_Coroutines.Add(routine);
			}
		}

		public void StopAllCoroutines()
		{
			m_Coroutines.Clear();
		}

		internal void StepCoroutines()
		{
			foreach (IEnumerator routine in m_Coroutines.ToList())
			{
				AsyncOperation load = routine.Current as AsyncOperation;
				if ((load == null || load.isDone) && m_Coroutines.Contains(routine) && !routine.MoveNext())
				{
					m_Coroutines.Remove(routine);
				}
			}
		}
	}

	// Position is kept relative to the parent, so children follow it; there is no rotation.
	public class Transform : Component
	{
		Vector3 m_LocalPosition;
		Transform m_Parent;
		internal List<Transform> m_Children = new List<Transform>();
		public Vector3 localScale = Vector3.one;

		public Vector3 position
		{
			get { return m_Parent == null ? m_LocalPosition : m_Parent.position + m_LocalPosition; }
			set { m_LocalPosition = m_Parent == null ? value : value - m_Parent.position; }
		}

		public Transform parent
		{
			get { return m_Parent; }
			set
			{
				Vector3 worldPosition = position;
				if (m_Parent != null)
				{
					m_Parent.m_Children.Remove(this);
				}
				m_Parent = value;
				if (m_Parent != null)
				{
					m_Parent.m_Children.Add(this);
				}
				position = worldPosition;
			}
		}
	}
}
