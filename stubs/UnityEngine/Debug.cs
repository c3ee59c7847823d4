// Stand-in for Unity's Debug: Log prints a line; lines are not drawn.
namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message)
        {
            Engine.Print(message == null ? "Null" : message.ToString());
        }

        public static void DrawLine(Vector3 start, Vector3 end, Color color)
        {
        }
    }
}
