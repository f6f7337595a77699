/*
 * Swaps the font of text meshes between the standard and Russian font pairs once, when the scene
 * starts, based on LocalizationManager.UseRussianFont. Meshes that use any other font are left
 * untouched. Each swapped mesh has its wrap width rescaled if formatting is on, and its case
 * changed. Commit then rebuilds the mesh.
 */
using UnityEngine;

public class FontSwitcher : MonoBehaviour
{
    public tk2dFontData standardWhite;
    public tk2dFontData standardBlue;
    public tk2dFontData ruWhite;
    public tk2dFontData ruBlue;

    // Use this for initialization
    void Start()
    {
        // Resources.FindObjectsOfTypeAll returns inactive and loaded objects as well as active
        // ones, so meshes that are not currently active are switched too.
        tk2dTextMesh[] textMeshes = Resources.FindObjectsOfTypeAll(typeof(tk2dTextMesh)) as tk2dTextMesh[];

        if (Localization.LocalizationManager.UseRussianFont)
        {
            foreach (tk2dTextMesh tm in textMeshes)
            {
                if (tm.font == standardWhite)
                {
                    tm.font = ruWhite;
                    if (tm.formatting)
                    {
                        // The Russian fonts get 640/768 of the width. For example, 768 becomes 640
                        // and 300 becomes 250.
                        tm.wordWrapWidth = Mathf.RoundToInt(tm.wordWrapWidth / 768f * 640f);
                    }
                    // Text shown in a Russian font is made upper case.
                    tm.text = tm.text.ToUpper();
                    tm.Commit();
                }
                else if (tm.font == standardBlue)
                {
                    tm.font = ruBlue;
                    if (tm.formatting)
                    {
                        tm.wordWrapWidth = Mathf.RoundToInt(tm.wordWrapWidth / 768f * 640f);
                    }
                    tm.text = tm.text.ToUpper();
                    tm.Commit();
                }
            }
        }
        else
        {
            foreach (tk2dTextMesh tm in textMeshes)
            {
                if (tm.font == ruWhite)
                {
                    tm.font = standardWhite;
                    if (tm.formatting)
                    {
                        // This is the inverse scale: 640 becomes 768, and 250 becomes 300.
                        tm.wordWrapWidth = Mathf.RoundToInt(tm.wordWrapWidth / 640f * 768f);
                    }
                    // The whole text is lower-cased, not only the letters that the Russian switch
                    // raised.
                    tm.text = tm.text.ToLower();
                    tm.Commit();
                }
                else if (tm.font == ruBlue)
                {
                    tm.font = standardBlue;
                    if (tm.formatting)
                    {
                        tm.wordWrapWidth = Mathf.RoundToInt(tm.wordWrapWidth / 640f * 768f);
                    }
                    tm.text = tm.text.ToLower();
                    tm.Commit();
                }
            }
        }
    }
}
