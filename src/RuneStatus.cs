/// <summary>
/// One rune's status; armor values: 0 normal, 1 fault, 255 offline.
/// </summary>
public class RuneStatus
{
    public byte connect;
    public byte state;
    public byte round;
    public byte time;
    public byte error;
    public byte armor0;
    public byte armor1;
    public byte armor2;
    public byte armor3;
    public byte armor4;
    public byte motor;
}
