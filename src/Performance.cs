/*
 * Stores performance notifications per robot and shows three decoded 性能类型 strings side by side for
 * robots 1, 3, 4, 5, 101, 103, 104 and 105. The handler registered with ThreadPool.MainLoop writes
 * each S2C_性能体系_Notify_数据 onto the robot named by its clientid. Update reads those back every
 * frame into the matching labels.
 */
using UnityEngine;
using TMPro;

public class Performance : MonoBehaviour
{
    /// <summary>
    /// There is no label for ids 2 or 102, so those robots are never shown here.
    /// </summary>
    public TextMeshPro r1;
    public TextMeshPro r3;
    public TextMeshPro r4;
    public TextMeshPro r5;

    public TextMeshPro b1;
    public TextMeshPro b3;
    public TextMeshPro b4;
    public TextMeshPro b5;

    private DataManager m_data;

    void Start ()
    {
        m_data = DataManager.Instance;
        // Registered in Start and removed in OnDestroy with the same id and delegate. The two
        // calls must change together so that no handler outlives the component. Messages that
        // arrive before Start are not stored by this component.
        ThreadPool.MainLoop.RegisterMessage(ProtoDef.S2C_性能体系_Notify_数据, OnPerformanceSync);
    }

    void OnDestroy()
    {
        ThreadPool.MainLoop.RemoveMessage(ProtoDef.S2C_性能体系_Notify_数据, OnPerformanceSync);
    }

    private void OnPerformanceSync(RecvProtoEvent ev)
    {
        // clientid 0 is dropped. Any other id indexes robots directly, so that robot's entry must
        // already exist.
        S2C_性能体系_Notify_数据 data = (S2C_性能体系_Notify_数据)ev.proto;
        if (data.clientid != 0)
            m_data.robots[data.clientid].performance = data;
    }
	
	void Update ()
    {
        // A robot with no data or no performance data is skipped; three entries are assumed.
        if (m_data.robots[1] != null && m_data.robots[1].performance.data != null)
        {
            // Each of the three entries goes through UserIDConvertor.GetGB2312FromBase64, and the
            // results are joined with two spaces. A skipped robot keeps whatever text its label
            // last had.
            r1.text = UserIDConvertor.GetGB2312FromBase64(m_data.robots[1].performance.data[0].性能类型) + "  " + UserIDConvertor.GetGB2312FromBase64(m_data.robots[1].performance.data[1].性能类型) + "  "
                + UserIDConvertor.GetGB2312FromBase64(m_data.robots[1].performance.data[2].性能类型);
        }

        if (m_data.robots[3] != null && m_data.robots[3].performance.data != null)
        {
            r3.text = UserIDConvertor.GetGB2312FromBase64(m_data.robots[3].performance.data[0].性能类型) + "  " + UserIDConvertor.GetGB2312FromBase64(m_data.robots[3].performance.data[1].性能类型) + "  "
                + UserIDConvertor.GetGB2312FromBase64(m_data.robots[3].performance.data[2].性能类型);
        }

        if (m_data.robots[4] != null && m_data.robots[4].performance.data != null)
        {
            r4.text = UserIDConvertor.GetGB2312FromBase64(m_data.robots[4].performance.data[0].性能类型) + "  " + UserIDConvertor.GetGB2312FromBase64(m_data.robots[4].performance.data[1].性能类型) + "  "
                + UserIDConvertor.GetGB2312FromBase64(m_data.robots[4].performance.data[2].性能类型);
        }

        if (m_data.robots[5] != null && m_data.robots[5].performance.data != null)
        {
            r5.text = UserIDConvertor.GetGB2312FromBase64(m_data.robots[5].performance.data[0].性能类型 )+ "  " + UserIDConvertor.GetGB2312FromBase64(m_data.robots[5].performance.data[1].性能类型) + "  "
                + UserIDConvertor.GetGB2312FromBase64(m_data.robots[5].performance.data[2].性能类型);
        }

        // Blue labels b1, b3, b4 and b5 read ids 101, 103, 104 and 105.
        if (m_data.robots[101] != null && m_data.robots[101].performance.data != null)
        {
            b1.text = UserIDConvertor.GetGB2312FromBase64(m_data.robots[101].performance.data[0].性能类型) + "  " + UserIDConvertor.GetGB2312FromBase64(m_data.robots[101].performance.data[1].性能类型) + "  "
                + UserIDConvertor.GetGB2312FromBase64(m_data.robots[101].performance.data[2].性能类型);
        }

        if (m_data.robots[103] != null && m_data.robots[103].performance.data != null)
        {
            b3.text = UserIDConvertor.GetGB2312FromBase64(m_data.robots[103].performance.data[0].性能类型) + "  " + UserIDConvertor.GetGB2312FromBase64(m_data.robots[103].performance.data[1].性能类型) + "  "
                + UserIDConvertor.GetGB2312FromBase64(m_data.robots[103].performance.data[2].性能类型);
        }

        if (m_data.robots[104] != null && m_data.robots[104].performance.data != null)
        {
            b4.text = UserIDConvertor.GetGB2312FromBase64(m_data.robots[104].performance.data[0].性能类型) + "  " + UserIDConvertor.GetGB2312FromBase64(m_data.robots[104].performance.data[1].性能类型) + "  "
                + UserIDConvertor.GetGB2312FromBase64(m_data.robots[104].performance.data[2].性能类型);
        }

        if (m_data.robots[105] != null && m_data.robots[105].performance.data != null)
        {
            b5.text = UserIDConvertor.GetGB2312FromBase64(m_data.robots[105].performance.data[0].性能类型) + "  " + UserIDConvertor.GetGB2312FromBase64(m_data.robots[105].performance.data[1].性能类型) + "  "
                + UserIDConvertor.GetGB2312FromBase64(m_data.robots[105].performance.data[2].性能类型);
        }

	}
}
