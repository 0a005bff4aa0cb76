/*
 * Lazily creates one shared RobotManager, which caches the DataManager singleton and holds a fixed
 * table of 200 robot item slots.
 */
using System.Runtime.Serialization.Formatters.Binary;
using System;

public class RobotManager
{
    DataManager m_data;

    #region Single Ton
    static RobotManager instance = null;
    RobotManager()
    {
        m_data = DataManager.Instance;
    }

    public static RobotManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new RobotManager();
            }
            return instance;
        }
    } 
    #endregion
 
    /// <summary>
    /// Each slot starts null; valid indices run 0 to 199.
    /// </summary>
    public Robot_Item[] robot_Items = new Robot_Item[200];

}
