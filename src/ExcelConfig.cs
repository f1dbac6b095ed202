using UnityEngine;

/// <summary>
/// Where the tables exported from the Excel sheets are read from.
/// </summary>
public class ExcelConfig
{
    public static readonly string configDataOutPutPath = Application.streamingAssetsPath + "/Config/";
}
