/// <summary>
/// Fire flag and remaining count of one team's airplane.
/// </summary>
public class AirplaneStatus
{
    public byte isFire;
    public int countleft;
}
