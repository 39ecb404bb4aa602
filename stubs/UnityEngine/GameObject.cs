// Part of the Unity engine stand-in: GameObject (components, activation, tags, Find, messages).
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelfField = true, prefab;
		readonly Transform t;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, true) { }
		internal GameObject(string name, bool register)
		{
			this.name = name;
			t = new Transform { go = this };
			components.Add(t);
			if (register) Scene.Register(this);
		}

		public Transform transform { get { return t; } }
		public GameObject gameObject { get { return this; } }
		public string tag { get; set; } = "Untagged";
		/// <summary>
		/// Any int is kept as the layer here; Unity accepts only layers 0 to 31.
		/// </summary>
		public int layer { get; set; }

		public bool activeSelf { get { return activeSelfField; } }
		public bool activeInHierarchy { get { return activeSelfField && (t.parentT == null || t.parentT.go.activeInHierarchy); } }
		internal bool Live { get { return !destroyed && !prefab && activeInHierarchy; } }
		public bool active { get { return activeInHierarchy; } set { SetActive(value); } }
		public void SetActive(bool value)
		{
			if (activeSelfField == value) return;
			activeSelfField = value;
			Scene.Refresh(this);
		}
		public void SetActiveRecursively(bool state)
		{
			SetAll(t, state);
			Scene.Refresh(this);
		}
		static void SetAll(Transform x, bool state)
		{
			x.go.activeSelfField = state;
			foreach (Transform c in x.children) SetAll(c, state);
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in components) if (type.IsInstanceOfType(c)) return c;
			return null;
		}
		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public T[] GetComponents<T>() { return components.FindAll(c => c is T).ConvertAll(c => (T)(object)c).ToArray(); }
		public Component GetComponentInChildren(Type type)
		{
			if (activeInHierarchy && GetComponent(type) is Component c) return c;
			foreach (Transform child in t.children)
				if (child.go.GetComponentInChildren(type) is Component cc) return cc;
			return null;
		}
		public T GetComponentInChildren<T>() { return (T)(object)GetComponentInChildren(typeof(T)); }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			var list = new List<T>();
			Collect(t, includeInactive, list);
			return list.ToArray();
		}
		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
		static void Collect<T>(Transform x, bool includeInactive, List<T> list)
		{
			if (!includeInactive && !x.go.activeInHierarchy) return;
			foreach (Component c in x.go.components) if (c is T tc) list.Add(tc);
			foreach (Transform child in x.children) Collect(child, includeInactive, list);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type)
		{
			foreach (CustomAttributeData a in type.GetCustomAttributesData())
				if (a.AttributeType.Name == "RequireComponent")
					foreach (CustomAttributeTypedArgument arg in a.ConstructorArguments)
						if (arg.Value is Type req && GetComponent(req) == null) AddComponent(req);
			if (type == typeof(Transform)) return t;
			var c = (Component)Cloner.Create(type);
			c.go = this;
			components.Add(c);
			Scene.Register(c);
			if (c is MonoBehaviour mb && Live) Scene.Wake(mb);
			return c;
		}

		public void SendMessage(string methodName) { Messaging.Send(this, methodName, null, SendMessageOptions.RequireReceiver, false); }
		public void SendMessage(string methodName, object value) { Messaging.Send(this, methodName, value, SendMessageOptions.RequireReceiver, false); }
		public void SendMessage(string methodName, SendMessageOptions options) { Messaging.Send(this, methodName, null, options, false); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) { Messaging.Send(this, methodName, value, options, false); }
		public void BroadcastMessage(string methodName) { Messaging.Send(this, methodName, null, SendMessageOptions.RequireReceiver, true); }
		public void BroadcastMessage(string methodName, object parameter) { Messaging.Send(this, methodName, parameter, SendMessageOptions.RequireReceiver, true); }
		public void BroadcastMessage(string methodName, SendMessageOptions options) { Messaging.Send(this, methodName, null, options, true); }
		public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options) { Messaging.Send(this, methodName, parameter, options, true); }

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }

		public static GameObject Find(string name)
		{
			string[] path = name.Trim('/').Split('/');
			foreach (GameObject go in Scene.objects)
			{
				if (!go.Live || go.name != path[path.Length - 1]) continue;
				Transform x = go.t;
				int i = path.Length - 1;
				while (i > 0 && x.parentT != null && x.parentT.go.name == path[i - 1]) { x = x.parentT; i--; }
				if (i == 0) return go;
			}
			return null;
		}
		public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }
		/// <summary>
		/// A tag that no live object carries gives null here, even one never defined; Unity throws
		/// for a tag not defined in its tag manager.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag)
		{
			foreach (GameObject go in Scene.objects) if (go.Live && go.tag == tag) return go;
			return null;
		}
	}
}
