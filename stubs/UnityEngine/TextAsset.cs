// Stand-in for Unity's TextAsset: the text of a file under Resources.
namespace UnityEngine
{
    public class TextAsset : Object
    {
        private string content;

        public TextAsset(string text)
        {
            content = text;
        }

        public string text
        {
            get { return content; }
        }
    }
}
