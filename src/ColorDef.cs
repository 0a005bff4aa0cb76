/*
 * Red and blue team colours, shared as read-only statics.
 */
using UnityEngine;

public class ColorDef
{
    public static readonly Color Red = new Color(1f, 0f, 0f);
    public static readonly Color Blue = new Color(0.22f, 0.664f, 0.86f);
}
