using System;
using System.Text;

/// <summary>
/// Protocol text arrives as Base64 of GB2312 bytes.
/// </summary>
public static class UserIDConvertor
{
    static readonly Encoding m_gb2312;

    static UserIDConvertor()
    {
        Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
        m_gb2312 = Encoding.GetEncoding("GB2312");
    }

    public static string GetGB2312FromBase64(string base64)
    {
        return m_gb2312.GetString(Convert.FromBase64String(base64));
    }
}
