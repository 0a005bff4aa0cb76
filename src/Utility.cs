public static class Utility
{
    public static bool IsConnectServer()
    {
        return DataManager.Instance.LoginStatus == STATUS.Connected;
    }

    /// <summary>
    /// Red ids are below 100 ("R3"), blue ones are the red id + 100 (103 gives "B3").
    /// </summary>
    public static string GetRobotNameByRobotId(int id)
    {
        if (id < 100)
        {
            return "R" + id;
        }
        return "B" + (id - 100);
    }

    public static BuffData GetBuffByRobotID(int robotId, uint buffTid)
    {
        foreach (BuffData buff in DataManager.Instance.robots[robotId].buffSlots)
        {
            if (buff.buff_tid == buffTid)
            {
                return buff;
            }
        }
        return null;
    }
}
