// Stand-in for Unity's UI module (UnityEngine.UI): an image that fills and a text. Only what the
// scripts call.
namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public float fillAmount = 1;
    }

    public class Text : Behaviour
    {
        public string text = "";
    }
}
