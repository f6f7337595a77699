// Stand-in for 2D Toolkit's tk2dSprite (not the renderer): shows the sprite spriteId of its
// collection, a list of sprite names set with the asset.
using UnityEngine;

public class tk2dSprite : MonoBehaviour
{
    public int spriteId;
    public string[] spriteNames = new string[0];

    public int GetSpriteIdByName(string name)
    {
        int id = System.Array.IndexOf(spriteNames, name);
        if (id >= 0) return id;
        Debug.LogError("SpriteCollection doesn't have sprite: " + name);
        return 0;
    }
}
