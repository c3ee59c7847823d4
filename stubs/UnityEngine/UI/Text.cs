// Stand-in for Unity's UI Text: it keeps the text; the example's "show" prints it.
namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text { get; set; }
    }
}
