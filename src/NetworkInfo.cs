/// <summary>
/// A robot's link figures: delay, bandwidth and loss for the WiFi and VTM links.
/// </summary>
public class NetworkInfo
{
    public int delay;
    public int wifi_uplink_speed;
    public int wifi_downlink_speed;
    public int wifi_uplink_PLR;
    public int wifi_downlink_PLR;
    public int vt_uplink_speed;
    public int vt_downlink_speed;
    public int vt_uplink_PLR;
    public int vt_downlink_PLR;
}
