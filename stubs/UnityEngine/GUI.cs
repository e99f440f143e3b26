// Stand-in for the Unity engine: immediate-mode GUI buttons, pressed by EngineRuntime.PressGuiButton.
namespace UnityEngine
{
    public static class GUI
    {
        public static bool Button(Rect position, string text)
        {
            EngineRuntime.AddGuiLabel(text);
            return text == EngineRuntime.guiPress;
        }
    }
}
