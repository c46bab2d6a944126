// Stand-in of the Unity engine's UI (not the engine): nothing is drawn; the values are kept.
namespace UnityEngine.UI
{
    public class Slider : Behaviour
    {
        public float maxValue = 1f;
        public float value;
    }

    public class Text : Behaviour
    {
        public string text;
    }
}
