/*
 * These tests drive the example scene through Run with commands such as "wait seconds", "down x y"
 * and "move x y", then inspect objects found by name. They check when the start mark blinks, that
 * a press ends the blinking, the board's fade-then-clear coroutine, how a null symbol is refused,
 * and NoteLines' layout and cleanup.
 */
using System.Collections.Generic;
using Assets.Scripts.Minigames.Symbols;
using Assets.Scripts.Minigames.Writing;
using Assets.Scripts.Minigames.WritingBoard;
using UnityEngine;
using Xunit;

public class BoardTests : SceneTest
{
    [Fact]
    public void TheStartMarkBlinksAfterTheHintDelay()
    {
        var mark = GameObject.Find("Start mark 1");
        // Together these waits show the mark still shown at 2.9 s, hidden by 3.1 s and shown again
        // by 3.6 s.
        Run("wait 2.9");
        Assert.True(mark.activeSelf);
        Run("wait 0.2");
        Assert.False(mark.activeSelf);
        Run("wait 0.5");
        Assert.True(mark.activeSelf);
    }

    [Fact]
    public void APressOnThePartStopsTheHintWithTheMarkShown()
    {
        var mark = GameObject.Find("Start mark 1");
        Run("wait 3.1");
        Assert.False(mark.activeSelf);
        // A press at (0, 4) starts the part, as the "part started" line in
        // LoadingNoSymbolKeepsTheLoadedOne shows; two further seconds then pass without the mark
        // being hidden again.
        Run("down 0 4", "wait 2");
        Assert.True(mark.activeSelf);
    }

    [Fact]
    public void HideCurrentTaskFadesTheSymbolThenClearsTheLines()
    {
        // Dragging from (0, 4) down to (0, 0) and then right to (1, 0) leaves at least one
        // Line(Clone) for HideCurrentTask to clear.
        Run("wait 0.1", "down 0 4", "move 0 3", "move 0 2", "move 0 1", "move 0 0", "move 1 0");
        var board = Find<SymbolWritingBoard>("Board");
        var part = Find<Renderer>("Part 2");
        board.StartCoroutine(board.HideCurrentTask());
        Run("wait 0.5");
        // Partway through the fade the alpha lies between 0.3 and 0.7. By 1.1 s the alpha is 0 and
        // the lines are gone.
        Assert.InRange(part.material.color.a, 0.3f, 0.7f);
        Assert.NotNull(GameObject.Find("Line(Clone)"));
        Run("wait 0.6");
        Assert.Equal(0f, part.material.color.a);
        Assert.Null(GameObject.Find("Line(Clone)"));
    }

    [Fact]
    public void LoadingNoSymbolKeepsTheLoadedOne()
    {
        var symbol = Find<BaseSymbol>("Symbol L");
        Run("wait 0.1");
        Find<SymbolWritingBoard>("Board").LoadSymbol(null);
        // Run with no commands just returns what was printed, here the error logged by LoadSymbol.
        Assert.Contains("Error: Symbol is null", Run());
        Assert.Same(symbol, Find<WritingHandler>("Writing handler").CurrentSymbol);
        Assert.Contains("part started", Run("down 0 4"));
    }

    [Fact]
    public void NoteLinesCloneTheBaseLineAtEachScaledHeight()
    {
        NoteLines notes = null;
        GameObject baseLine = null;
        // The test builds a scene of its own containing only a base line and the NoteLines, and
        // assigns the private _baseLine field by name through Engine.Set.
        Engine.LoadScene(() =>
        {
            baseLine = new GameObject("Base line");
            baseLine.AddComponent<LineRenderer>();
            notes = new GameObject("Note lines").AddComponent<NoteLines>();
            Engine.Set(notes, "_baseLine", baseLine.transform);
        });
        notes.SetupLines(new List<float> { 0.5f, 1.5f }, 2f);
        Assert.Equal(2, notes.transform.childCount);
        // Each height is multiplied by the scale, so the second height gives 1.5 × 2 = 3.
        Assert.Equal(3f, notes.transform.GetChild(1).position.y);
        Assert.False(notes.transform.GetChild(0).gameObject.activeInHierarchy);
        notes.Show();
        Assert.True(notes.transform.GetChild(0).gameObject.activeInHierarchy);
        notes.Hide();
        Assert.False(notes.transform.GetChild(1).gameObject.activeSelf);

        var clone = notes.transform.GetChild(0).gameObject;
        notes.Clear();
        // One 0.02 s step reaches the end of the frame, so the destroyed clones are gone. The base
        // line they were cloned from survives.
        Run("wait 0.02");
        Assert.Equal(0, notes.transform.childCount);
        Assert.True(clone == null);
        Assert.True(baseLine != null);
    }
}
