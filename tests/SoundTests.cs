/*
 * Drives SoundManager calls against the running scene and checks which voice clips MasterAudio
 * logs, and in what order. Each test queues a sound call, advances the scene with Run commands
 * such as waits, presses and moves, and then reduces the printed log with Played to the ordered
 * names of clips played on the voice bus. Tests that change GameData flags put them back in
 * finally blocks, so later tests again see unlocked levels and enabled music and voice.
 */
using System.Linq;
using System.Text.RegularExpressions;
using Assets.Scripts.Minigames.MinigamesController;
using Xunit;

public class SoundTests : SceneTest
{
    private MinigameBController Minigame
    {
        get
        {
            // Looks the object up again by name on each access rather than caching it.
            return Find<MinigameBController>("Minigame");
        }
    }

    [Fact]
    public void TheExplanationPlaysItsLinesInTurnThenHintsTwice()
    {
        Run("wait 0.1");
        SoundManager.PlaySymbolExplanation(Minigame, "Sun", "S");
        // After one second only the opening line has played; the rest of the sequence is checked
        // separately below.
        Assert.Equal(new[] { "wo_1" }, Played(Run("wait 0.9")));
        // No touch happens during the ten seconds, so the hint clip plays twice at the end.
        Assert.Equal(new[] { "w_sun", "wo_2", "l_s", "mh_1", "mh_1" }, Played(Run("wait 10")));
    }

    [Fact]
    public void NoHintAfterTheFirstTouch()
    {
        Run("wait 0.1");
        SoundManager.PlaySymbolExplanation(Minigame, "Sun", "S");
        // A press at (0, 4) one second in must keep the hint clip out of the following ten
        // seconds.
        Assert.DoesNotContain("mh_1", Played(Run("wait 1", "down 0 4", "wait 10")));
    }

    [Fact]
    public void TheStep2LinesStopAtTheFirstStrokeOutOfTheArea()
    {
        Run("wait 0.1");
        SoundManager.PlayBeforeStartStep2(Minigame, 0, "w_sun", "l_s");
        // Skip(1) drops the first voice clip, so only the two given names are checked, in order,
        // after it.
        Assert.Equal(new[] { "w_sun", "l_s" }, Played(Run("wait 5")).Skip(1));

        SoundManager.PlayBeforeStartStep2(Minigame, 3, "w_sun", "l_s");
        // With 3 as the second argument, the stroke leaves the area at x = -10.
        var played = Played(Run("down 0 4", "move -3 4", "move -10 4", "wait 5"));
        // The first clip must then be cg_3 or cg_4, and the word line must never play.
        Assert.Matches("cg_[34]", played[0]);
        Assert.DoesNotContain("w_sun", played);
    }

    [Fact]
    public void AVoiceLineStopsTheOneThatPlays()
    {
        SoundManager.PlayIntroLettersAnim("intro_a");
        SoundManager.PlayClickOnAnimObject("anim_b");
        var printed = Run();
        // The intro's l_a must be logged as stopped before l_b starts.
        Assert.True(printed.IndexOf("MasterAudio: stop l_a") < printed.IndexOf("MasterAudio: play l_b"));
        Assert.Equal(new[] { "l_a", "l_b" }, Played(printed));

        SoundManager.PlayClickOnAnimObject("anim_b");
        // Repeating the same click plays no voice clip.
        Assert.Empty(Played(Run()));
    }

    [Fact]
    public void TheIntroPlaysOnlyForAnUnlockedMinigame()
    {
        SoundManager.PlayIntroMinigame(1);
        Assert.Equal(new[] { "mi_1" }, Played(Run()));
        // The test relies on minigame 1 reading list index 0, so locking that entry must silence
        // its intro.
        GameData.Instance.listlockedLevelInfo[0] = GameData.TYPE_LEVEL.LOCKED;
        try
        {
            SoundManager.PlayIntroMinigame(1);
            Assert.Empty(Played(Run()));
        }
        finally
        {
            GameData.Instance.listlockedLevelInfo[0] = GameData.TYPE_LEVEL.UNLOCKED;
        }
    }

    [Fact]
    public void TheChecksMuteWhatGameDataTurnsOff()
    {
        GameData.Instance.musicEnabled = false;
        GameData.Instance.voiceEnabled = false;
        try
        {
            SoundManager.checkMusicEnabled();
            SoundManager.checkVoiceEnabled();
            SoundManager.checkSoundEnabled();
            SoundManager.PlayHelp(1);
            var printed = Run();
            Assert.Contains("MasterAudio: mute playlists", printed);
            Assert.Contains("MasterAudio: mute bus voice", printed);
            Assert.Contains("MasterAudio: unmute bus sound", printed);
            // A voice clip is still logged as played while its bus is muted, marked "(muted)".
            Assert.Contains("MasterAudio: play tn_help on bus voice (muted)", printed);
        }
        finally
        {
            GameData.Instance.musicEnabled = true;
            GameData.Instance.voiceEnabled = true;
        }
    }

    private static string[] Played(string printed)
    {
        // Matches only voice-bus lines, so sound-bus clips such as white_noise are left out, and
        // it keeps the log's order.
        return Regex.Matches(printed, "MasterAudio: play (\\w+) on bus voice").Select(m => m.Groups[1].Value).ToArray();
    }
}
