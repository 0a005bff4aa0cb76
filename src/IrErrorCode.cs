/// <summary>
/// IR check result codes: normal (0) and two mining states.
/// </summary>
public enum IrErrorCode
{
    normal = 0,
    mining_unavaliable = 1,
    miningw_avaliable = 2,
}
