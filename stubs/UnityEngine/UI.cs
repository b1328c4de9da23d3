/*
 * Stand-in for Unity's UI package (UnityEngine.UI): Text and Image keep what the game sets on
 * them; nothing is drawn.
 */
namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
        public Color color = Color.white;
    }

    public class Image : Behaviour
    {
        public Color color = Color.white;
        public float fillAmount = 1f;
    }
}
