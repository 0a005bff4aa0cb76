/// <summary>
/// Event message ids, apart from the ProtoDef ids.
/// </summary>
public class EventDef
{
    public const int GameProgressNotify = 1001;
    public const int ContinueSelfCheck = 1002;
    public const int PauseSelfCheck = 1003;
    public const int ContinuePrepare = 1004;
}
