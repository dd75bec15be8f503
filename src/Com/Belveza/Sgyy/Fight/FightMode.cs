namespace Com.Belveza.Sgyy.Fight
{
    /// <summary>
    /// How a fight is driven: computed here (Control, PVE, Instance_FightModel) or replayed from a
    /// record (Record; SkillWidget names it Watch, reading the gauge from the view as a replay has no
    /// fight data).
    /// </summary>
    public enum FightMode
    {
        Control,
        PVE,
        Instance_FightModel,
        Record,
        Watch = Record
    }
}
