// Stand-in for Unity's UI package (UnityEngine.UI): the texts, images, buttons and sliders that the
// scripts set. A button's press is delivered by the player through its onClick, onDown and onUp.
namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Image : Graphic { }

    public class Button : Behaviour
    {
        public bool interactable = true;
        public System.Action onClick, onDown, onUp;
    }

    public class Slider : Behaviour
    {
        public float minValue, maxValue = 1;
        float v;
        public float value { get => v; set => v = System.Math.Clamp(value, minValue, maxValue); }
    }
}
