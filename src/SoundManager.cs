/*
 * Plays voice and sound clips through MasterAudio, building clip ids from game data such as words,
 * letters, shape names, minigame ids, medals and error counts. Most voice lines first call
 * StopEverythingVoice, which stops the "voice" bus, so a new line cuts off the one before it. The
 * two sequence coroutines run on a caller MonoBehaviour and are kept in static fields, so
 * StopSequencePlay can stop them later on that caller. Both expect the caller to carry a
 * MinigameBController. The check* methods copy GameData's music, voice and sound flags onto
 * MasterAudio mutes.
 */
using Assets.Scripts.Minigames.MinigamesController;
using DarkTonic.MasterAudio;
using System.Collections;
using UnityEngine;
using System.Collections.Generic;

public class SoundManager : MonoBehaviour
{
	/// <summary>
	/// Each new call overwrites these fields, so StopSequencePlay can only stop the most recently
	/// started coroutine of each kind.
	/// </summary>
	private static IEnumerator coroutinePlaySymbolExplanation = null;
	private static IEnumerator coroutinePlayBeforeStartStep2 = null;
    /// <summary>
    /// Set only on the explanation path, so stopping a step-2 sequence uses whatever caller the
    /// last explanation recorded.
    /// </summary>
    private static MonoBehaviour _caller = null;

	public static void PlaySymbolExplanation(MonoBehaviour caller, string word, string letter)
	{
        _caller = caller;
		// Word and letter are lowercased: word "Cat" with letter "C" plays wo_1, w_cat, wo_2, l_c
		// in order.
		coroutinePlaySymbolExplanation = PlayExplanationC(caller, 
			new string[] { 
				"wo_1",
				"w_"+word.ToLower(),
				"wo_2", 
				"l_"+letter.ToLower(),
			}
		);
		caller.StartCoroutine(coroutinePlaySymbolExplanation);
	}

	public static void PlayBeforeStartStep2(MonoBehaviour caller, int countErrors, params string[] list)
	{
		coroutinePlayBeforeStartStep2 = PlayBeforeStartStep2C(caller, countErrors, list);
		caller.StartCoroutine(coroutinePlayBeforeStartStep2);
	}
	/// <summary>Plays the explanation c the minigame A or B</summary>
	/// <returns>The explanation c.</returns>
	/// <param name="caller">Caller.</param>
	private static IEnumerator PlayExplanationC(MonoBehaviour caller, params string[] list)
	{
        _caller = caller;
        StopEverythingVoice();
        Debug.LogWarning("Play explanation");
		foreach (string vid in list)
		{
			Debug.Log("["+Time.time+"] Play = "+vid);
            // Each clip is awaited through a nested coroutine, so the clips play one after another
            // rather than overlapping.
            yield return caller.StartCoroutine(MasterAudio.PlaySoundAndWaitUntilFinished(vid));
		}

        yield return new WaitForSeconds(1f);

        // GetComponent gives null when the caller has no MinigameBController, and FirstTouch is
        // read without a check.
        MinigameBController minigameB = caller.GetComponent<MinigameBController>();
        // With no first touch yet, the hint "mh_1" plays, then after 3 seconds plays once more if
        // there is still no touch, at most two prompts.
        if (!minigameB.FirstTouch)
        {
            yield return caller.StartCoroutine(MasterAudio.PlaySoundAndWaitUntilFinished("mh_1"));
            yield return new WaitForSeconds(3f);
            if (!minigameB.FirstTouch)
            {
                yield return caller.StartCoroutine(MasterAudio.PlaySoundAndWaitUntilFinished("mh_1"));
            }
        }

    }


