using System.Collections.Generic;
using ExcelParser;
using LitJson;

/// <summary>
/// The wishes, keyed by their row in the table.
/// </summary>
public class WishWellListMgr : DataMgrBase<WishWellListMgr>
{
    public Dictionary<int, WishWellListBean> idDataDic = new Dictionary<int, WishWellListBean>();

    public void LoadJson(string json)
    {
        idDataDic.Clear();
        foreach (WishWellListBean bean in JsonMapper.ToObject<WishWellListBean[]>(json))
        {
            idDataDic.Add(idDataDic.Count, bean);
        }
    }
}
