/// <summary>
/// A robot's chosen performance types: chassis, shooter 1, shooter 2.
/// </summary>
public class S2C_性能体系_Notify_数据
{
    public int clientid;
    public PerformanceData[] data;
}
