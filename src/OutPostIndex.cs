/// <summary>
/// Outpost sides, numbered like user ids: red 1, blue 2.
/// </summary>
public enum OutPostIndex
{
    red = 1,
    blue = 2,
}
