// Stand-in for Unity's UI package (UnityEngine.UI): Image, Text and Button hold what the game sets
// on them; nothing is drawn.
namespace UnityEngine.UI
{
    public class Graphic : Component
    {
        public Color color = new Color(1f, 1f, 1f);
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class Text : Graphic
    {
        public string text = "";
        public int fontSize = 14;
    }

    public class Button : Component
    {
        public bool interactable = true;
    }
}
