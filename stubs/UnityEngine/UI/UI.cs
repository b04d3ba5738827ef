// Stand-in for Unity's UI: Text, Image and Button as plain components.
namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = string.Empty;
		public Color color = new Color(1f, 1f, 1f);
	}

	public class Image : Behaviour
	{
		public float fillAmount = 1f;
		public bool fillClockwise = true;
		public Color color = new Color(1f, 1f, 1f);
		public Sprite sprite;
	}

	public class Button : Behaviour
	{
		public bool interactable = true;

		/// <summary>The button's graphic: the Image on its object.</summary>
		public Image image
		{
			get { return GetComponent<Image>(); }
		}
	}
}
