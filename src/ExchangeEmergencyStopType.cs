/// <summary>
/// Exchange station stop kinds: none, control stop, hardware stop.
/// </summary>
public enum ExchangeEmergencyStopType
{
    None = 0,
    ControlEmergencyStop = 1,
    HardwareEmergencyStop = 2,
}
