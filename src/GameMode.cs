/// <summary>
/// Match modes: Normal (0) or TwentyFirst (1).
/// </summary>
public enum GameMode
{
    Normal = 0,
    TwentyFirst = 1,
}
