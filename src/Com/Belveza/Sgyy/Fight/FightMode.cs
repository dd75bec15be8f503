namespace Com.Belveza.Sgyy.Fight
{
    /// <summary>
    /// How a fight is driven: computed here (Control, PVE, Instance_FightModel) or replayed from a
    /// record (Record, Watch).
    /// </summary>
    public enum FightMode
    {
        Control,
        PVE,
        Instance_FightModel,
        Record,
        Watch
    }
}
