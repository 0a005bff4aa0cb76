/// <summary>
/// Robot type numbers, match progress values and airplane payload kinds, plus the airplane, guard
/// and outpost robot ids. Each red id equals its RobotType value, and each blue id is its red id
/// plus 100.
/// </summary>
public class HeroRobotLaunchConfig
{
    public enum RobotType
    {
        HERO = 1,
        ENGINEER = 2,
        INFANTRY = 3,
        AIRPLANE = 6,
        S_GUARD = 7,
        STANDARD = 8,
        S_FIRE = 9,
        BASIC = 10,
        S_OUTPOST = 11,
    }

    public enum GameProgress
    {
        NOT_STARTED = 0,
        RUN = 5,
        FINISH = 6,
    }

    public enum AirPlanePayLoad
    {
        FIRE_A = 1,
        FIRE_B = 2,
    }

    public const int AIRPLANE_RED = 6;
    public const int AIRPLANE_BLUE = 106;
    public const int S_GUARD_RED = 7;
    public const int S_GUARD_BLUE = 107;
    public const int S_OUTPOST_RED = 11;
    public const int S_OUTPOST_BLUE = 111;
}
