/// <summary>
/// Lineup warning body with an IsFirstGame flag, ProtoDef id 5.
/// </summary>
public class LineupWarning
{
    public int IsFirstGame;
}
