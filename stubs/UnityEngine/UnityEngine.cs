// Stand-in for the Unity engine, the host that loads the plug-in: only the members that src/ calls.
// What the engine sets (screen size, persistentDataPath, frame time) is a plain static field here,
// so the example and the tests can do the engine's part.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        public static void LogError(object message)
        {
            Console.Error.WriteLine(message);
        }
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }
    }

    public class MonoBehaviour
    {
    }

    public static class Screen
    {
        public static int width;
        public static int height;
    }

    public static class Application
    {
        public static string persistentDataPath = string.Empty;
    }

    public static class Time
    {
        public static float deltaTime;
    }

    public struct Rect
    {
        public float x;
        public float y;
        public float width;
        public float height;

        public Rect(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }
    }

    /// <summary>
    /// Keeps what it was made with, so a layout can be read back.
    /// </summary>
    public class GUILayoutOption
    {
        public readonly string option;
        public readonly object value;

        public GUILayoutOption(string option, object value)
        {
            this.option = option;
            this.value = value;
        }
    }

    public static class GUILayout
    {
        public static GUILayoutOption Width(float width) { return new GUILayoutOption("Width", width); }
        public static GUILayoutOption Height(float height) { return new GUILayoutOption("Height", height); }
        public static GUILayoutOption ExpandWidth(bool expand) { return new GUILayoutOption("ExpandWidth", expand); }
        public static GUILayoutOption ExpandHeight(bool expand) { return new GUILayoutOption("ExpandHeight", expand); }
    }
}

namespace AOT
{
    [AttributeUsage(AttributeTargets.Method)]
    public class MonoPInvokeCallbackAttribute : Attribute
    {
        public MonoPInvokeCallbackAttribute(Type type)
        {
        }
    }
}
