/// <summary>
/// A field device that reports only whether it is online (1) or not (0).
/// </summary>
public class DeviceStatus
{
    public byte online;
}
