namespace Com.Belveza.Sgyy.Tools
{
    /// <summary>
    /// Fight results as ManagerFight.victoryCheck gives them: 0 while fighting, 1 when the left
    /// side wins (-1 when it loses).
    /// </summary>
    public class Constant
    {
        public const int FIGHT_RESULT_ON_FIGHT = 0;
        public const int FIGHT_RESULT_WIN = 1;
    }
}
