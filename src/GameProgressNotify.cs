/// <summary>
/// Event carrying curProgress; a data sync sends it when progress changes.
/// </summary>
public class GameProgressNotify : BaseEvent
{
    public int curProgress;

    public GameProgressNotify() : base(EventDef.GameProgressNotify)
    {
    }
}
