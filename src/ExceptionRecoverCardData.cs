/// <summary>
/// A sapper card fault; teamid 0 is red and 1 is blue.
/// </summary>
public class ExceptionRecoverCardData
{
    public int teamid;
    public int robotid;
}
