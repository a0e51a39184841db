// Engine stand-in: the UI components the game's scripts set. Nothing is drawn; the host prints the texts.
namespace UnityEngine.UI
{
	public class Graphic : Behaviour
	{
		public Color color = Color.white;
	}

	public class Text : Graphic
	{
		public string text = "";
	}

	public class Image : Graphic
	{
		public Sprite sprite;
		public float fillAmount = 1f;
	}

	public class Button : Behaviour
	{
		public bool interactable = true;
		public bool IsInteractable() => interactable && enabled;
	}

	public class Outline : Behaviour { }
}
