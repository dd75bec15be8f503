/// <summary>
/// Board type passed to UIController.showRankForThird.
/// </summary>
public enum RankType
{
    pvp = 1
}
