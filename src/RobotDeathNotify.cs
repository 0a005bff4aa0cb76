/// <summary>
/// Death message: which robot died and its death reason.
/// </summary>
public class RobotDeathNotify
{
    public int robotid_death;
    public int deathReason;
}
