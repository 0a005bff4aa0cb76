/// <summary>
/// Holds the main thread's message loop, which MainUI dispatches every frame.
/// </summary>
public class ThreadPool
{
    public static MainLoop MainLoop = new MainLoop();
}
