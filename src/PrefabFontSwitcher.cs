/*
 * Does for one tk2dTextMesh what FontSwitcher does for the whole scene. It runs in this object's
 * own Awake, so it also covers meshes that wake after FontSwitcher's one-time Start. It takes the
 * four font references from the scene's FontSwitcher and swaps this mesh between the standard and
 * Russian fonts according to UseRussianFont. It also rescales the wrap width and changes the case.
 * Without a FontSwitcher it logs a warning and leaves the mesh unchanged.
 */
using UnityEngine;

public class PrefabFontSwitcher : MonoBehaviour
{

    private tk2dTextMesh myTextMesh;
    
    private tk2dFontData standardWhite;
    private tk2dFontData standardBlue;
    private tk2dFontData ruWhite;
    private tk2dFontData ruBlue;
    private FontSwitcher fontSwitcher;

    void Awake()
    {
        // FindObjectOfType finds only an active FontSwitcher; a disabled one counts as missing.
        fontSwitcher = FindObjectOfType<FontSwitcher>();
        if (fontSwitcher == null)
        {
            Debug.LogWarning("PrefabFontSwitcher can't find Fontswitcher");
            return;
        }

        myTextMesh = GetComponent<tk2dTextMesh>();

        // Only meshes that already use one of the four known fonts are changed; any other font
        // falls through every branch.
        if (Localization.LocalizationManager.UseRussianFont)
        {
            if (myTextMesh.font == fontSwitcher.standardWhite)
            {
                myTextMesh.font = fontSwitcher.ruWhite;
                if (myTextMesh.formatting)
                {
                    // Same 640/768 width rescale as FontSwitcher, e.g. 384 becomes 320; as there,
                    // Russian is shown in upper case and switching back lowers it.
                    myTextMesh.wordWrapWidth = Mathf.RoundToInt(myTextMesh.wordWrapWidth / 768f * 640f);
                }
                myTextMesh.text = myTextMesh.text.ToUpper();
                myTextMesh.Commit();
            }
            else if (myTextMesh.font == fontSwitcher.standardBlue)
            {
                // The blue font follows the same rules as the white one: a narrower wrap width and
                // upper-case text.
                myTextMesh.font = fontSwitcher.ruBlue;
                if (myTextMesh.formatting)
                {
                    myTextMesh.wordWrapWidth = Mathf.RoundToInt(myTextMesh.wordWrapWidth / 768f * 640f);
                }
                myTextMesh.text = myTextMesh.text.ToUpper();
                myTextMesh.Commit();
            }
        }
        else
        {
            // The reverse switch widens the wrap by 768/640, so 320 becomes 384, and lower-cases
            // the whole text.
            if (myTextMesh.font == fontSwitcher.ruWhite)
            {
                myTextMesh.font = fontSwitcher.standardWhite;
                if (myTextMesh.formatting)
                {
                    myTextMesh.wordWrapWidth = Mathf.RoundToInt(myTextMesh.wordWrapWidth / 640f * 768f);
                }
                myTextMesh.text = myTextMesh.text.ToLower();
                myTextMesh.Commit();
            }
            else if (myTextMesh.font == fontSwitcher.ruBlue)
            {
                myTextMesh.font = fontSwitcher.standardBlue;
                if (myTextMesh.formatting)
                {
                    myTextMesh.wordWrapWidth = Mathf.RoundToInt(myTextMesh.wordWrapWidth / 640f * 768f);
                }
                myTextMesh.text = myTextMesh.text.ToLower();
                myTextMesh.Commit();
            }
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
