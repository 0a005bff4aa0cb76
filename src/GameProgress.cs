/// <summary>
/// Match progress values: 0 not started, 2 preparing, 3 self-check.
/// </summary>
public class GameProgress
{
    public const int NotStart = 0;
    public const int Preparing = 2;
    public const int Prepared = 3;
}
