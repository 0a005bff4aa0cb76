/// <summary>
/// Numbers the nine causes of death, from OUT_TIME (1) to COMM_SHILED (9).
/// </summary>
public class RuleData
{
    public enum CAUSE_OF_DEATH
    {
        OUT_TIME = 1,
        ENEMY_SHOOTED = 2,
        ENEMY_COLLIDED = 3,
        EXCEED_LIFE_LIMIT = 4,
        EXCEED_POWER_LIMIT = 5,
        EXCEED_TEMPERATURE_LIMIT = 6,
        EXCEED_EXCESS_SPEED_LIMIT = 7,
        PATRO_CAR_STAY = 8,
        COMM_SHILED = 9,
    }
}
