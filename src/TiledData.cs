/*
 * Groups a key, a picture name and a UIAtlas reference.
 */
using UnityEngine;

public class TiledData {
    public string key;
    public string pic;
    public UIAtlas atlas;
}
