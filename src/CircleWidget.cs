/*
 * Shows a value as a circular fill bar with a one-decimal label, skinned by robot ID. Setting
 * RobotID picks the background and "full" foreground sprites and keeps that foreground in
 * m_initialCircForeSprite, so SetValue can restore it on status 0 after status 1 swaps in the
 * yellow one. SetValueDynamic calls SetValue and then arms Update to drain the bar from the
 * current ratio to zero over one second.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class CircleWidget : MonoBehaviour {
	int m_robotId;
	byte m_CurStatus;
	public Image ImgCircBkgrond;
	public Image ImgCircFore;
	public TextMeshPro TMProVal;

    Sprite m_initialCircForeSprite;

    public int RobotID {
	//分布式设置ID时，更新贴图
		get { return m_robotId; }
		set {
			m_robotId = value;
			UpdateRobotId ();
		}
	}

    SpritesManager m_spriteMgr = SpritesManager.Instance;
	void UpdateRobotId ()
	{
		// IDs 1–10 use the red sprites and IDs 101–110 the cyan ones; any other ID leaves both
		// images as they were.
		if (m_robotId >= 1 && m_robotId <= 10) {
            ImgCircBkgrond.sprite = m_spriteMgr.GetSprite("robot_energybar_red_none");

            m_initialCircForeSprite = m_spriteMgr.GetSprite("robot_energybar_red_full");
            ImgCircFore.sprite = m_initialCircForeSprite;
        }else if(m_robotId >= 101 && m_robotId <= 110){
            ImgCircBkgrond.sprite = m_spriteMgr.GetSprite("robot_energybar_cyan_none");

            m_initialCircForeSprite = m_spriteMgr.GetSprite("robot_energybar_cyan_full");
            ImgCircFore.sprite = m_initialCircForeSprite;
        }
        
    }
    
    //设置状态及显示值
	public void SetValue (float curval, float maxval, byte status)
	{
        // The sprite is swapped only on a status change; m_CurStatus starts at 0, and statuses
        // other than 0 and 1 are recorded but keep the current sprite.
        if (m_CurStatus != status)
        {
            m_CurStatus = status;
            if (status == 0)
                ImgCircFore.sprite = m_initialCircForeSprite;
            else if (status == 1)
                ImgCircFore.sprite = m_spriteMgr.GetSprite("robot_energybar_yellow_full");
        }
        TMProVal.text = string.Format("{0:N1}", curval);
		// E.g. curval 45 and maxval 100 give label "45.0" and fill 0.45; a maxval of 0 leaves the
		// fill at 0.
		float rate = 0;
		if (maxval != 0) {
			rate = curval / maxval;
		}

        ImgCircFore.fillAmount = rate;
	}

	public void SetValueDynamic (float curval, float maxval, byte status)
	{
		SetValue (curval, maxval, status);
		ResetDynamic (curval, maxval);
	}



	//动态改值

	bool bDynamicCtl;
	float time = 0;
	float m_CurValue;
	float m_MaxValue;
	float m_rateValue;

	void ResetDynamic (float _curVal, float _maxVal)
	{
		bDynamicCtl = true;
		m_CurValue = _curVal;
		m_MaxValue = _maxVal;
		if (_maxVal == 0) {
			m_rateValue = 0;
		} else {
			m_rateValue = _curVal / _maxVal;
		}
	}

	void UpdateDynamic ()
	{
		time += Time.deltaTime;
        // Lerp clamps time to 1, so with ratio 0.8 and max 200 the bar reads 0.4 and "80.0" at 0.5
        // s, and reaches 0 on the frame that ends the drain.
        float rate = Mathf.Lerp(m_rateValue, 0, time);
        ImgCircFore.fillAmount = rate;
        TMProVal.text = string.Format("{0:N1}", rate * m_MaxValue);
		if ( time >= 1) {
			time = 0;
			bDynamicCtl = false;
		}
	}


	void Update ()
	{
		if (bDynamicCtl == false) {
			return;
		}
		UpdateDynamic ();
	}

}
