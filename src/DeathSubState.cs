/// <summary>
/// A deathSubState value besides the causes of death.
/// </summary>
public class DeathSubState
{
    public const int HaveDrone = 10;
}
