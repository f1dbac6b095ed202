/// <summary>
/// One wish of WishWellList.json. WishType "1" is a child's wish, "2" a parent's.
/// </summary>
public class WishWellListBean
{
    public string WishWell;
    public string WishType;
}
