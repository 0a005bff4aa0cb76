/// <summary>
/// Slots of the environment error label; runes use 7 and 8, motor doors 16 and 17, outposts 23 and 24.
/// </summary>
public enum ENVID
{
    E_ENVID_INVALID = 0,
    E_ENVID_EXCHANGE_1 = 13,
    E_ENVID_EXCHANGE_2 = 14,
    E_ENVID_MAX = 25,
}
