using UnityEngine;

/// <summary>
/// The console's start: creates a robot row for red 1-11 and blue 101-111, connects to the
/// referee server at serverIP:serverPort, and dispatches the message loop every frame.
/// </summary>
public class MainUI : MonoBehaviour
{
    public static MainUI Instance;

    public string serverIP;
    public int serverPort;
    public GameObject prefRobotItem;
    public Transform robotGrid;
    public GameObject prefJudgeWidget;
    public ComplexBtn btn_judgeMsg;

    /// <summary>
    /// The open judge-message widget, or null; Robot_Item sends its text and destroys it.
    /// </summary>
    [HideInInspector]
    public JudgeMessageWidget m_judgeWidget;

    ServerConnection m_connection;

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        for (int i = 1; i <= 11; i++)
        {
            CreateRobotItem(i, 0);
            CreateRobotItem(i + 100, 8);
        }
        btn_judgeMsg.AddListener(OnOpenJudgeWidget);

        m_connection = new ServerConnection();
        m_connection.Connect(serverIP, serverPort);
    }

    void CreateRobotItem(int robotId, float x)
    {
        GameObject go = Instantiate(prefRobotItem, robotGrid, false);
        go.name = Utility.GetRobotNameByRobotId(robotId);
        go.transform.localPosition = new Vector3(x, -(robotId % 100) * 0.6f);
        Robot_Item item = go.GetComponent<Robot_Item>();
        item.SetRobotID(robotId);
        RobotManager.Instance.robot_Items[robotId] = item;
    }

    void Update()
    {
        ThreadPool.MainLoop.Update();
    }

    void OnOpenJudgeWidget()
    {
        if (m_judgeWidget == null)
        {
            m_judgeWidget = Instantiate(prefJudgeWidget).GetComponent<JudgeMessageWidget>();
        }
    }

    void OnDestroy()
    {
        m_connection.Close();
    }
}
