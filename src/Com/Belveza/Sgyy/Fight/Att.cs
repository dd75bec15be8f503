namespace Com.Belveza.Sgyy.Fight
{
    /// <summary>
    /// Which bar an AttData changes.
    /// </summary>
    public enum Att
    {
        None,
        Hp,
        Mp
    }
}
