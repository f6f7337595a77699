using UnityEngine;
using Localization;

/// <summary>
/// Replaces a text mesh's text with the localized string for myID when the object starts.
/// </summary>
public class LocalizeThis : MonoBehaviour
{

    /// <summary>
    /// AI identifier, the id can be obtained under LocalizedStrings
    /// </summary>
    public string myID = string.Empty;

    /// <summary>
    /// You can use 'suffix' to append anything you want after the localized string. It won't get localized.
    /// </summary>
    public string suffix = string.Empty;

    /// <summary>
    /// You can use 'prefix' to prepend anything you want before the localized text. It won't get localized.
    /// </summary>
    public string prefix = string.Empty;

    /// <summary>
    /// You can append any AI identifier, the id can be obtained under LocalizedStrings.
    /// The id of the AI will be appended after the text present in this widget.
    /// </summary>
    public string locSuffix = string.Empty;

    /// <summary>
    /// You can prepend any AI identifier, the id can be obtained under LocalizedStrings.
    /// The id of the AI will be prepended to the text present in this widget.
    /// </summary>
    public string locPrefix = string.Empty;

    void Start()
    {
        // An empty myID leaves the text as set in the scene.
        if (myID != string.Empty)
        {
            tk2dTextMesh myTextMesh = gameObject.GetComponent<tk2dTextMesh>();
            string localizedString = LocalizationManager.getLocalizedString(myID, "---");

            if (myTextMesh != null && localizedString != string.Empty)
            {
                myTextMesh.text = localizedString;

                if (suffix != string.Empty)
                    myTextMesh.text += suffix;
                // Affix order: the plain suffix and prefix go on first, and the localized ones go
                // outermost.
                if (prefix != string.Empty)
                    myTextMesh.text = prefix + myTextMesh.text;

                if (locSuffix != string.Empty)
                    myTextMesh.text += LocalizationManager.getLocalizedString(locSuffix, "---");
                if (locPrefix != string.Empty)
                    myTextMesh.text = LocalizationManager.getLocalizedString(locPrefix, "---") + myTextMesh.text;

                // Overset is checked after the last affix, so the whole label fits.
                myTextMesh.CheckOverset();
                myTextMesh.Commit();
            }
        }
    }
}
