// Stand-in for 2D Toolkit's tk2dFontData (not the renderer): a font asset, nothing more.
public class tk2dFontData : UnityEngine.Object
{
}
