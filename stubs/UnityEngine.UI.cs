// Stand-in for Unity's UI (UnityEngine.UI): a Text keeps the string it shows; the host prints it.
namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }
}
