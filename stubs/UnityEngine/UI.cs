// A stand-in for the Unity engine's UI: graphics that draw nothing.
namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Material material = new Material();
        public Color color = new Color(1, 1, 1, 1);
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Image : Graphic { }

    public class Button : Behaviour
    {
        public bool interactable = true;
    }
}
