/// <summary>
/// Carries one supply point's connect value as a single byte.
/// </summary>
public class SupplyStatus
{
    public byte connect;
}
