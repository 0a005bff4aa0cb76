using UnityEngine;

/// <summary>
/// Lays the items added to it out in a row, cellWidth apart.
/// </summary>
public class SpriteGrid : MonoBehaviour
{
    public float cellWidth = 0.5f;
    int m_count;

    public void AddItem(GameObject item)
    {
        item.transform.localPosition = new Vector3(m_count * cellWidth, 0);
        m_count++;
    }
}