	/// <summary>Plays the explanation c after second step in minigame A or B</summary>
	/// <returns>The explanation c.</returns>
	/// <param name="caller">Caller.</param>
	private static IEnumerator PlayBeforeStartStep2C(MonoBehaviour caller, int countErrors, params string[] list)
	{
        // The clip is picked at random from the error count before voice is stopped, so it cannot
        // be cut off by this method's own stop.
        string id = getTaskDoneSound(countErrors);
        StopEverythingVoice();
        MinigameBController minigameB = caller.GetComponent<MinigameBController>();
        // If FirstOutAreaSymbol is already set, the whole sequence is skipped, the done sound
        // included.
        if (minigameB.FirstOutAreaSymbol)
            yield break;

        Debug.Log("[" + Time.time + "] Play = " + id);
        yield return caller.StartCoroutine(MasterAudio.PlaySoundAndWaitUntilFinished(id));

        foreach (string vid in list)
		{
            // Between clips the loop waits one frame and plays nothing more once
            // FirstOutAreaSymbol becomes set, although it keeps iterating over the remaining ids.
            yield return new WaitForEndOfFrame();
            if (!minigameB.FirstOutAreaSymbol)
            {
                Debug.Log("[" + Time.time + "] Play = " + vid);
                yield return caller.StartCoroutine(MasterAudio.PlaySoundAndWaitUntilFinished(vid));                    
            }
		}
	}

    public static void PlayIntroLettersAnim(string nameIntroAnim)
    {
        // Uses the name's last character without lowercasing, so "intro_B" plays "l_B"; an empty
        // name makes Substring throw.
        string sound = "l_" + nameIntroAnim.Substring(nameIntroAnim.Length - 1);
        StopEverythingVoice();
        PlaySound(sound);

    }

    public static void PlayClickOnAnimObject(string nameAnimObject)
    {
        string sound = string.Empty;
        bool needPlay = false;
        // Names containing "anim" map to a letter clip by their last character and play only if
        // that group's first source is idle, so repeated clicks don't restart it; other names map
        // to "w_" plus the name and always play.
        if (nameAnimObject.Contains("anim"))
        {
            sound = "l_" + nameAnimObject.Substring(nameAnimObject.Length - 1);
            // Needs the group to exist with at least one source.
            needPlay = !MasterAudio.GetGroupInfo(sound).Sources[0].Source.isPlaying;
        }
        else
        {
            sound = "w_" + nameAnimObject;
            needPlay = true;
        }

        if (needPlay)
        {
            StopEverythingVoice();
            PlaySound(sound);
        }

    }

    public static void PlayOnTaskDone(int countErrors)
    {
        string id = getTaskDoneSound(countErrors);
        StopEverythingVoice();
        PlaySound(id);

    }

    public static void PlayChooseSymbol(int minigameId, string symbolId)
    {
        string sound = string.Empty;
        // Ids outside the cases below leave sound as string.Empty, which is still passed to
        // PlaySound after voice is stopped.
        switch (minigameId)
        {
            case (int)GameData.TYPE_LEVEL.MINIGAME_SYMBOLS_NAME:
            case (int)GameData.TYPE_LEVEL.MINIGAME_SYMBOLS_NAME_2:
            case (int)GameData.TYPE_LEVEL.FIND_SYMBOL_TO_NAME:
                sound = "tn_" + symbolId;
                break;
        }

        if (minigameId == (int)GameData.TYPE_LEVEL.SYMBOLS_SHAPE)
        {
           // Shape names map through getShapeSound, so "Star" gives "tr_8".
           sound= getShapeSound(symbolId);
        }
        if (minigameId == (int)GameData.TYPE_LEVEL.SYMBOLS_EMOTION)
        {
            sound = "mi_5_1";
        }
        StopEverythingVoice();
        PlaySound(sound);

    }

    public static void PlayIntroMinigame(int minigameId)
    {
        // minigameId is 1-based here: id 3 reads entry 2. Levels neither unlocked nor
        // DEMO_FB_TWITTER_SYMBOLS play nothing and leave current voice running.
        if (GameData.Instance.listlockedLevelInfo[minigameId - 1] == GameData.TYPE_LEVEL.UNLOCKED || GameData.Instance.listlockedLevelInfo[minigameId - 1] == GameData.TYPE_LEVEL.DEMO_FB_TWITTER_SYMBOLS)
        {
            string sound = string.Empty;
            switch (minigameId)
            {
                case (int)GameData.TYPE_LEVEL.MINIGAME_SYMBOLS_NAME:
                case (int)GameData.TYPE_LEVEL.MINIGAME_SYMBOLS_NAME_2:
                case (int)GameData.TYPE_LEVEL.FIND_SYMBOL_TO_NAME:
                    sound = "mi_1";
                    break;
            }

            if (minigameId == (int)GameData.TYPE_LEVEL.MINIGAME_SYMBOLS_SOUND || minigameId == (int)GameData.TYPE_LEVEL.MINIGAME_SYMBOLS_SOUND_2)
            {
                sound = "mi_3";
            }

            if (minigameId == (int)GameData.TYPE_LEVEL.SYMBOLS_SHAPE || minigameId == (int)GameData.TYPE_LEVEL.SYMBOLS_EMOTION)
            {
                sound = "mi_5";
            }

            StopEverythingVoice();
            PlaySound(sound);

        }

                    
    }

