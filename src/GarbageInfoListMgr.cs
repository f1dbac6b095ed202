/*
 * LoadJson rebuilds idDataDic from a JSON array of items, and GetDataById then looks up one item
 * by its GarbageID.
 */
using System.Collections.Generic;
using ExcelParser;
using LitJson;

/// <summary>
/// The items, keyed by GarbageID in the table's order.
/// </summary>
public class GarbageInfoListMgr : DataMgrBase<GarbageInfoListMgr>
{
    public Dictionary<string, GarbageInfoListBean> idDataDic = new Dictionary<string, GarbageInfoListBean>();

    public GarbageInfoListBean GetDataById(string id)
    {
        return idDataDic[id];
    }

    public void LoadJson(string json)
    {
        idDataDic.Clear();
        foreach (GarbageInfoListBean bean in JsonMapper.ToObject<GarbageInfoListBean[]>(json))
        {
            // Dictionary.Add throws ArgumentException on a repeated GarbageID, which leaves only
            // the items before it loaded.
            idDataDic.Add(bean.GarbageID, bean);
        }
    }
}
