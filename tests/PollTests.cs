/*
 * Each test clicks Poll buttons with a tag and reads the printed callbacks. A known tag prints
 * PollIsReady, 1, 2, PollWillShow and PollDidShow. An unknown tag, or one already served, prints
 * PJNoPollFound until ResetPollProcess is clicked.
 */
using Xunit;

public class PollTests : SceneTest
{
    [Fact]
    public void ATagsPollsAreServedAndTheFirstShown()
    {
        var printed = Run("wait 0.1", "click Poll Show level_done");
        Assert.Contains("PollIsReady\n1\n2\nPollWillShow\n", printed.Replace("\r", ""));
        Assert.Contains("PollDidShow", printed);
    }

    [Fact]
    public void AnUnknownTagHasNoPoll()
    {
        Assert.Contains("PJPollNotAvailable PJNoPollFound", Run("click Poll Show nowhere"));
    }

    [Fact]
    public void ATagIsServedOnceUntilThePollProcessIsReset()
    {
        Run("click Poll Show menu");
        Assert.Contains("PJPollNotAvailable PJNoPollFound", Run("click Poll Show menu"));
        Assert.Contains("PollIsReady", Run("click Poll ResetPollProcess", "click Poll Show menu"));
    }
}
