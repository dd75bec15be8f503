namespace Com.Belveza.Sgyy.Fight
{
    /// <summary>
    /// HeroData.heroType codes (the hero list filters 1 attackers, 2 defenders, 3 and 4 casters).
    /// The two physical types deal physical damage; the others magic.
    /// </summary>
    public class HeroType
    {
        public const int CAVALRY = 1;
        public const int INFANTRY = 2;
    }
}
