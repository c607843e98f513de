/*
 * Inspector property attribute that only stores display settings. These are a category set by the
 * constructor, a palette colour, a line colour defaulting to red, and space and line sizes.
 */
using UnityEngine;

public class ColorBackground : PropertyAttribute
{
    public Color lineColor = Color.red;
    public MaterialColor materialColor;
    public ColorType type;
    public float spaceHeight;
    public float lineHeight;
    public float lineWidth;

    public ColorBackground(ColorType _type)
    {
        type = _type;
    }

    public enum ColorType
    {
        None,
        DebugOnly,
        ModelDependent,
        GUI,
        Susla
    }


    /// <summary>
    /// None comes first, so an unset field reads as None.
    /// </summary>
    public enum MaterialColor    {
        None,
        RED,
        PINK,
        PURPLE,
        DEEP_PURPLE,
        INDIGO,
        BLUE,
        LIGHT_BLUE,
        CYAN,
        TEAL,
        GREEN,
        LIGHT_GREEN,
        LIME,
        YELLOW,
        AMBER,
        ORANGE,
        DEEP_ORANGE,
        BROWN,
        GREY,
        BLUE_GREY
    }
}
