/*
 * Lazily builds one 1x1 white sprite and returns that same instance on every Get, rebuilding it
 * only when the reference compares null.
 */
using UnityEngine;

public static class EmptySprite
{
    static Sprite instance;

    public static Sprite Get()
    {
        if (instance == null)
            instance = OnePixelWhiteSprite();

        return instance;
    }

    static private Sprite OnePixelWhiteSprite()
    {
        Texture2D tex = new Texture2D(1, 1);
        tex.SetPixel(0, 0, Color.white);
        tex.Apply();
        // The pivot is at the bottom-left corner.
        return Sprite.Create(tex, new Rect(0, 0, 1, 1), Vector2.zero);
    }
}
