// Part of the Unity engine stand-in: Object (fake null, Instantiate as a deep clone, deferred Destroy, FindObjectOfType).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public class Object
	{
		internal static int nextId;
		internal int instanceId = --nextId;
		internal bool destroyed;
		string objectName = "";

		public string name { get { return GetName(); } set { SetName(value); } }
		internal virtual string GetName() { return objectName; }
		internal virtual void SetName(string value) { objectName = value; }
		public int GetInstanceID() { return instanceId; }

		internal static bool IsNull(Object o) { return (object)o == null || o.destroyed; }
		public static implicit operator bool(Object o) { return !IsNull(o); }
		public static bool operator ==(Object a, Object b)
		{
			bool an = IsNull(a), bn = IsNull(b);
			return an || bn ? an && bn : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object other) { return other == null ? destroyed : ReferenceEquals(this, other); }
		public override int GetHashCode() { return instanceId; }
		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		public static void Destroy(Object obj) { Destroy(obj, 0f); }
		public static void Destroy(Object obj, float t)
		{
			if (IsNull(obj)) return;
			if (t > 0f) Scene.delayedDestroys.Add(new KeyValuePair<double, Object>(Time.now + t, obj));
			else Scene.pendingDestroys.Add(obj);
		}
		/// <summary>
		/// Empty body in this stub; in Unity, the target survives the next scene load instead of
		/// being destroyed with its scene.
		/// </summary>
		public static void DontDestroyOnLoad(Object target) { }

		public static Object FindObjectOfType(Type type)
		{
			foreach (Object o in Scene.LiveObjects(type)) return o;
			return null;
		}
		public static Object[] FindObjectsOfType(Type type) { return new List<Object>(Scene.LiveObjects(type)).ToArray(); }

		public static Object Instantiate(Object original) { return Cloner.Clone(original, null, Quaternion.identity); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Cloner.Clone(original, position, rotation); }
	}

	// Instantiate: copies a GameObject hierarchy (or a plain Object such as a Material) with Unity's serialization rules,
	// roughly: fields of serializable types are copied, references into the copied hierarchy are re-pointed to the copies,
	// arrays/List<T> are new containers, [Serializable] classes are copied, other engine objects (prefabs, materials,
	// clips) are shared; fields of other types (dictionaries, delegates, plain classes) keep what the copy's constructor gave.
	static class Cloner
	{
		static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();

		internal static Object Clone(Object original, Vector3? position, Quaternion rotation)
		{
			if (IsNullArg(original)) return null;
			GameObject srcRoot = original is Component oc ? oc.gameObject : original as GameObject;
			if (srcRoot == null)
			{
				Object copy = (Object)Create(original.GetType());
				CopyFields(original, copy, typeof(Object), null, true);
				copy.name = original.name + "(Clone)";
				return copy;
			}
			var map = new Dictionary<Object, Object>();
			GameObject root = CopyTree(srcRoot, null, map);
			root.name = srcRoot.name + "(Clone)";
			// When the source is marked prefab, the copy's root is made active whatever the
			// source's own flag says; in Unity, an instantiated copy keeps the source's active
			// state.
			if (srcRoot.prefab) root.activeSelfField = true;
			root.transform.localPos = position ?? srcRoot.transform.position;
			root.transform.localRot = position.HasValue ? rotation : srcRoot.transform.rotation;
			foreach (var pair in map)
				if (pair.Key is Component sc && !(sc is Transform))
					CopyFields(sc, pair.Value, typeof(Component), map, false);
			foreach (var pair in map)
				if (pair.Value is GameObject go) Scene.Register(go);
			foreach (var pair in map)
				if (pair.Value is Component c) Scene.Register(c);
			Scene.Refresh(root);
			return original is Component ? map[original] : root;
		}

		static bool IsNullArg(Object o)
		{
			if ((object)o == null) throw new ArgumentException("The Object you want to instantiate is null.");
			// A destroyed source gives null here. Unity's null check uses its overloaded equality,
			// so Unity throws the same ArgumentException for a destroyed object.
			return o.destroyed;
		}

		static GameObject CopyTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
		{
			var go = new GameObject(src.name, false);
			map[src] = go;
			go.tag = src.tag;
			go.layer = src.layer;
			go.activeSelfField = src.activeSelfField;
			Transform st = src.transform, t = go.transform;
			map[st] = t;
			t.localPos = st.localPos; t.localRot = st.localRot; t.localScl = st.localScl;
			if (parent != null) { t.parentT = parent; parent.children.Add(t); }
			foreach (Component sc in src.components)
			{
				if (sc is Transform) continue;
				var c = (Component)Create(sc.GetType());
				c.go = go;
				if (sc is Behaviour sb) ((Behaviour)c).enabledField = sb.enabledField;
				go.components.Add(c);
				map[sc] = c;
			}
			foreach (Transform child in st.children) CopyTree(child.gameObject, t, map);
			return go;
		}

		internal static object Create(Type t)
		{
			try { return Activator.CreateInstance(t, true); }
			catch (MissingMethodException)
			{
				object o = RuntimeHelpers.GetUninitializedObject(t);
				if (o is Object uo) uo.instanceId = --Object.nextId;
				return o;
			}
		}

		static FieldInfo[] Fields(Type t, Type stop)
		{
			lock (fieldCache)
			{
				if (fieldCache.TryGetValue(t, out FieldInfo[] f)) return f;
				var list = new List<FieldInfo>();
				// Private fields are gathered as well as public ones. In Unity, private fields
				// without SerializeField are not copied and keep the values the copy starts with.
				for (Type x = t; x != null && x != stop && x != typeof(object); x = x.BaseType)
					foreach (FieldInfo fi in x.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (!fi.IsDefined(typeof(NonSerializedAttribute), false) && !fi.IsInitOnly && !typeof(Delegate).IsAssignableFrom(fi.FieldType)) list.Add(fi);
				return fieldCache[t] = list.ToArray();
			}
		}

		// asset: copying a plain Object (e.g. a Material), whose own collections are copied too.
		static void CopyFields(object src, object dst, Type stop, Dictionary<Object, Object> map, bool asset, int depth = 0)
		{
			foreach (FieldInfo f in Fields(src.GetType(), stop))
			{
				object v = f.GetValue(src);
				if (Copy(v, map, asset, depth, out object copy)) f.SetValue(dst, copy);
			}
		}

		static bool Copy(object v, Dictionary<Object, Object> map, bool asset, int depth, out object copy)
		{
			copy = v;
			if (v == null || v is string || v.GetType().IsPrimitive || v.GetType().IsEnum) return true;
			if (v is Object o) { if (map != null && map.TryGetValue(o, out Object m)) copy = m; return true; }
			Type t = v.GetType();
			if (depth > 8) return false;
			if (v is Array a)
			{
				if (t.GetElementType().IsPrimitive) { copy = a.Clone(); return true; }
				var na = Array.CreateInstance(t.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) if (Copy(a.GetValue(i), map, asset, depth + 1, out object e)) na.SetValue(e, i);
				copy = na;
				return true;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				var src = (IList)v;
				var nl = (IList)Activator.CreateInstance(t, src.Count);
				foreach (object item in src) nl.Add(Copy(item, map, asset, depth + 1, out object e) ? e : null);
				copy = nl;
				return true;
			}
			if (t.IsValueType) return true;
			bool serializable = t.IsDefined(typeof(SerializableAttribute), false);
			if (serializable && t.Namespace != null && t.Namespace.StartsWith("System"))
			{
				if (!asset) return false;
				try { copy = Activator.CreateInstance(t, v); } catch (Exception) { }
				return true;
			}
			if (serializable)
			{
				copy = Create(t);
				CopyFields(v, copy, null, map, asset, depth + 1);
				return true;
			}
			return asset;
		}
	}
}
