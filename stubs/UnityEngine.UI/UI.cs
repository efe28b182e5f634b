// Stand-in for Unity's UI package: the widgets hold their values; nothing is drawn.
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour { public string text = ""; }
    public class Image : MonoBehaviour { public Sprite sprite; }
    public class RawImage : MonoBehaviour { public Texture texture; }
    /// <summary>
    /// value is never clamped here; Unity's Slider keeps it between minValue and maxValue, 0 and 1
    /// by default.
    /// </summary>
    public class Slider : MonoBehaviour { public float value; }
    public class InputField : MonoBehaviour { public string text = ""; }

    public class Button : MonoBehaviour
    {
        public UnityEvent onClick = new UnityEvent();
        public bool interactable = true;
    }

    public class CanvasScaler : MonoBehaviour
    {
        public enum ScaleMode { ScaleWithScreenSize, ConstantPixelSize }
        public ScaleMode uiScaleMode = ScaleMode.ScaleWithScreenSize;
        public float scaleFactor = 1;
    }
}
