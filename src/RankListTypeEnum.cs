/// <summary>
/// Board types as the ranking replies give them (RankList side bar tab = type - 1).
/// </summary>
public enum RankListTypeEnum
{
    Pvp = 1,
    Chap = 2,
    Task = 3,
    Hero = 4,
    Mine = 5,
    Guild = 6,
    Tower = 7
}
