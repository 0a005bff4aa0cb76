/// <summary>
/// Named values for online flags: Offline 0, Online 1.
/// </summary>
public enum Online
{
    Offline = 0,
    Online = 1,
}
