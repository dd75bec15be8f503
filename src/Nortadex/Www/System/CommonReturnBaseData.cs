namespace Nortadex.Www.System
{
    /// <summary>
    /// Reply whose data is a plain player update.
    /// </summary>
    public class CommonReturnBaseData : ReturnBaseData
    {
        public Com.Belveza.Sgyy.JsonEntity.BaseData data;
    }
}
