/// <summary>
/// Numbers the supply slots red, blue, red_down and blue_down from 1 to 4.
/// </summary>
public enum SupplyProtectIndex
{
    red = 1,
    blue = 2,
    red_down = 3,
    blue_down = 4,
}
