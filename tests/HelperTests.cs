// J147: the public helpers, called directly.
using Nortadex.Util;
using Xunit;

/// <summary>
/// Calls PathFinder directly on a 3×4 grid where 1 marks a wall, checks the path's length and cells
/// around the wall's gap, then closes the gap and expects null.
/// </summary>
public class HelperTests
{
    [Fact]
    public void PathFinderGoesAroundAWallAndGivesNullWhenWalledIn()
    {
        int[,] map =
        {
            { 0, 0, 0, 0 },
            { 1, 1, 1, 0 },
            { 0, 0, 0, 0 },
        };
        Path path = new PathFinder(map, new Pos(0, 0), new Pos(2, 0)).getPathRangeFirst();
        Assert.Equal(9, path.length());
        Assert.NotNull(path.find(1, 3));
        Assert.Equal(1, path.length(0, 0));
        Assert.Equal(9, path.length(2, 0));

        map[1, 3] = 1;
        Assert.Null(new PathFinder(map, new Pos(0, 0), new Pos(2, 0)).getPathRangeFirst());
    }
}
