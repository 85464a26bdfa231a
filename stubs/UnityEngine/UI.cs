// Stand-in for Unity's UI module (UnityEngine.UI) and for the Advertisements namespace, which two
// scripts import without calling anything in it. Only the members that the game's scripts call.
namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        float fill = 1f;
        public Sprite sprite;
        // Clamped to 0..1, as Unity does.
        public float fillAmount { get { return fill; } set { fill = Mathf.Clamp01(value); } }
    }

    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
    }
}

namespace UnityEngine.Advertisements
{
    public static class Advertisement { }
}
