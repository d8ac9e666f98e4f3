// Stand-in for UnityEngine.Texture, Texture2D, RenderTexture and their format enums (Unity engine, not available outside Unity): holds values, draws nothing.
namespace UnityEngine
{
	public enum TextureFormat { ARGB32 = 5, RGB24 = 3, RGBA32 = 4 }

	public enum RenderTextureFormat { ARGB32 = 0, ARGBFloat = 11 }

	public class Texture : Object
	{
		internal int m_Width, m_Height;

		public int width { get { return m_Width; } }

		public int height { get { return m_Height; } }
	}

	public sealed class Texture2D : Texture
	{
		internal TextureFormat format;
		Color[] pixels;

		public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }

		public Texture2D(int width, int height, TextureFormat format, bool mipmap)
		{
			this.format = format;
			Resize(width, height);
		}

		void Resize(int w, int h)
		{
			m_Width = w;
			m_Height = h;
			pixels = new Color[w * h];
		}

		/// <summary>Takes the size from a PNG's IHDR chunk (pixels stay blank) and returns true; other data gives Unity's 8x8 error image and false.</summary>
		public bool LoadImage(byte[] data)
		{
			byte[] png = { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A };
			bool ok = data != null && data.Length >= 24;
			for (int i = 0; ok && i < png.Length; i++)
				ok = data[i] == png[i];
			format = TextureFormat.RGBA32;
			if (!ok)
			{
				Resize(8, 8);
				return false;
			}
			Resize(BigEndian(data, 16), BigEndian(data, 20));
			return true;
		}

		static int BigEndian(byte[] d, int at)
		{
			return d[at] << 24 | d[at + 1] << 16 | d[at + 2] << 8 | d[at + 3];
		}

		/// <summary>Copies the active render target, which draws nothing, so the area becomes opaque black.</summary>
		public void ReadPixels(Rect source, int destX, int destY)
		{
			for (int y = 0; y < (int)source.height; y++)
				for (int x = 0; x < (int)source.width; x++)
					if (destX + x < m_Width && destY + y < m_Height)
						pixels[(destY + y) * m_Width + destX + x] = Color.black;
		}

		public Color[] GetPixels()
		{
			return (Color[])pixels.Clone();
		}

		/// <summary>Formats without alpha keep alpha 1.</summary>
		public void SetPixels(Color[] colors)
		{
			for (int i = 0; i < pixels.Length && i < colors.Length; i++)
			{
				pixels[i] = colors[i];
				if (format == TextureFormat.RGB24)
					pixels[i].a = 1f;
			}
		}

		public void Apply() { }
	}

	public class RenderTexture : Texture
	{
		/// <summary>The render target that ReadPixels reads from (null: the screen).</summary>
		public static RenderTexture active { get; set; }

		internal RenderTextureFormat format;

		public RenderTexture(int width, int height, int depth, RenderTextureFormat format)
		{
			m_Width = width;
			m_Height = height;
			this.format = format;
		}

		public bool isPowerOfTwo { get; set; }
	}
}
