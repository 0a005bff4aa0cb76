/// <summary>
/// Revival message naming the robot, sent with ProtoDef id 2.
/// </summary>
public class RobotResurgenceNotify
{
    public int robotId;
}
