namespace Nortadex.Map
{
    /// <summary>
    /// Background music of a map, read as the int MapData.mapMusicType; values without a name
    /// play "music" + the number.
    /// </summary>
    public enum MapMusicType
    {
        VILLAGE = 1,
        CAVE = 2,
        MOUNTAIN = 3,
        FIELD = 4,
        HOUSE = 5,
        PALACE = 6,
        BIG_CITY = 7,
        SMALL_CITY = 8
    }
}
