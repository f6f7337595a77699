// Stand-in for 2D Toolkit's tk2dTextMesh (not the renderer): Commit shows the text, cut at
// maxChars as a mesh of that size would be; the shown text is kept in shownText.
using UnityEngine;

public class tk2dTextMesh : MonoBehaviour
{
    public string text = "";
    public tk2dFontData font;
    public bool formatting;
    public int wordWrapWidth;
    public int maxChars = 16;
    public string shownText = "";

    /// <summary>
    /// Grows maxChars to fit the current text.
    /// </summary>
    public void CheckOverset()
    {
        if (text.Length > maxChars) maxChars = text.Length;
    }

    public void Commit()
    {
        shownText = text.Length > maxChars ? text.Substring(0, maxChars) : text;
    }
}
