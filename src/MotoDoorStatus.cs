/// <summary>
/// Motor door's online, error and door-open bytes.
/// </summary>
public class MotoDoorStatus
{
    public byte online;
    public byte error;
    public byte door_is_open;
}
