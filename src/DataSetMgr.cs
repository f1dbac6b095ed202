using System;
using System.IO;

/// <summary>
/// Loads every table from prePath into its manager. Loading again replaces the rows.
/// </summary>
public class DataSetMgr
{
    public static string prePath;

    public static void InitDataTab(Action callBack)
    {
        GarbageInfoListMgr.instance.LoadJson(File.ReadAllText(prePath + "GarbageInfoList.json"));
        QuestionListMgr.instance.LoadJson(File.ReadAllText(prePath + "QuestionList.json"));
        WishWellListMgr.instance.LoadJson(File.ReadAllText(prePath + "WishWellList.json"));
        if (callBack != null)
        {
            callBack();
        }
    }
}
