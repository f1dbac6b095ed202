namespace ExcelParser
{
    /// <summary>
    /// Base of the table managers: one shared instance of each.
    /// </summary>
    public class DataMgrBase<T> where T : new()
    {
        public static T instance = new T();
    }
}
