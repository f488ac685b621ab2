// Stand-in for the Unity engine's UI: a slider and a text hold their values; nothing is drawn.
namespace UnityEngine.UI
{
    public sealed class Slider : Component
    {
        public float value;
    }

    public sealed class Text : Component
    {
        public string text;
    }
}
