/// <summary>
/// Motor push unit state: normal (0) or motor not reset (1).
/// </summary>
public enum MotorPushUnitStatus
{
    normal = 0,
    motor_unreset = 1,
}
