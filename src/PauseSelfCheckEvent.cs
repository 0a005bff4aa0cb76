/// <summary>
/// Event with no data, carrying the PauseSelfCheck id (1003).
/// </summary>
public class PauseSelfCheckEvent : BaseEvent
{
    public PauseSelfCheckEvent() : base(EventDef.PauseSelfCheck)
    {
    }
}
