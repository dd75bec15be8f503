namespace Nortadex.Util
{
    /// <summary>
    /// Facing of a map sprite. Task data gives it as an int (faceTo, npcFaceTo): 1 up, 2 down,
    /// 3 left, 4 right; None (0) shows the standing frame.
    /// </summary>
    public enum RoleDir
    {
        None = 0,
        UP = 1,
        DOWN = 2,
        LEFT = 3,
        RIGHT = 4
    }
}
