// A stand-in for Unity's UI, not Unity: the widgets that the game's panels read and write, each a
// component on a GameObject.
namespace UnityEngine.UI
{
    public class Button : MonoBehaviour
    {
    }

    public class Image : MonoBehaviour
    {
    }

    public class InputField : MonoBehaviour
    {
        public string text = "";
    }

    public class Text : MonoBehaviour
    {
        public string text = "";
    }

    public class Scrollbar : MonoBehaviour
    {
        public float value;
        public bool interactable = true;
    }

    public class Toggle : MonoBehaviour
    {
        public bool isOn;
    }
}
