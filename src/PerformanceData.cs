public class PerformanceData
{
    /// <summary>
    /// Base64 of GB2312 text.
    /// </summary>
    public string 性能类型;
}