    public static void PlayHelp(int minigameId)
    {
        string sound = string.Empty;
        switch (minigameId)
        {
            case (int)GameData.TYPE_LEVEL.MINIGAME_SYMBOLS_NAME:
            case (int)GameData.TYPE_LEVEL.MINIGAME_SYMBOLS_NAME_2:
            case (int)GameData.TYPE_LEVEL.FIND_SYMBOL_TO_NAME:
                sound = "tn_help";
                break;
        }

        if (minigameId == (int)GameData.TYPE_LEVEL.SYMBOLS_SHAPE || minigameId == (int)GameData.TYPE_LEVEL.SYMBOLS_EMOTION)
        {
            sound = "ts_help";
        }

        StopEverythingVoice();
        PlaySound(sound);

    }

    public static void PlayMedalSound(int minigameId, MiniGameData.MEDAL medal)
    {
        string sound = getMedalSound(minigameId, medal);
        StopEverythingVoice();
        PlaySound(sound);

    }

    /// <summary>
    /// Matching is exact and case-sensitive; any other name returns string.Empty.
    /// </summary>
    private static string getShapeSound(string symbolId)
    {
        string result = string.Empty;
        if (symbolId == "Square")
        {
            result = "tr_1";
        }
        else if (symbolId == "Rectangle")
        {
            result = "tr_4";
        }
        else if (symbolId == "Rhombus")
        {
            result = "tr_5";
        }
        else if (symbolId == "Oval")
        {
            result = "tr_7";
        }
        else if (symbolId == "Triangle")
        {
            result = "tr_3";
        }
        else if (symbolId == "Star")
        {
            result = "tr_8";
        }
        else if (symbolId == "Heart")
        {
            result = "tr_10";
        }
        else if (symbolId == "Crescent")
        {
            result = "tr_9";
        }
        else if (symbolId == "Hexagon")
        {
            result = "tr_6";
        }
        else if (symbolId == "Circle")
        {
            result = "tr_2";
        }

        return result;
    }

    /// <summary>
    /// Bronze, silver and gold map to m_1, m_2 and m_3 only for the five listed minigame ids; other
    /// ids return string.Empty, and an unlisted medal also logs an error.
    /// </summary>
    private static string getMedalSound(int minigameId, MiniGameData.MEDAL medal)
    {
        string result = string.Empty;
        switch (medal)
        {
            case MiniGameData.MEDAL.BRONZE:

                switch (minigameId)
                {
                    case (int)GameData.TYPE_LEVEL.MINIGAME_SYMBOLS_NAME:
                    case (int)GameData.TYPE_LEVEL.MINIGAME_SYMBOLS_NAME_2:
                    case (int)GameData.TYPE_LEVEL.FIND_SYMBOL_TO_NAME:
                    case (int)GameData.TYPE_LEVEL.SYMBOLS_SHAPE:
                    case (int)GameData.TYPE_LEVEL.SYMBOLS_EMOTION:
                        result = "m_1";
                        break;
                }
                break;

            case MiniGameData.MEDAL.SILVER:
                switch (minigameId)
                {
                    case (int)GameData.TYPE_LEVEL.MINIGAME_SYMBOLS_NAME:
                    case (int)GameData.TYPE_LEVEL.MINIGAME_SYMBOLS_NAME_2:
                    case (int)GameData.TYPE_LEVEL.FIND_SYMBOL_TO_NAME:
                    case (int)GameData.TYPE_LEVEL.SYMBOLS_SHAPE:
                    case (int)GameData.TYPE_LEVEL.SYMBOLS_EMOTION:
                        result = "m_2";
                        break;

                }
                break;

            case MiniGameData.MEDAL.GOLD:
                switch (minigameId)
                {
                    case (int)GameData.TYPE_LEVEL.MINIGAME_SYMBOLS_NAME:
                    case (int)GameData.TYPE_LEVEL.MINIGAME_SYMBOLS_NAME_2:
                    case (int)GameData.TYPE_LEVEL.FIND_SYMBOL_TO_NAME:
                    case (int)GameData.TYPE_LEVEL.SYMBOLS_SHAPE:
                    case (int)GameData.TYPE_LEVEL.SYMBOLS_EMOTION:
                        result = "m_3";
                        break;

                }
                break;

            default:
                Debug.LogError("Can not setup medal screen for medal: " + medal);
                break;
        }

        return result;
    }

