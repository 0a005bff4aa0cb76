/// <summary>
/// Numbers the two teams, with Red as 1 and Blue as 2.
/// </summary>
public enum TeamID
{
    Red = 1,
    Blue = 2,
}
