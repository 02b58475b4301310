// Stand-in for the Unity engine, not the engine itself: the members that the scripts call.
namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public float fillAmount = 1f;
    }

    public class Text : Behaviour
    {
        public string text;
    }
}
