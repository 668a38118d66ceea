// Plain stand-in for Unity's UI parts (UnityEngine.UI): state only. Not Unity itself.
namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
        public Color color = Color.white;
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
    }
}
