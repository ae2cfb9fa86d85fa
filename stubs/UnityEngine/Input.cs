// Stand-in for Unity's Input and KeyCode (engine not available here). The host sets the state
// through EngineHost (MousePosition, ClickMouse, PressKey); a click or key press is "down" for one frame.
namespace UnityEngine
{
    public enum KeyCode { Escape = 27, R = 114 }

    public static class Input
    {
        public static Vector3 mousePosition => EngineHost.MousePosition;
        public static bool GetMouseButtonDown(int button) => EngineHost.mouseDown.Contains(button);
        public static bool GetKeyDown(KeyCode key) => EngineHost.keysDown.Contains(key);
    }
}
