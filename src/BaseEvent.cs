/// <summary>
/// Base event carrying an integer id, fixed at construction.
/// </summary>
public class BaseEvent
{
    public readonly int id;

    public BaseEvent(int _id)
    {
        this.id = _id;
    }
}
