/// <summary>
/// Two match states: pre-matching (2) and in game (5).
/// </summary>
public enum GameState
{
    PreMatching = 2,
    Gameing = 5,
}
