using System.Linq;
using UnityEngine;
using Xunit;

public class TerrainTests : Scene
{
    [Fact]
    public void PressOverTheGridDigsTheCellAndMergesItsNeighbours()
    {
        MeshCreater grid = Grid();
        Press(2.5f, 3.5f);
        Frames(1);
        Assert.Equal(0, Type(grid, 3, 2));
        Assert.Equal(new[] { 13, 12, 14, 9, 6, 11, 3, 7 },
            new[] { Type(grid, 2, 1), Type(grid, 2, 2), Type(grid, 2, 3), Type(grid, 3, 1), Type(grid, 3, 3), Type(grid, 4, 1), Type(grid, 4, 2), Type(grid, 4, 3) });
    }
}
