/// <summary>
/// An outpost's online flag, spin ratio, temperature and status code.
/// </summary>
public class OutpostStatus
{
    public byte online;
    public float spin_speed_ratio;
    public byte temperature_warning;
    public byte status_code;
    public float cur_temperature;
}
