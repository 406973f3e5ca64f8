// Stand-in for Unity's UI library (UnityEngine.UI): the Text and Image that the scripts set; nothing is drawn.
namespace UnityEngine.UI
{
	public class Text : Component
	{
		public string text;
	}

	public class Image : Component
	{
		public Color color = Color.white;
		public Sprite sprite;
	}
}
