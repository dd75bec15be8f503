namespace Nortadex.Util
{
    /// <summary>
    /// What WalkTargetPlace.check says about the marked auto-walk target from where the hero is.
    /// </summary>
    public enum WalkTargetResult
    {
        NO_TARGET,
        REACHED,
        TO_THIS_POS,
        TO_CITY_POS,
        TO_AREA_POS,
        TO_EXIT
    }
}
