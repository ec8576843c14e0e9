// Stand-in for the engine's UI components (UnityEngine.UI): they draw nothing and keep their state.
namespace UnityEngine.UI
{
	public class Graphic : Behaviour
	{
		Material m_material;

		public Color color { get; set; } = Color.white;

		public Material material
		{
			get { return m_material ?? (m_material = new Material()); }
			set { m_material = value; }
		}
	}

	public class Image : Graphic
	{
		public Sprite sprite { get; set; }
		public float fillAmount { get; set; } = 1f;
	}

	public class Text : Graphic
	{
		public string text { get; set; } = "";
	}

	public class Selectable : Behaviour
	{
		public bool interactable { get; set; } = true;
	}

	public class Button : Selectable
	{
	}

	public class InputField : Selectable
	{
		public string text { get; set; } = "";
	}

	public class ScrollRect : Behaviour
	{
		public Vector2 normalizedPosition { get; set; }
	}
}
