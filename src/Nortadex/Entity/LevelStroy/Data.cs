/*
 * String-only record of one level story entry, filled by LitJson in loadLevelStory.
 */
namespace Nortadex.Entity.LevelStroy
{
    /// <summary>
    /// 关卡剧情数据
    /// </summary>
    public class Data
    {
        public string mapTag { get; set; }
        public string birthPosition { get; set; }
        public string order { get; set; }
        public string title { get; set; }
        public string content { get; set; }
    }
}
