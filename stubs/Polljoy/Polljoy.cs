// Stand-in for the Polljoy SDK and its poll server (not their code): a session for an app key, and
// the polls of Polljoy/polls.txt served by tag, each once per session until resetPollProcess.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

public enum PJUserType
{
    PJNonPayUser,
    PJPayUser
}

public enum PJResponseStatus
{
    PJSuccess,
    PJNoPollFound,
    PJNoSession
}

public class PJPoll
{
    public int PollId;
    public string Response;
    internal string tag;
    internal string question;
    internal string[] choices;
}

public interface PolljoyDelegate
{
    void PJPollNotAvailable(PJResponseStatus status);
    void PJPollIsReady(List<PJPoll> polls);
    void PJPollWillShow(PJPoll poll);
    void PJPollDidShow(PJPoll poll);
    void PJPollWillDismiss(PJPoll poll);
    void PJPollDidDismiss(PJPoll poll);
    void PJPollDidResponded(PJPoll poll);
    void PJPollDidSkipped(PJPoll poll);
    bool PJShowCustomBackground(bool show);
}

public static class PJDebug
{
    public static bool isDebug;

    internal static void Log(string message)
    {
        if (isDebug)
        {
            Debug.Log("Polljoy: " + message);
        }
    }
}

public static class PolljoyCore
{
    internal static DateTime? installed;

    /// <summary>
    /// Seconds since the first session.
    /// </summary>
    public static int getTimeSinceInstall()
    {
        return installed == null ? 0 : (int)(DateTime.UtcNow - installed.Value).TotalSeconds;
    }
}

public static class Polljoy
{
    private static readonly HashSet<int> Served = new HashSet<int>();
    private static int _sessions;

    public static bool AutoShowPoll;

    public static string Session { get; private set; }

    /// <summary>
    /// No session for an empty key.
    /// </summary>
    public static void startSession(string appKey)
    {
        Served.Clear();
        Session = string.IsNullOrEmpty(appKey) ? null : "session-" + ++_sessions;
        PolljoyCore.installed = PolljoyCore.installed ?? DateTime.UtcNow;
        PJDebug.Log("session " + (Session ?? "refused: no app key"));
    }

    public static void resetPollProcess()
    {
        Served.Clear();
        PJDebug.Log("poll process reset");
    }

    public static void getPoll(string appVersion, int level, string session, int timeSinceInstall, PJUserType userType, string tag, PolljoyDelegate pollDelegate)
    {
        if (session == null || session != Session)
        {
            pollDelegate.PJPollNotAvailable(PJResponseStatus.PJNoSession);
            return;
        }
        var polls = ReadPolls().Where(p => p.tag == tag && !Served.Contains(p.PollId)).ToList();
        if (polls.Count == 0)
        {
            pollDelegate.PJPollNotAvailable(PJResponseStatus.PJNoPollFound);
            return;
        }
        Served.UnionWith(polls.Select(p => p.PollId));
        pollDelegate.PJPollIsReady(polls);
        if (AutoShowPoll)
        {
            pollDelegate.PJPollWillShow(polls[0]);
            PJDebug.Log("showing poll " + polls[0].PollId + ": " + polls[0].question + " [" + string.Join(" / ", polls[0].choices) + "]");
            pollDelegate.PJPollDidShow(polls[0]);
        }
    }

    private static IEnumerable<PJPoll> ReadPolls()
    {
        return File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "Polljoy", "polls.txt"))
            .Where(line => line.Length > 0 && !line.StartsWith("#"))
            .Select(line => line.Split('|'))
            .Select(f => new PJPoll { PollId = int.Parse(f[0]), tag = f[1], question = f[2], choices = f[3].Split(';') });
    }
}
