/// <summary>
/// The gripper's connection flag, held in one byte.
/// </summary>
public class GripperStatus
{
    public byte isconnect;
}
