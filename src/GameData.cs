using System.Collections.Generic;
using System.Linq;

/// <summary>
/// The player's game state: which minigames are unlocked, and the audio switches.
/// </summary>
public class GameData
{
    private static GameData _instance;

    /// <summary>
    /// The minigame ids, then the lock states of a minigame.
    /// </summary>
    public enum TYPE_LEVEL
    {
        MINIGAME_SYMBOLS_NAME = 1,
        MINIGAME_SYMBOLS_NAME_2 = 2,
        MINIGAME_SYMBOLS_SOUND = 3,
        MINIGAME_SYMBOLS_SOUND_2 = 4,
        FIND_SYMBOL_TO_NAME = 5,
        SYMBOLS_SHAPE = 6,
        SYMBOLS_EMOTION = 7,
        LOCKED = 100,
        UNLOCKED = 101,
        DEMO_FB_TWITTER_SYMBOLS = 102
    }

    /// <summary>
    /// The lock state of each minigame id, at index id - 1.
    /// </summary>
    public List<TYPE_LEVEL> listlockedLevelInfo = Enumerable.Repeat(TYPE_LEVEL.UNLOCKED, 8).ToList();

    public bool musicEnabled = true;
    public bool voiceEnabled = true;
    public bool soundEnabled = true;

    public static GameData Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new GameData();
            }
            return _instance;
        }
    }
}
