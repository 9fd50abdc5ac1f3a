// Stand-in for Unity UI (UnityEngine.UI): the components keep what the game sets on them; nothing is drawn
// and no layout is computed.
namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class Text : Behaviour
    {
        public string text = "";
        public Color color = Color.white;
    }

    public class Scrollbar : Behaviour
    {
        public float value;
        public float size = 0.2f;
    }

    public class GridLayoutGroup : Behaviour
    {
        public Vector2 spacing;
        public Vector2 cellSize = new Vector2(100, 100);
    }
}
