// Stand-in for Unity's GUILayout (engine not available here): no drawing; labels are written to the console.
using System;

namespace UnityEngine
{
    public static class GUILayout
    {
        public static void BeginArea(Rect screenRect) { }
        public static void EndArea() { }
        public static void Label(string text) => Console.WriteLine(text);
    }
}
