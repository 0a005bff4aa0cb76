using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Opens panels from their prefabs, each on top of the last; DestroyPannel closes the top one.
/// A panel opened with mask lies on a mask, and a click on the mask closes that panel.
/// </summary>
public class PannelManager
{
    static Stack<GameObject> m_pannels = new Stack<GameObject>();

    public static GameObject CreatePannel(string path, bool mask)
    {
        GameObject pannel = (GameObject)Object.Instantiate(Resources.Load(path));
        m_pannels.Push(pannel);
        if (mask)
        {
            GameObject maskObject = new GameObject("mask");
            maskObject.transform.SetParent(pannel.transform);
            maskObject.AddComponent<ComplexBtn>().AddListener(() => Object.Destroy(pannel));
        }
        return pannel;
    }

    public static void DestroyPannel()
    {
        // Panels already destroyed elsewhere, such as the judge widget, are passed over.
        while (m_pannels.Count > 0 && m_pannels.Peek() == null)
        {
            m_pannels.Pop();
        }
        if (m_pannels.Count > 0)
        {
            Object.Destroy(m_pannels.Pop());
        }
    }
}
