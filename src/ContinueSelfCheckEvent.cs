/// <summary>
/// Event with no data, carrying the ContinueSelfCheck id (1002).
/// </summary>
public class ContinueSelfCheckEvent : BaseEvent
{
    public ContinueSelfCheckEvent() : base(EventDef.ContinueSelfCheck)
    {
    }
}
