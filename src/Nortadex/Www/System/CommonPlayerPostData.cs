namespace Nortadex.Www.System
{
    /// <summary>
    /// Request body that carries only the player id.
    /// </summary>
    public class CommonPlayerPostData : PostBaseData
    {
        public string playerId;
    }
}