    public static void PlayBtnClick()
    {
        PlaySound("snd_click");
    }

    public static void PlayOutOfAreaSymbol()
    {
        // The int overload of Random.Range excludes the upper bound, so this picks rp_1 to rp_4.
        string sound = "rp_" + Random.Range(1, 5).ToString();
        StopEverythingVoice();
        SoundManager.PlaySound(sound);
    }

    public static void StopSequencePlay()
    {
        // Voice is stopped even when no caller was recorded; coroutines must be stopped on the
        // same MonoBehaviour that started them.
        StopEverythingVoice();
        if (_caller == null)
            return;
        if (coroutinePlaySymbolExplanation != null)
            _caller.StopCoroutine(coroutinePlaySymbolExplanation);
        if (coroutinePlayBeforeStartStep2 != null)
            _caller.StopCoroutine(coroutinePlayBeforeStartStep2);
    }


    /// <summary>
    /// Unlike the Play* wrappers, this returns the enumerator, so the caller must pass it to
    /// StartCoroutine, and it is not tracked for StopSequencePlay.
    /// </summary>
    public static IEnumerator PlaySequence(MonoBehaviour caller, params string[] list)
    {
        StopEverythingVoice();
        Debug.LogWarning("Play explanation");
        foreach (string vid in list)
        {
            Debug.Log("[" + Time.time + "] Play = " + vid);
            yield return caller.StartCoroutine(MasterAudio.PlaySoundAndWaitUntilFinished(vid));
        }

    }

    public static void checkMusicEnabled()
    {
        if (!GameData.Instance.musicEnabled)
        {
            MasterAudio.MuteAllPlaylists();
        }
        else
            MasterAudio.UnmuteAllPlaylists();
    }

    public static void checkVoiceEnabled()
    {
        if (!GameData.Instance.voiceEnabled)
        {
            MasterAudio.MuteBus("voice");
        }
        else
            MasterAudio.UnmuteBus("voice");
    }

    public static void checkSoundEnabled()
    {
        if (!GameData.Instance.soundEnabled)
        {
            MasterAudio.MuteBus("sound");
        }
        else
            MasterAudio.UnmuteBus("sound");
    }

    public static bool isClickSoundPlaying()
    {
        // Needs a "snd_click" group with at least one source.
        return MasterAudio.GetGroupInfo("snd_click").Sources[0].Source.isPlaying;
    }

    public static void StopEverythingVoice()
    {
        MasterAudio.StopBus("voice");
    }

    public static void PlaySound(string id)
    {
        MasterAudio.PlaySound(id);
    }

    /// <summary>
    /// The error count sets the pool: 0 errors picks from five clips, 1 from five, 2 from three,
    /// more than 2 from two; a negative count returns string.Empty. For example 3 errors gives
    /// "cg_3" or "cg_4".
    /// </summary>
    private static string getTaskDoneSound(int countErrors)
    {
        string sound = string.Empty;
        if (countErrors == 0)
        {
            string[] sounds = { "cg_2", "cg_5", "cg_4", "cg_7", "cg_3" };
            sound = sounds[Random.Range(0, sounds.Length)];
        }
        else if (countErrors == 1)
        {
            string[] sounds = { "cg_6", "cg_4", "cg_3", "cg_5", "cg_1" };
            sound = sounds[Random.Range(0, sounds.Length)];
        }
        else if (countErrors == 2)
        {
            string[] sounds = { "cg_5", "cg_1", "cg_3" };
            sound = sounds[Random.Range(0, sounds.Length)];
        }
        else if (countErrors > 2)
        {
            string[] sounds = { "cg_3", "cg_4" };
            sound = sounds[Random.Range(0, sounds.Length)];
        }

        return sound;
    }

	// Use this for initialization
	void Start()
	{

	}

	void Update()
	{

	}
}
