/// <summary>
/// Event with no data, carrying the ContinuePrepare id (1004).
/// </summary>
public class ContinuePrepareEvent : BaseEvent
{
    public ContinuePrepareEvent() : base(EventDef.ContinuePrepare)
    {
    }
}
