namespace Nortadex.Www.System
{
    /// <summary>
    /// Base of every request body; sent as JSON in the str parameter.
    /// </summary>
    public class PostBaseData
    {
    }
}
