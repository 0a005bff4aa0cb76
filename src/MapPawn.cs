/*
 * Draws one robot as a pawn on the minimap, using its position, heading and survival state from
 * DataManager. After InitMapRobot accepts an id, each frame UpdatePositionAndAngle scales the
 * field coordinates onto the court sprite and turns the pawn sprite to the compass value. Each
 * value is reapplied only when it differs from its cached copy.
 */
using UnityEngine;
using TMPro;

public class MapPawn : MonoBehaviour
{
    /// <summary>
    /// Field size in the same units as the robot x and y. A coordinate is divided by these to get
    /// its 0..1 share of the court sprite.
    /// </summary>
    private const float REAL_MAP_WIDTH  = 28.0f;
    private const float REAL_MAP_HEIGHT = 15.0f;

    [SerializeField]public SpriteRenderer map_court;
    [SerializeField]public TextMeshPro    text_name;

    [SerializeField]public SpriteRenderer pawn_sprite;

    private bool bInit = false;

    private SpritesManager m_spMgr;
    private DataManager    m_data;

    [SerializeField]public Sprite sp_pawn_red;
    [SerializeField]public Sprite sp_pawn_blue;
    [SerializeField]public Sprite sp_pawn_black;

    /// <summary>
    /// Local offset that ratio (0,0) maps to, so the scaled position is measured from this corner.
    /// </summary>
    private Vector3 map_sprite_origin = new Vector3(-3.201f,-2.0f,0.0f);
    public  Vector2 map_size = new Vector2(6.402f,3.480f);
    private Vector2 m_posRatio = new Vector2();

    private Vector2 m_position;
    private float   m_curYawAngle;
    private int     m_robotId;
    /// <summary>
    /// Starts false, so the first frame that sees a living robot takes the changed-state branch and
    /// applies the team look again.
    /// </summary>
    private bool    m_surviveStatus;


	void Start()
    {
        m_spMgr = SpritesManager.Instance;
        m_data  = DataManager.Instance;

        // The manager calls InitMapRobot right after Instantiate, before this Start runs, so that
        // first call uses the serialized sprites. The later InitMapRobot call from
        // UpdatePositionAndAngle applies the sprites loaded here.
        sp_pawn_red = m_spMgr.GetSprite("map_pawn_red");
        sp_pawn_blue = m_spMgr.GetSprite("map_pawn_blue");
        sp_pawn_black = m_spMgr.GetSprite("map_pawn_gray");


        // Takes map_size from the court sprite's rendered bounds, so the default in the field is
        // replaced.
        map_size.x = map_court.bounds.size.x;
        map_size.y = map_court.bounds.size.y;

	}
	
	// Update is called once per frame
	void Update ()
    {
		if(!bInit)
        {
            return;
        }

        UpdatePositionAndAngle();
	}


    /// <summary>
    /// Only 1..9 become red "R&lt;id&gt;" and 101..109 blue "B&lt;id-100&gt;"; any other id leaves the
    /// pawn uninitialised with robot id 0.
    /// </summary>
    public void InitMapRobot(int id)
    {
        m_robotId = 0;

        if (id >= 1 && id < 10)
        {
            pawn_sprite.sprite = sp_pawn_red;
            text_name.color = ColorDef.Red;
            text_name.text = "R" + id;
            m_robotId = id;
            bInit = true;
        }
        else if(id >= 101 && id < 110)
        {
            pawn_sprite.sprite = sp_pawn_blue;
            text_name.color = ColorDef.Blue;
            text_name.text = "B" + (id - 100);
            m_robotId = id;
            bInit = true;
        }
    }

    public void UpdatePositionAndAngle()
    {
        if(m_data.robots[m_robotId] == null)
        {
            return;
        }


        if (this.m_surviveStatus != m_data.robots[m_robotId].robotStatus.survivalState)
        {
            this.m_surviveStatus = m_data.robots[m_robotId].robotStatus.survivalState;
            if (m_surviveStatus)
            {
                // Revival runs InitMapRobot again with the same id, which puts back the red or
                // blue sprite in place of the black one.
                InitMapRobot(m_robotId);
            }
            else
            {
                pawn_sprite.sprite = sp_pawn_black;
            }
        }

        if (this.m_position.x != m_data.robots[m_robotId].x || this.m_position.y != m_data.robots[m_robotId].y)
        {
            this.m_position.x = m_data.robots[m_robotId].x;
            this.m_position.y = m_data.robots[m_robotId].y;
            // Ratios are clamped to 0..1, so an off-field reading pins the pawn to the court edge.
            // Example with map_size 6.402 by 3.480: x 14 and y 7.5 give ratios 0.5 and 0.5, so
            // (3.201, 1.74) plus the origin is (0, -0.26).
            m_posRatio.x = m_position.x / REAL_MAP_WIDTH;
            m_posRatio.y = m_position.y / REAL_MAP_HEIGHT;

            if (m_posRatio.x > 1.0f)
            {
                m_posRatio.x = 1;
            }

            if (m_posRatio.x < 0.0f)
            {
                m_posRatio.x = 0;
            }

            if (m_posRatio.y > 1.0f)
            {
                m_posRatio.y = 1;
            }

            if (m_posRatio.y < 0.0f)
            {
                m_posRatio.y = 0;
            }


            this.transform.localPosition = new Vector3(m_posRatio.x * map_size.x, m_posRatio.y * map_size.y) + map_sprite_origin;
        }
        
        if(m_curYawAngle != m_data.robots[m_robotId].compass)
        {
            this.m_curYawAngle = m_data.robots[m_robotId].compass;
            // Degrees about z, set on the pawn sprite's own transform, so this object's transform
            // holds only the position.
            pawn_sprite.transform.localEulerAngles = new Vector3(0, 0, m_curYawAngle);
        }

    }

}
