/*
 * Keeps one MapPawn per robot id in step with DataManager. Each frame it creates a pawn from
 * prefabPawn for each joined robot in ids 1..109. It destroys a pawn once that robot's data is
 * missing or no longer joined. The array slot also serves as the "already created" flag.
 */
using UnityEngine;

public class MapPawnManager : MonoBehaviour
{
    public GameObject prefabPawn;

    private SpritesManager m_spMgr;
    private DataManager m_data;

    private static MapPawnManager m_instance;
    public static MapPawnManager Instance
    {
        get
        {
            return m_instance;
        }
    }
    /// <summary>
    /// Indexed directly by robot id, so ids must stay below 110.
    /// </summary>
    public MapPawn[] m_robotPawns = new MapPawn[110];
   

    private MapPawnManager()
    {
        // The singleton is published from the constructor, so Instance is set as soon as Unity
        // creates the component.
        m_instance = this;
    }

	void Start ()
    {
        m_data = DataManager.Instance;
        m_spMgr = SpritesManager.Instance;
	}
	
	void Update ()
    {
		for(int i = 1; i < 110; i ++)
        {
            //初始化
            if (m_data.robots[i] == null)
            {
                ClearPawn(i);
            }
            else
            {
                if (!m_data.robots[i].robotStatus.joinState)
                {
                    ClearPawn(i);
                    continue;
                }

                if (m_robotPawns[i] == null)
                {
                    // Ids 10..100 also get a pawn here, but InitMapRobot rejects them, so those
                    // pawns stay idle and keep their clone name.
                    CreatePawn(i); 
                }
            }
        }
	}

    private void ClearPawn(int id)
    {
        if(m_robotPawns[id] != null)
        {
            Object.DestroyObject(m_robotPawns[id].gameObject);
            // Nulling the slot lets the next frame's CreatePawn build a new pawn when the robot
            // joins again.
            m_robotPawns[id] = null;
        }
    }

    private void CreatePawn(int id)
    {
        m_robotPawns[id] = Object.Instantiate(prefabPawn,this.transform).GetComponent<MapPawn>();

        m_robotPawns[id].InitMapRobot(id);

        //名称
        if(id >= 1 && id < 10)
        {
            m_robotPawns[id].gameObject.name = "R" + id;
        }
        else if(id >= 101 && id < 110)
        {
            m_robotPawns[id].gameObject.name = "B" + (id - 100);
        }
    }
}
