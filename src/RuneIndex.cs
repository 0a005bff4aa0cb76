/// <summary>
/// Rune sides, numbered like user ids: red 1, blue 2.
/// </summary>
public enum RuneIndex
{
    red = 1,
    blue = 2,
}
