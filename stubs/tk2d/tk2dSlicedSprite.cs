// Stand-in for 2D Toolkit's tk2dSlicedSprite (not the renderer): a sprite of given dimensions;
// its object carries a Renderer.
using UnityEngine;

public class tk2dSlicedSprite : MonoBehaviour
{
    public Vector2 dimensions;
}
