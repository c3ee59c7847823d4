// Stand-in for Unity's Application: opening a link prints "open: URL" instead.
namespace UnityEngine
{
    public static class Application
    {
        public static void OpenURL(string url)
        {
            Engine.Print("open: " + url);
        }
    }
}
