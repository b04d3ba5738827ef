// Stand-in for the Unity engine: Object, GameObject, Component, Behaviour and MonoBehaviour, with
// Unity's null of destroyed objects, its life cycle and its messages by name (see Engine.cs).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		internal bool _destroyed;
		internal bool _destroyPending;

		public string name;

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = ReferenceEquals(a, null) || a._destroyed;
			bool bNull = ReferenceEquals(b, null) || b._destroyed;
			if (aNull || bNull) return aNull && bNull;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public static implicit operator bool(Object o)
		{
			return o != null;
		}

		public override bool Equals(object other)
		{
			return other is Object o ? this == o : (other == null && this == null);
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		public static void Destroy(Object obj)
		{
			Engine.QueueDestroy(obj);
		}

		public static void DontDestroyOnLoad(Object target)
		{
			// Marks the root of the hierarchy to survive scene loads, whereas Unity accepts only
			// root objects or their components and warns otherwise.
			Engine.Root(target as GameObject ?? ((Component)target).gameObject)._keepOnLoad = true;
		}

		public static T FindObjectOfType<T>() where T : Object
		{
			return Engine.FindAll<T>().FirstOrDefault();
		}

		public static T[] FindObjectsOfType<T>() where T : Object
		{
			return Engine.FindAll<T>().ToArray();
		}

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			// Only a GameObject original works: a component original fails this cast, whereas
			// Unity clones that component's object. Children are not copied, whereas Unity copies
			// them.
			GameObject copy = ((GameObject)(Object)original).Clone();
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			if (copy.activeInHierarchy) foreach (Component c in copy._components.ToArray()) Engine.Wake(c);
			return (T)(Object)copy;
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> _components = new List<Component>();
		internal bool _keepOnLoad;
		private bool _activeSelf = true;

		public string tag = "Untagged";

		public GameObject(string name = "New Game Object")
		{
			this.name = name;
			Engine.Register(this);
			AddComponent<Transform>();
		}

		public Transform transform
		{
			get { return (Transform)_components[0]; }
		}

		public bool activeSelf
		{
			get { return _activeSelf; }
		}

		public bool activeInHierarchy
		{
			get { return _activeSelf && !_destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type type)
		{
			Component component = (Component)Activator.CreateInstance(type, true);
			component.gameObject = this;
			_components.Add(component);
			if (activeInHierarchy && !Engine.IsLoading) Engine.Wake(component);
			return component;
		}

		public T GetComponent<T>()
		{
			return _components.Where(c => !c._destroyed).OfType<T>().FirstOrDefault();
		}

		public void SetActive(bool value)
		{
			if (_activeSelf == value) return;
			bool wasActive = activeInHierarchy;
			_activeSelf = value;
			if (wasActive != activeInHierarchy) Engine.ActivationChanged(this, !wasActive);
		}

		public void SendMessage(string methodName, object value = null)
		{
			foreach (Component c in _components.ToArray())
			{
				// Inactive objects still get the message and a missing receiver passes silently,
				// whereas Unity skips inactive objects and by default logs an error.
				if (c is MonoBehaviour && !c._destroyed) Engine.Call(c, methodName, value);
			}
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			// A tag that is not defined gives null here, unlike Unity, which throws.
			return Engine.FindAll<Transform>().Select(t => t.gameObject).FirstOrDefault(g => g.tag == tag);
		}

		/// <summary>
		/// New components of the same types with their fields copied; references to the original
		/// object or its components point at the copy's.
		/// </summary>
		internal GameObject Clone()
		{
			GameObject copy = new GameObject(name + "(Clone)") { tag = tag, _activeSelf = _activeSelf };
			copy.transform.localScale = transform.localScale;
			for (int i = 1; i < _components.Count; i++)
			{
				Component c = (Component)Activator.CreateInstance(_components[i].GetType(), true);
				c.gameObject = copy;
				copy._components.Add(c);
			}
			for (int i = 1; i < _components.Count; i++)
			{
				Component from = _components[i];
				if (from is Behaviour b) ((Behaviour)copy._components[i])._enabled = b._enabled;
				for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
				{
					// Every instance field is copied, private ones included, whereas Unity copies
					// only serialized fields.
					foreach (var field in t.GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly))
					{
						object value = field.GetValue(from);
						if (value == (object)this) value = copy;
						else if (value is Component rc && rc.gameObject == (object)this) value = copy._components[_components.IndexOf(rc)];
						field.SetValue(copy._components[i], value);
					}
				}
			}
			return copy;
		}
	}

	public class Component : Object
	{
		internal bool _awoken;
		internal bool _started;

		public GameObject gameObject;

		public Transform transform
		{
			get { return gameObject.transform; }
		}

		public string tag
		{
			get { return gameObject.tag; }
			set { gameObject.tag = value; }
		}

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}

		public void SendMessage(string methodName, object value = null)
		{
			gameObject.SendMessage(methodName, value);
		}
	}

	public class Behaviour : Component
	{
		internal bool _enabled = true;

		public bool enabled
		{
			get { return _enabled; }
			set
			{
				if (_enabled == value) return;
				_enabled = value;
				if (_awoken && gameObject.activeInHierarchy && !_destroyed) Engine.Call(this, value ? "OnEnable" : "OnDisable", null);
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		public void Invoke(string methodName, float time)
		{
			Engine.AddInvoke(this, methodName, time, -1f);
		}

		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			Engine.AddInvoke(this, methodName, time, repeatRate);
		}

		public void CancelInvoke()
		{
			Engine.CancelInvokes(this, null);
		}

		public void CancelInvoke(string methodName)
		{
			Engine.CancelInvokes(this, methodName);
		}
	}
}
