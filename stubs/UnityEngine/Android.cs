// Part of the Unity engine stand-in: the Java bridge. A "Java class" is the C# type whose full name equals the
// Java class name, found in any loaded assembly; its methods are invoked by reflection.
using System;
using System.Reflection;

namespace UnityEngine
{
	public class AndroidJavaException : Exception
	{
		public AndroidJavaException(string message) : base(message) { }
	}

	public class AndroidJavaObject : IDisposable
	{
		const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic;
		protected readonly Type type;
		protected readonly object instance;

		internal AndroidJavaObject(Type type, object instance) { this.type = type; this.instance = instance; }
		public AndroidJavaObject(string className, params object[] args)
		{
			type = Resolve(className);
			instance = Activator.CreateInstance(type, Any | BindingFlags.Instance, null, args, null);
		}

		protected static Type Resolve(string className)
		{
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
			{
				Type t = a.GetType(className);
				if (t != null) return t;
			}
			throw new AndroidJavaException("java.lang.ClassNotFoundException: " + className + " (no C# type of that full name is loaded)");
		}

		object Invoke(bool isStatic, string methodName, object[] args)
		{
			BindingFlags f = Any | BindingFlags.InvokeMethod | (isStatic ? BindingFlags.Static : BindingFlags.Instance);
			try
			{
				return type.InvokeMember(methodName, f, null, isStatic ? null : instance, args ?? new object[0]);
			}
			catch (MissingMethodException)
			{
				throw new AndroidJavaException("java.lang.NoSuchMethodError: " + type.FullName + "." + methodName);
			}
			catch (TargetInvocationException e)
			{
				throw new AndroidJavaException(e.InnerException.ToString());
			}
		}

		static T Wrap<T>(object result)
		{
			if (typeof(T) == typeof(AndroidJavaObject)) return result == null ? default(T) : (T)(object)new AndroidJavaObject(result.GetType(), result);
			return result == null ? default(T) : (T)result;
		}

		public void Call(string methodName, params object[] args) { Invoke(false, methodName, args); }
		public T Call<T>(string methodName, params object[] args) { return Wrap<T>(Invoke(false, methodName, args)); }
		public void CallStatic(string methodName, params object[] args) { Invoke(true, methodName, args); }
		public T CallStatic<T>(string methodName, params object[] args) { return Wrap<T>(Invoke(true, methodName, args)); }
		public T GetStatic<T>(string fieldName)
		{
			BindingFlags f = Any | BindingFlags.Static;
			FieldInfo fi = type.GetField(fieldName, f);
			if (fi != null) return Wrap<T>(fi.GetValue(null));
			PropertyInfo pi = type.GetProperty(fieldName, f);
			if (pi != null) return Wrap<T>(pi.GetValue(null));
			throw new AndroidJavaException("java.lang.NoSuchFieldError: " + type.FullName + "." + fieldName);
		}

		/// <summary>
		/// Dispose does nothing here, unlike Unity, where it releases the reference to the
		/// underlying Java object.
		/// </summary>
		public void Dispose() { }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(Resolve(className), null) { }
	}

	// The Java side's UnityPlayer.UnitySendMessage.
	public static class UnitySendMessage
	{
		public static void Send(string gameObjectName, string methodName, string message)
		{
			GameObject go = GameObject.Find(gameObjectName);
			if (go == null) Debug.LogError("UnitySendMessage: no GameObject named " + gameObjectName + " for " + methodName);
			else go.SendMessage(methodName, message);
		}
	}
}
