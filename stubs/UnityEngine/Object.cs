// Stand-in for the Unity engine, not the engine: objects, components and scripts as the game's
// scripts use them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public class Object {
		public string name;
		internal bool destroyed;

		/// <summary>
		/// Takes effect at the end of the frame, as in the engine.
		/// </summary>
		public static void Destroy(Object obj) {
			Engine.Destroy(obj);
		}

		/// <summary>
		/// A component passed in stands for its GameObject.
		/// </summary>
		public static void DontDestroyOnLoad(Object target) {
			GameObject gameObject = target as GameObject ?? ((Component)target).gameObject;
			gameObject.kept = true;
		}

		// A destroyed object equals null, as in the engine; two live objects are equal only when
		// they are the same.
		public static bool operator ==(Object a, Object b) {
			if (a is null) {
				return b is null || b.destroyed;
			}
			if (b is null) {
				return a.destroyed;
			}
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) {
			return !(a == b);
		}

		public override bool Equals(object other) {
			return base.Equals(other);
		}

		public override int GetHashCode() {
			return base.GetHashCode();
		}
	}

	public sealed class GameObject : Object {
		internal readonly List<Component> components = new List<Component>();
		public readonly List<GameObject> children = new List<GameObject>();
		internal GameObject parent;
		internal bool kept;
		bool activeSelf = true;

		/// <summary>
		/// Host side: a new object of the active scene, under parent when one is given.
		/// </summary>
		public GameObject(string name, GameObject parent = null) {
			this.name = name;
			this.parent = parent;
			(parent == null ? Engine.roots : parent.children).Add(this);
		}

		public bool activeInHierarchy {
			get { return activeSelf && !destroyed && (parent == null || parent.activeInHierarchy); }
		}

		/// <summary>
		/// Scripts on an object that becomes active get their Awake then, as in the engine.
		/// </summary>
		public void SetActive(bool value) {
			activeSelf = value;
			if (value) {
				Engine.Wake(this);
			}
		}

		public T GetComponent<T>() {
			return components.OfType<T>().FirstOrDefault();
		}

		/// <summary>
		/// The object itself first, then its children, depth first.
		/// </summary>
		public T GetComponentInChildren<T>() {
			T found = GetComponent<T>();
			for (int i = 0; found == null && i < children.Count; i++) {
				found = children[i].GetComponentInChildren<T>();
			}
			return found;
		}

		public Component AddComponent(Type type) {
			Component component = (Component)Activator.CreateInstance(type);
			component.gameObject = this;
			component.name = name;
			components.Add(component);
			return component;
		}

		public T AddComponent<T>() where T : Component {
			return (T)AddComponent(typeof(T));
		}

		/// <summary>
		/// Active objects only.
		/// </summary>
		public static GameObject Find(string name) {
			return Engine.Objects().FirstOrDefault(g => g.name == name && g.activeInHierarchy);
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }

		public T GetComponent<T>() {
			return gameObject.GetComponent<T>();
		}

		public T GetComponentInChildren<T>() {
			return gameObject.GetComponentInChildren<T>();
		}
	}

	public class MonoBehaviour : Component {
		internal bool awoken, started;

		public void StartCoroutine(IEnumerator routine) {
			Engine.StartCoroutine(this, routine);
		}

		/// <summary>
		/// Starts the method of that name, private or not.
		/// </summary>
		public void StartCoroutine(string methodName) {
			StartCoroutine((IEnumerator)GetType().GetMethod(methodName, Engine.Any).Invoke(this, null));
		}
	}

	[AttributeUsage(AttributeTargets.Field | AttributeTargets.Enum)]
	public sealed class SerializeField : Attribute {
	}
}
