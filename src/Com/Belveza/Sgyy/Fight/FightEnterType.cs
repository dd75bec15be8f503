namespace Com.Belveza.Sgyy.Fight
{
    /// <summary>
    /// Where a fight was started from.
    /// </summary>
    public enum FightEnterType
    {
        Task,
        Pass,
        PVP,
        Mine,
        Mineral,
        Instance,
        GuildInstance,
        Tower,
        PointRace,
        FightBoss,
        WatchRecord,
        Test
    }
}
