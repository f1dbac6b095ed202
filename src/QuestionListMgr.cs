/*
 * LoadJson clears idDataDic and refills it from a JSON array, and GetDataById's indexer throws
 * KeyNotFoundException for an id that was not loaded.
 */
using System.Collections.Generic;
using ExcelParser;
using LitJson;

/// <summary>
/// The questions, keyed by id.
/// </summary>
public class QuestionListMgr : DataMgrBase<QuestionListMgr>
{
    public Dictionary<int, QuestionListBean> idDataDic = new Dictionary<int, QuestionListBean>();

    public QuestionListBean GetDataById(int id)
    {
        return idDataDic[id];
    }

    public void LoadJson(string json)
    {
        idDataDic.Clear();
        foreach (QuestionListBean bean in JsonMapper.ToObject<QuestionListBean[]>(json))
        {
            // A repeated id makes Add throw ArgumentException.
            idDataDic.Add(bean.id, bean);
        }
    }
}
