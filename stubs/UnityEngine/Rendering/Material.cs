// Stand-in for UnityEngine.Material and Shader (Unity engine, not available outside Unity): holds values, draws nothing.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Material : Object
	{
		internal Renderer owner;
		readonly Dictionary<string, float> floats = new Dictionary<string, float>();
		readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
		readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
		internal readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();

		public Material(Shader shader)
		{
		}

		/// <summary>A copy of source: its name and every value set on it.</summary>
		public Material(Material source)
		{
			name = source.name;
			floats = new Dictionary<string, float>(source.floats);
			colors = new Dictionary<string, Color>(source.colors);
			textures = new Dictionary<string, Texture>(source.textures);
			offsets = new Dictionary<string, Vector2>(source.offsets);
		}

		/// <summary>The "_Color" value; white until set, as the usual shaders default it.</summary>
		public Color color
		{
			get { return colors.TryGetValue("_Color", out Color c) ? c : Color.white; }
			set { colors["_Color"] = value; }
		}

		public Texture mainTexture
		{
			get { return textures.TryGetValue("_MainTex", out Texture t) ? t : null; }
			set { textures["_MainTex"] = value; }
		}

		public void SetFloat(string name, float value) { floats[name] = value; }

		/// <summary>The value last set under that name, or 0.</summary>
		public float GetFloat(string name) { return floats.TryGetValue(name, out float v) ? v : 0f; }

		public void SetColor(string name, Color value) { colors[name] = value; }

		public void SetTexture(string name, Texture value) { textures[name] = value; }

		public void SetTextureOffset(string name, Vector2 value) { offsets[name] = value; }
	}

	public sealed class Shader : Object
	{
		static readonly Dictionary<string, Shader> shaders = new Dictionary<string, Shader>();

		Shader() { }

		/// <summary>The shader of that name; every name is known, as no shader files exist here.</summary>
		public static Shader Find(string name)
		{
			if (!shaders.TryGetValue(name, out Shader s))
				shaders[name] = s = new Shader { name = name };
			return s;
		}
	}
}
