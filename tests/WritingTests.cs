/*
 * Traces strokes on the writing scene with press, move and release commands, then checks the event
 * lines and sounds that appear in the printed log. Part1 traces the loaded symbol's first part.
 * The tests cover how parts start, succeed or go wrong, how bonus points count, what the drawn
 * line and dots look like, and the error raised without a symbol.
 */
using System;
using Assets.Scripts.Minigames.Writing;
using UnityEngine;
using Xunit;

public class WritingTests : SceneTest
{
    /// <summary>
    /// Presses at (0, 4), moves down to (0, 0), then right to (1, 0), and never releases.
    /// </summary>
    private static readonly string[] Part1 = { "wait 0.1", "down 0 4", "move 0 3", "move 0 2", "move 0 1", "move 0 0", "move 1 0" };

    [Fact]
    public void TracingTheWholeSymbolFinishesEachPartThenTheSymbol()
    {
        var printed = Run(Part1);
        Assert.Equal(1, Count(printed, "part started"));
        Assert.Equal(1, Count(printed, "part succeeded"));
        // White noise plays on the sound bus while the stroke is drawn.
        Assert.Contains("MasterAudio: play white_noise on bus sound", printed);

        // The same stroke continues along y = 0 to x = 4 and lifts, which completes one more part.
        printed = Run("move 2 0", "move 3 0", "move 4 0", "up");
        Assert.Equal(1, Count(printed, "part succeeded"));

        // The dot is a single-touch part: the press alone finishes it.
        printed = Run("down 4 4");
        Assert.Equal(new[] { "part started", "part succeeded", "symbol done" }, Events(printed));

        // Writing has stopped.
        Assert.DoesNotContain("part started", Run("up", "down 0 4"));
    }

    [Fact]
    public void APartStartsOnlyOnItsFirstPoint()
    {
        // A press at (0, 2), partway along the part, starts nothing.
        Assert.DoesNotContain("part started", Run("wait 0.1", "down 0 2", "move 0 1", "move 0 0", "up"));
    }

    [Fact]
    public void LeavingTheSymbolCancelsThePartWhichCanBeTracedAgain()
    {
        // Moving to x = -3 leaves the symbol, which logs one wrong writing, plays one of rp_1 to
        // rp_4 and removes the drawn line.
        var printed = Run("wait 0.1", "down 0 4", "move -3 4", "up");
        Assert.Equal(1, Count(printed, "wrong writing"));
        Assert.Matches("MasterAudio: play rp_[1-4] on bus voice", printed);
        Assert.Null(GameObject.Find("Line(Clone)"));

        Assert.Contains("part succeeded", Run(Part1));
    }

    [Fact]
    public void ReleasingBeforeThePartIsDoneIsWrong()
    {
        // The release at (0, 2) comes before the part's end.
        Assert.Equal(1, Count(Run("wait 0.1", "down 0 4", "move 0 3", "move 0 2", "up"), "wrong writing"));
    }

    [Fact]
    public void TheBonusPointCountsOncePerStroke()
    {
        // The stroke goes back and forth around y = 3, yet the bonus is counted only once.
        Assert.Equal(1, Count(Run("wait 0.1", "down 0 4", "move 0 3", "move 0 3.5", "move 0 3.1", "move 0 2.9"), "bonus touched"));
    }

    [Fact]
    public void AFinishedPartsLineIsSmoothedFromTheStrokesStartToItsEnd()
    {
        Run(Part1);
        var line = GameObject.Find("Line(Clone)").GetComponent<LineRenderer>();
        // The line has more points than the six touched positions.
        Assert.True(line.positionCount > 6);
        // Comparing as strings lets float differences below Vector3's printed precision still
        // match.
        Assert.Equal(new Vector3(0, 4, 0).ToString(), line.GetPosition(0).ToString());
        Assert.Equal(new Vector3(1, 0, 0).ToString(), line.GetPosition(line.positionCount - 1).ToString());
    }

    [Fact]
    public void SetLinesAlphaFadesTheDrawnLinesAndDots()
    {
        Run(Part1);
        Find<WritingHandler>("Writing handler").SetLinesAlpha(0.5f);
        var line = GameObject.Find("Line(Clone)");
        Assert.Equal(0.5f, line.GetComponent<LineRenderer>().sharedMaterial.color.a);
        // Child 0 of the line is the dot, and its material is faded too.
        Assert.Equal(0.5f, line.transform.GetChild(0).GetComponent<Renderer>().sharedMaterial.color.a);
    }

    [Fact]
    public void StartWritingWithoutASymbolThrows()
    {
        var handler = Find<WritingHandler>("Writing handler");
        // Assert.Throws needs the exact type Exception, not a subclass.
        Assert.Equal("Symbol to write was not loaded", Assert.Throws<Exception>(() => handler.StartWriting()).Message);
    }

    private static string[] Events(string printed)
    {
        // Strips carriage returns, then keeps only the three event lines, in log order.
        return Array.FindAll(printed.Replace("\r", "").Split('\n'), l => l == "part started" || l == "part succeeded" || l == "symbol done");
    }
}
