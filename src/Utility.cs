/*
 * Regex helpers in which CheckIsFormat returns false for null or whitespace-only input before
 * matching, and CheckIsUrlFormat applies it with a host-and-path pattern.
 */
using System;

public class Utility
{
    #region 正则验证

    public static bool CheckIsUrlFormat(string strValue)
    {
        return CheckIsFormat(@"^(http://)?([\w-]+\.)+[\w-]+(/[\w- ./?%&=]*)?$", strValue);
    }

    public static bool CheckIsFormat(string strRegex, string strValue)
    {
        if (strValue == null)
            return false;

        if (strValue.Trim() == string.Empty )
            return false;

        System.Text.RegularExpressions.Regex re = new System.Text.RegularExpressions.Regex(strRegex);
        return re.IsMatch(strValue);
    }

    #endregion
}
