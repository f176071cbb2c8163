// Stand-in for Unity's rendering and device classes: Renderer, SpriteRenderer, Sprite, Material,
// Texture, ParticleSystem and AndroidJavaObject. Nothing is drawn; they keep what they are given.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Sprite : Object
	{
	}

	public class Texture : Object
	{
	}

	public class Material : Object
	{
		public int renderQueue = 2000;
		public Texture mainTexture;
	}

	public class Renderer : Component
	{
		Material own_material;

		public bool enabled { get; set; } = true;

		/// <summary>
		/// Each renderer gets its own material the first time it is read.
		/// </summary>
		public Material material
		{
			get { return own_material ?? (own_material = new Material { name = name }); }
			set { own_material = value; }
		}
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
	}

	public class ParticleSystem : Component
	{
		public void Clear()
		{
		}

		public void Play()
		{
			Debug.Log("effect: " + name + " at " + transform.position);
		}
	}

	/// <summary>
	/// A Java class is not reached: a set… call keeps its argument and the matching get… call
	/// returns it.
	/// </summary>
	public class AndroidJavaObject
	{
		readonly Dictionary<string, object> values = new Dictionary<string, object>();

		public AndroidJavaObject(string class_name, params object[] args)
		{
		}

		public void CallStatic(string method, params object[] args)
		{
			if (method.StartsWith("set") && args.Length > 0)
			{
				values[method.Substring(3)] = args[0];
			}
		}

		public T CallStatic<T>(string method, params object[] args)
		{
			return method.StartsWith("get") && values.TryGetValue(method.Substring(3), out var value) ? (T)value : default(T);
		}
	}
}
