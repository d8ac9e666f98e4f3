// Stand-in for UnityEngine.Renderer, MeshRenderer and SpriteRenderer (Unity engine, not available outside Unity): holds values, draws nothing.
namespace UnityEngine
{
	public class Renderer : Component
	{
		[SerializeField] bool m_Enabled = true;
		static Material placeholder;
		[SerializeField] internal Material[] m_Materials = new[] { Placeholder };

		/// <summary>The scene's art is blank: every renderer starts with one plain placeholder material.</summary>
		static Material Placeholder
		{
			get { return placeholder ?? (placeholder = new Material(Shader.Find("Standard")) { name = "Default-Material" }); }
		}

		public bool enabled
		{
			get { return m_Enabled; }
			set { m_Enabled = value; }
		}

		public Material sharedMaterial
		{
			get { return m_Materials.Length > 0 ? m_Materials[0] : null; }
			set
			{
				if (m_Materials.Length == 0)
					m_Materials = new Material[1];
				m_Materials[0] = value;
			}
		}

		public Material[] sharedMaterials
		{
			get { return (Material[])m_Materials.Clone(); }
			set { m_Materials = value == null ? new Material[0] : (Material[])value.Clone(); }
		}

		/// <summary>The first material, copied for this renderer on first access so the shared one stays untouched.</summary>
		public Material material
		{
			get { return m_Materials.Length > 0 ? Own(0) : null; }
			set { sharedMaterial = value; }
		}

		/// <summary>All materials, each copied for this renderer on first access.</summary>
		public Material[] materials
		{
			get
			{
				for (int i = 0; i < m_Materials.Length; i++)
					Own(i);
				return (Material[])m_Materials.Clone();
			}
		}

		/// <summary>World bounds of a unit-cube placeholder mesh: the object's position and scale.</summary>
		public Bounds bounds { get { return new Bounds(transform.position, transform.lossyScale); } }

		Material Own(int i)
		{
			Material m = m_Materials[i];
			if (m != null && m.owner != this)
			{
				m = new Material(m) { name = m.name + " (Instance)", owner = this };
				m_Materials[i] = m;
			}
			return m;
		}
	}

	public class MeshRenderer : Renderer { }

	public sealed class SpriteRenderer : Renderer
	{
		static Material defaultMaterial;

		[SerializeField] Sprite m_Sprite;
		[SerializeField] Color m_Color = Color.white;

		/// <summary>Like Unity's, a new SpriteRenderer starts with the shared default sprite material.</summary>
		public SpriteRenderer()
		{
			if (defaultMaterial == null)
				defaultMaterial = new Material(Shader.Find("Sprites/Default")) { name = "Sprites-Default" };
			m_Materials = new[] { defaultMaterial };
		}

		public Sprite sprite
		{
			get { return m_Sprite; }
			set { m_Sprite = value; }
		}

		public Color color
		{
			get { return m_Color; }
			set { m_Color = value; }
		}
	}
}
