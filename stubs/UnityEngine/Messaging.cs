// Part of the Unity engine stand-in: calling methods by name (callbacks, SendMessage, Invoke) through reflection.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;

namespace UnityEngine
{
	static class Messaging
	{
		static readonly Dictionary<(Type, string), MethodInfo[]> cache = new Dictionary<(Type, string), MethodInfo[]>();
		static readonly object[] noArgs = new object[0];

		// Methods named `name` with at most one parameter, private and inherited included, most-derived first.
		internal static MethodInfo[] Find(Type type, string name)
		{
			lock (cache)
			{
				if (cache.TryGetValue((type, name), out MethodInfo[] found)) return found;
				var list = new List<MethodInfo>();
				for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
					foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (m.Name == name && !m.ContainsGenericParameters && m.GetParameters().Length <= 1
							&& !list.Exists(o => SameParameters(o, m)))
							list.Add(m);
				return cache[(type, name)] = list.ToArray();
			}
		}

		static bool SameParameters(MethodInfo a, MethodInfo b)
		{
			ParameterInfo[] pa = a.GetParameters(), pb = b.GetParameters();
			return pa.Length == pb.Length && (pa.Length == 0 || pa[0].ParameterType == pb[0].ParameterType);
		}

		// The overload Unity would pick for this argument (null = none).
		internal static MethodInfo Pick(MethodInfo[] methods, object arg)
		{
			if (methods.Length == 0) return null;
			if (arg != null)
				foreach (MethodInfo m in methods)
					if (m.GetParameters().Length == 1 && Convert(arg, m.GetParameters()[0].ParameterType, out _)) return m;
			foreach (MethodInfo m in methods) if (m.GetParameters().Length == 0) return m;
			return methods[0];
		}

		static bool Convert(object arg, Type type, out object result)
		{
			result = arg;
			if (arg == null) { result = type.IsValueType ? Activator.CreateInstance(type) : null; return true; }
			if (type.IsInstanceOfType(arg)) return true;
			if (!(arg.GetType().IsPrimitive || arg is Enum) || !(type.IsPrimitive || type.IsEnum)) return false;
			try
			{
				result = type.IsEnum ? Enum.ToObject(type, arg) : System.Convert.ChangeType(arg, type, CultureInfo.InvariantCulture);
				return true;
			}
			catch (Exception) { return false; }
		}

		// Calls m on target with arg (or none); an exception is logged the way Unity logs it and the caller goes on.
		internal static bool Call(Object target, MethodInfo m, object arg, out object result)
		{
			result = null;
			ParameterInfo[] ps = m.GetParameters();
			object[] args = noArgs;
			if (ps.Length == 1)
			{
				if (!Convert(arg, ps[0].ParameterType, out object a))
				{
					Debug.LogError("Failed to call function " + m.Name + " of class " + target.GetType().Name + ": argument type mismatch");
					return false;
				}
				args = new[] { a };
			}
			try
			{
				result = m.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
				return true;
			}
			catch (Exception e)
			{
				Report(e, target, m.Name);
				return false;
			}
		}

		internal static void Report(Exception e, object target, string method)
		{
			EngineHost.ExceptionCount++;
			EngineHost.LastException = e;
			string at = (e.StackTrace ?? "").Split('\n')[0].Trim();
			Debug.LogError(e.GetType().Name + ": " + e.Message + " (in " + target.GetType().Name + "." + method + ") " + at);
		}

		// Engine callback (Update, OnTriggerEnter, ...): the most-derived method of that name.
		internal static bool Callback(MonoBehaviour mb, string name, object arg = null)
		{
			// Unity calls only the form with the callback's own parameters (Update(float) is no Update).
			MethodInfo m = Array.Find(Find(mb.GetType(), name), x => x.GetParameters().Length == (arg == null ? 0 : 1));
			if (m == null) return false;
			Call(mb, m, arg, out object result);
			// Any callback that returns an IEnumerator is started as a coroutine here. Unity does
			// so only for some, such as Start and OnTriggerEnter, and gives an error for an Update
			// coroutine.
			if (result is System.Collections.IEnumerator e && mb.go.Live) Scheduler.Start(mb, e, null);
			return true;
		}

		internal static bool SendTo(MonoBehaviour mb, string name, object arg)
		{
			MethodInfo m = Pick(Find(mb.GetType(), name), arg);
			if (m == null) return false;
			Call(mb, m, arg, out object result);
			if (result is System.Collections.IEnumerator e && mb.go.Live) Scheduler.Start(mb, e, null);
			return true;
		}

		internal static void Send(GameObject go, string name, object arg, SendMessageOptions options, bool broadcast)
		{
			if (!Deliver(go, name, arg, broadcast) && options == SendMessageOptions.RequireReceiver)
				Debug.LogError((broadcast ? "BroadcastMessage " : "SendMessage ") + name + " has no receiver!");
		}

		static bool Deliver(GameObject go, string name, object arg, bool broadcast)
		{
			if (!go.Live) return false;
			bool any = false;
			foreach (Component c in go.components.ToArray())
				if (c is MonoBehaviour mb && !mb.destroyed) any |= SendTo(mb, name, arg);
			if (broadcast)
				foreach (Transform child in go.transform.children.ToArray()) any |= Deliver(child.go, name, arg, true);
			return any;
		}
	}
}
