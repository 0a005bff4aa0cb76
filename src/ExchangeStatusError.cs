/// <summary>
/// Whether an exchange station reports an error: 0 no, 1 yes.
/// </summary>
public enum ExchangeStatusError
{
    noError = 0,
    hasError = 1,
}
