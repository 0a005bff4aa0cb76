/// <summary>
/// Exchange station RFID reader states, from normal (0) to exchanged (3).
/// </summary>
public enum ExchangeRfidStatus
{
    normal = 0,
    offline = 1,
    no_card = 2,
    exchanged = 3,
}
