/// <summary>
/// Connection to the referee server.
/// </summary>
public enum STATUS
{
    Disconnected = 0,
    Connected = 1,
}
