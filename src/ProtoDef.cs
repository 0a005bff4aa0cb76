/// <summary>
/// Protocol message ids; EventDef ids start at 1001 so no two are equal.
/// </summary>
public class ProtoDef
{
    public const int RobotDeathNotify = 1;
    public const int RobotResurgenceNotify = 2;
    public const int S2C_性能体系_Notify_数据 = 3;
    public const int RecoverCardException = 4;
    public const int LineupWarning = 5;
    public const int DataSync = 6;
}
