/*
 * Hooks the SpriteBtn on btn_NetInfo so that a click creates the "Prefabs/NetInfo/NetInfo" panel
 * through PannelManager.
 */
using UnityEngine;

public class NetInfo : MonoBehaviour
{
    public GameObject btn_NetInfo;
    
    void Start () {
        InitButtonCallback();
    }
	
	void Update () {
		
	}

    private void InitButtonCallback()
    {
        btn_NetInfo.GetComponent<SpriteBtn>().AddListener(OnOpenNetInfo);
    }

    private void OnOpenNetInfo()
    {
        PannelManager.CreatePannel("Prefabs/NetInfo/NetInfo", true);
    }

}
