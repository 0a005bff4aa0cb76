/*
 * Lays out a robot's name text, level sprite and signal object in one row, placing each after the
 * previous item's width plus Space.
 */
using UnityEngine;
using TMPro;

public class TopbarWidget : MonoBehaviour
{

    public float Space;
    public TextMeshPro TMProRobotName;
    public SpriteRenderer RenderLevel;
    public GameObject Signal;
    

    //更新场上机器人top信息
    public void UpdateTopbarPosition()
    {
        float played_w = TMProRobotName.preferredWidth;
        float sprite_w = RenderLevel.bounds.extents.x;

        // extents is half the sprite's width, so e.g. name width 2, Space 0.1 and half-width 0.25
        // put the level at 2.35 and the signal at 2.7.
        RenderLevel.transform.localPosition = new Vector3(played_w + Space + sprite_w, 0, 0);
        Signal.transform.localPosition = new Vector3(played_w + Space + sprite_w * 2 + Space, 0, 0);
   }

    //更新弹出子面板机器人top信息
    public void UpdateSubpanelTobarPosition()
    {
        float played_w = TMProRobotName.preferredWidth;
        float played_h = TMProRobotName.preferredHeight;
        float sprite_h = RenderLevel.bounds.extents.y;

        float sprite_w = RenderLevel.bounds.extents.x;


        // Same x layout, with y set to the half-height extent minus half the name's height; height
        // 1 and extent 0.2 give -0.3.
        RenderLevel.transform.localPosition = new Vector3(played_w + Space + sprite_w, -played_h / 2 + sprite_h, 0);
        Signal.transform.localPosition = new Vector3(played_w + Space + sprite_w * 2 + Space, -played_h / 2 + sprite_h, 0);
    }
}
