// Stand-in for Unity's Mathf.
using System;

namespace UnityEngine
{
    /// <summary>
    /// Holds only three of Unity's Mathf functions.
    /// </summary>
    public static class Mathf
    {
        public static float Abs(float f) { return Math.Abs(f); }
        public static int CeilToInt(float f) { return (int)Math.Ceiling(f); }
        public static int FloorToInt(float f) { return (int)Math.Floor(f); }
    }
}
