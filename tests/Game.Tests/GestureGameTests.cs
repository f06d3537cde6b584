using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class GestureGameTests : GameTest
{
    [Fact]
    public void OpenLineRunsEndToEndInPiecesARadiusApartAroundARoundedCorner()
    {
        var generator = new GameObject("Generator").AddComponent<GestureGamePatternGenerator>();
        var corner = new Vector3(100, 0, 5);
        var line = generator.GenerateCurvedLine(new List<Vector3> { new Vector3(0, 0, 5), corner, new Vector3(100, 100, 5) }, 10f, false);

        List<GestureGamePatternGenerator.PatternPiece> pieces = line.PatternPieces;
        Assert.False(line.IsLooping);
        Assert.Equal(new Vector3(0, 0, 5), pieces[0].Position);
        Assert.Equal(new Vector3(100, 100, 5), pieces[pieces.Count - 1].Position);
        Assert.Equal(0f, pieces[0].RelativeDistanceAlongLine);
        Assert.Equal(1f, pieces[pieces.Count - 1].RelativeDistanceAlongLine, 4);
        for (int i = 1; i < pieces.Count; i++)
        {
            Assert.True(pieces[i].RelativeDistanceAlongLine > pieces[i - 1].RelativeDistanceAlongLine);
            Assert.InRange(Vector3.Distance(pieces[i].Position, pieces[i - 1].Position), 8f, 10.5f);
        }
        // The line cuts the corner instead of passing through it.
        Assert.All(pieces, p => Assert.True(Vector3.Distance(p.Position, corner) > 3f));
    }

    [Fact]
    public void LoopingLineRoundsItsStartAndStopsAStepShortOfIt()
    {
        var generator = new GameObject("Generator").AddComponent<GestureGamePatternGenerator>();
        var square = new List<Vector3> { new Vector3(0, 0, 0), new Vector3(100, 0, 0), new Vector3(100, 100, 0), new Vector3(0, 100, 0) };
        var line = generator.GenerateCurvedLine(square, 10f, true);

        List<GestureGamePatternGenerator.PatternPiece> pieces = line.PatternPieces;
        Assert.True(line.IsLooping);
        Assert.True(Vector3.Distance(pieces[0].Position, Vector3.zero) > 3f);
        Assert.InRange(Vector3.Distance(pieces[pieces.Count - 1].Position, pieces[0].Position), 8f, 10.5f);
        Assert.True(pieces[pieces.Count - 1].RelativeDistanceAlongLine < 1f);
    }

    [Fact]
    public void APieceIsHitWithinItsRadiusOnTheLinePlaneAtAnyDepth()
    {
        var piece = new GestureGamePatternGenerator.PatternPiece { Position = new Vector3(50, 50, 10), Radius = 20f };

        Assert.True(piece.IsWithinRadius(new Vector3(62, 66, -300)));
        Assert.False(piece.IsWithinRadius(new Vector3(63, 67, 10)));
    }
}
