/// <summary>
/// A fire point's online flag and its curRobot byte.
/// </summary>
public class FirePointStatus
{
    public byte online;
    public byte curRobot;
}
