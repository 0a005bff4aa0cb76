/// <summary>
/// User ids of the two sides: red 1, blue 2.
/// </summary>
public enum DefineUserID
{
    Red = 1,
    Blue = 2,
}
