/*
 * Plain data records for buff configuration entries, each with key, id, type, text, image path,
 * display flag, color and three float parameters; the color is a Vector4_Color with integer
 * channels and a float alpha.
 */
using UnityEngine;

/// <summary>
/// buff条目
/// </summary>
public class BuffConfigItem
{
    public string buffKey;//buff名字key
    public int buffId;//编号
    public string buffType;
    public string description;//desc
    public string imgSource;//图片路径
    public bool bShow;
    public Vector4_Color color;
    public int commonExist; //常驻 
    public int remainTime;
    public float param1;
    public float param2;
    public float param3;
}

/// <summary>
/// 这玩意直接用类名来Json构造
/// </summary>
public class Vector4_Color
{
    public int r;
    public int g;
    public int b;
    public float a;

    /// <summary>
    /// Leaves every channel and the alpha at zero.
    /// </summary>
    public Vector4_Color()
    {
        r = 0;
        g = 0;
        b = 0;
        a = 0;
    }

    public Vector4_Color(int _r, int _g, int _b, float _a)
    {
        r = _r;
        g = _g;
        b = _b;
        a = _a;
    }
}
