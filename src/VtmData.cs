/// <summary>
/// Holds only current_speed_rate, an int with no range set here.
/// </summary>
public class VtmData
{
    public int current_speed_rate;
}
