// Stand-in for the Unity engine's UI, not the engine: the values that the scripts set, for the host
// to show.
using System;

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text { get; set; }
    }

    public class Image : Component
    {
        public Color32 color { get; set; }
    }

    /// <summary>
    /// The value stays within the slider's range, 0 to 1.
    /// </summary>
    public class Slider : Component
    {
        float m_Value;

        public float value
        {
            get { return m_Value; }
            set { m_Value = Math.Clamp(value, 0f, 1f); }
        }
    }
}
