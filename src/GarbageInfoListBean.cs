/// <summary>
/// One item of GarbageInfoList.json. GarbageID is also the name of the item's AR card.
/// </summary>
public class GarbageInfoListBean
{
    public string GarbageID;
    public string NameCH;
    public string NameEN;
    public string DescCH;
    public string GarbageType;
    public string GarbageVoiceCH;
}
