// Stand-in for UnityEngine.GUI (not the engine): what OnGUI draws is kept in Host.Drawn; a
// button pressed with Host.Press returns true in the next OnGUI pass.
namespace UnityEngine
{
    public static class GUI
    {
        public static GUISkin skin;

        public static void Label(Rect position, string text, string style = null)
        {
            if (Host._inGUI) Host.Drawn.Add(text);
        }

        public static bool Button(Rect position, string text)
        {
            if (!Host._inGUI) return false;
            Host.Drawn.Add("[" + text + "]");
            return text == Host._pressed;
        }
    }
}
