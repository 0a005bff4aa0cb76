/*
 * Holds the match state in one instance, created on the first read of Instance. The constructor
 * fills every slot of the robot, supply, rune, device, outpost, motor door, fire point and team
 * arrays and sets the power threshold. As a result, readers of those arrays never meet a null
 * element, and the threshold line exists from the start.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The match state that the widgets read every frame; the server connection merges its data in.
/// </summary>
public class DataManager
{
    #region Single Ton
    static DataManager instance = null;

    public static DataManager Instance
    {
        get
        {
            // The instance is made on first use, not when the class loads.
            if (instance == null)
            {
                instance = new DataManager();
            }
            return instance;
        }
    }
    #endregion

    /// <summary>
    /// Time span of the power plot in seconds, the length of the threshold line.
    /// </summary>
    const float POWER_PLOT_TIME_SPAN = 60f;

    /// <summary>
    /// All 200 slots are filled with empty RobotData in the constructor.
    /// </summary>
    public RobotData[] robots = new RobotData[200];
    public RuneStatus[] runeInfo = new RuneStatus[3];
    public SupplyStatus[] supplyStatus = new SupplyStatus[5];
    public GripperStatus gripper = new GripperStatus();
    public DeviceStatus[] flycat = new DeviceStatus[3];
    public DeviceStatus[] baseRobotDevStatus = new DeviceStatus[3];
    public OutpostStatus[] outpostDevStatus = new OutpostStatus[3];
    public DeviceStatus[] siloDevStatus = new DeviceStatus[3];
    public MotoDoorStatus[] motodoorDevStatus = new MotoDoorStatus[3];
    public FirePointStatus[] firePointStatus = new FirePointStatus[3];
    public TeamInfoData[] teamInfos = new TeamInfoData[3];
    public AirplaneStatus redAirplaneStatus = new AirplaneStatus();
    public AirplaneStatus blueAirplaneStatus = new AirplaneStatus();
    public ExchangeDataPro[] exchangeInfoPro = new ExchangeDataPro[3];

    public int progress;
    public int leftTime;
    public int passTime;
    public bool isPaused;
    public STATUS LoginStatus = STATUS.Disconnected;
    public GameMode GameMode;
    public bool env_exception;
    public bool hasRobotException;
    public bool[] hasSupplyException = new bool[3];
    public int redsappercard;
    public int bluesappercard;

    float m_powerThreashold;
    public List<Vector2> powerThreashlodSeries;

    public float powerThreashold
    {
        get { return m_powerThreashold; }
        // Setting the threshold rebuilds the series as two points: 80 gives (0, 80) and (60, 80),
        // a flat line across the 60-second plot.
        set
        {
            m_powerThreashold = value;
            powerThreashlodSeries = new List<Vector2> { new Vector2(0, value), new Vector2(POWER_PLOT_TIME_SPAN, value) };
        }
    }

    DataManager()
    {
        for (int i = 0; i < robots.Length; i++)
        {
            robots[i] = new RobotData();
        }
        // supplyStatus has five slots, so it gets its own loop.
        for (int i = 0; i < supplyStatus.Length; i++)
        {
            supplyStatus[i] = new SupplyStatus();
        }
        // The bound 3 is the length of each array filled here; exchangeInfoPro is not filled here
        // and keeps null slots.
        for (int i = 0; i < 3; i++)
        {
            runeInfo[i] = new RuneStatus();
            flycat[i] = new DeviceStatus();
            baseRobotDevStatus[i] = new DeviceStatus();
            outpostDevStatus[i] = new OutpostStatus();
            siloDevStatus[i] = new DeviceStatus();
            motodoorDevStatus[i] = new MotoDoorStatus();
            firePointStatus[i] = new FirePointStatus();
            teamInfos[i] = new TeamInfoData();
        }
        // Set through the property so that powerThreashlodSeries is not null from the start.
        powerThreashold = 80;
    }
}
