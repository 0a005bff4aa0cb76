/// <summary>
/// Exchange station arm actions; 0 is idle.
/// </summary>
public enum Exchange2023ActionStatus
{
    idle = 0,
    exchange = 1,
    inward = 2,
    clear = 3,
    reset = 4,
}
