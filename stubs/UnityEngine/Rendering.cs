// Part of the Unity engine stand-in: rendering types, inert but keeping the values the code reads back.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Material : Object
	{
		Dictionary<string, Color> colors = new Dictionary<string, Color>();
		Dictionary<string, float> floats = new Dictionary<string, float>();
		internal Renderer owner;

		/// <summary>
		/// Unity has no parameterless Material constructor; here it gives a material with no colors
		/// or floats set.
		/// </summary>
		public Material() { }
		public Material(Material source)
		{
			name = source.name;
			foreach (var kv in source.colors) colors[kv.Key] = kv.Value;
			foreach (var kv in source.floats) floats[kv.Key] = kv.Value;
		}

		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public void SetColor(string propertyName, Color value) { colors[propertyName] = value; }
		public Color GetColor(string propertyName)
		{
			Color c;
			return colors.TryGetValue(propertyName, out c) ? c : propertyName == "_Color" ? Color.white : Color.clear;
		}
		public void SetFloat(string propertyName, float value) { floats[propertyName] = value; }
		public float GetFloat(string propertyName)
		{
			float f;
			return floats.TryGetValue(propertyName, out f) ? f : 0f;
		}
		/// <summary>
		/// "_Color" counts as present on every material here, while in Unity the answer depends on
		/// the properties of the material's shader.
		/// </summary>
		public bool HasProperty(string propertyName) { return propertyName == "_Color" || colors.ContainsKey(propertyName) || floats.ContainsKey(propertyName); }
	}

	public class Renderer : Component
	{
		Material mat;

		public bool enabled { get; set; } = true;

		// Like Unity, the first read gives this renderer its own copy of the shared material.
		public Material material
		{
			get
			{
				if (mat == null || mat.owner != this) mat = mat == null ? new Material() : new Material(mat);
				mat.owner = this;
				return mat;
			}
			set { mat = value; }
		}
		public Material sharedMaterial { get { return mat; } set { mat = value; } }
		/// <summary>
		/// Only the first entry is kept, and the getter returns a single element; a Unity renderer
		/// holds one material per submesh.
		/// </summary>
		public Material[] materials { get { return new[] { material }; } set { mat = value.Length > 0 ? value[0] : null; } }
	}

	public class MeshRenderer : Renderer { }

	public class Light : Behaviour
	{
		public float intensity = 1f;
		public Color color = Color.white;
	}

	public static class RenderSettings
	{
		public static Color ambientLight { get; set; } = new Color(0.2f, 0.2f, 0.2f, 1f);
		public static bool fog { get; set; }
	}

	public class GUIText : Behaviour
	{
		Material mat;

		public string text = "";
		public Material material { get { return mat ?? (mat = new Material()); } set { mat = value; } }
	}

	public class TextAsset : Object
	{
		string content;

		public TextAsset() : this("") { }
		// Host: a text asset with the given contents.
		public TextAsset(string text) { content = text ?? ""; }

		public string text { get { return content; } }
		public override string ToString() { return content; }
	}

	// A pinhole camera looking along its transform's forward; fieldOfView is vertical, as in Unity.
	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;
		public float nearClipPlane = 0.3f;

		public static Camera main
		{
			get
			{
				foreach (Camera c in allCameras)
					if (c.gameObject.tag == "MainCamera") return c;
				return null;
			}
		}
		public static Camera mainCamera { get { return main; } }
		public static Camera[] allCameras
		{
			get
			{
				var list = new List<Camera>();
				foreach (Object o in FindObjectsOfType(typeof(Camera)))
				{
					Camera c = (Camera)o;
					if (c.enabled && c.gameObject.activeInHierarchy) list.Add(c);
				}
				return list.ToArray();
			}
		}

		public float aspect { get { return (float)Screen.width / Screen.height; } }
		float TanHalf { get { return (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad); } }

		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			float nx = p.x / Screen.width * 2f - 1f, ny = p.y / Screen.height * 2f - 1f;
			Vector3 local = new Vector3(nx * TanHalf * aspect * p.z, ny * TanHalf * p.z, p.z);
			return transform.position + transform.rotation * local;
		}
		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 l = Quaternion.Inverse(transform.rotation) * (p - transform.position);
			if (l.z == 0f) return new Vector3(Screen.width / 2f, Screen.height / 2f, 0f);
			return new Vector3((l.x / (l.z * TanHalf * aspect) + 1f) / 2f * Screen.width, (l.y / (l.z * TanHalf) + 1f) / 2f * Screen.height, l.z);
		}
		public Ray ScreenPointToRay(Vector3 p)
		{
			Vector3 near = ScreenToWorldPoint(new Vector3(p.x, p.y, nearClipPlane));
			return new Ray(near, near - transform.position);
		}
	}
}
