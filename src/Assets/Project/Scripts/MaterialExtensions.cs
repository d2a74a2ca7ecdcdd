/*
 * Sets a material's alpha from 0..255, e.g. 127.5 becomes 0.5, keeping its colour.
 */
using UnityEngine;

public static class MaterialExtensions
{
    // alpha on the 0..255 scale
    public static void SetAlpha(this Material material, float alpha)
    {
        Color color = material.color;
        color.a = alpha / 255f;
        material.color = color;
    }
}
