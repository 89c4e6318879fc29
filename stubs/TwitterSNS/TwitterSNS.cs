// Stand-in for the Twitter SNS plug-in and the Twitter service, a sign-in and social service (not
// their code): the agent logs in with its key and secret, and a posted status is kept here.
using System.Collections.Generic;
using UnityEngine;

public class TwitterUserInfo
{
    public string id;
    public string screenName;
}

public class TwitterTimelineStatus
{
    public string id;
    public string dateCreated;
    public string text;
}

public class TwitterSNS
{
    private static TwitterSNS _instance;

    public static TwitterSNS Instance()
    {
        return _instance = _instance ?? new TwitterSNS();
    }

    public void PostMessage(string message, string link)
    {
        if (TwitterSNSAgent.current == null)
        {
            Debug.LogError("TwitterSNS: no TwitterSNSAgent in the scene");
            return;
        }
        TwitterSNSAgent.current.PostMessage(message, link);
    }
}

public class TwitterSNSAgent : MonoBehaviour
{
    public delegate void OnUserLoggedIn_Delegate();
    public delegate void OnUserFailedToLogIn_Delegate(string error);
    public delegate void OnUserLoggedOut_Delegate();
    public delegate void OnScreenShotPosted_Delegate();
    public delegate void OnFailedToPostScreenShot_Delegate(string error);
    public delegate void OnMessagePosted_Delegate();
    public delegate void OnFailedToPostMessage_Delegate(string error);
    public delegate void OnUserInfoArrived_Delegate(TwitterUserInfo userInfo);
    public delegate void OnFailedToGetUserInfo_Delegate(string error);
    public delegate void OnUserTimelineDataArrived_Delegate(List<TwitterTimelineStatus> statuses);
    public delegate void OnFailedToGetUserTimelineData_Delegate(string error);
    public delegate void OnImagePosted_Delegate();
    public delegate void OnFailedToPostImage_Delegate(string error);
    public delegate void OnUserFollowed_Delegate(string userScreenName);
    public delegate void OnFailedToFollowUser_Delegate(string userScreenName, string error);

#pragma warning disable 0067 // raised by the service, which this stand-in does not fake
    public static event OnUserLoggedIn_Delegate OnUserLoggedIn;
    public static event OnUserFailedToLogIn_Delegate OnUserFailedToLogIn;
    public static event OnUserLoggedOut_Delegate OnUserLoggedOut;
    public static event OnScreenShotPosted_Delegate OnScreenShotPosted;
    public static event OnFailedToPostScreenShot_Delegate OnFailedToPostScreenShot;
    public static event OnMessagePosted_Delegate OnMessagePosted;
    public static event OnFailedToPostMessage_Delegate OnFailedToPostMessage;
    public static event OnUserInfoArrived_Delegate OnUserInfoArrived;
    public static event OnFailedToGetUserInfo_Delegate OnFailedToGetUserInfo;
    public static event OnUserTimelineDataArrived_Delegate OnUserTimelineDataArrived;
    public static event OnFailedToGetUserTimelineData_Delegate OnFailedToGetUserTimelineData;
    public static event OnImagePosted_Delegate OnImagePosted;
    public static event OnFailedToPostImage_Delegate OnFailedToPostImage;
    public static event OnUserFollowed_Delegate OnUserFollowed;
    public static event OnFailedToFollowUser_Delegate OnFailedToFollowUser;
#pragma warning restore 0067

    internal static TwitterSNSAgent current;
    private static readonly List<string> Posted = new List<string>();

    public string apiKeyAndroid;
    public string apiSecretAndroid;

    private bool _loggedIn;

    /// <summary>
    /// The first copy is kept; later copies are destroyed.
    /// </summary>
    public static void RetainGameObject(ref bool instanceFound, GameObject go)
    {
        if (instanceFound)
        {
            Destroy(go);
            return;
        }
        instanceFound = true;
    }

    private void Awake()
    {
        if (current == null)
        {
            current = this;
        }
    }

    /// <summary>
    /// Logs in first where needed. An empty, over-long or repeated status is refused.
    /// </summary>
    internal void PostMessage(string message, string link)
    {
        if (!_loggedIn)
        {
            if (string.IsNullOrEmpty(apiKeyAndroid) || string.IsNullOrEmpty(apiSecretAndroid))
            {
                OnUserFailedToLogIn?.Invoke("no API key or secret");
                return;
            }
            _loggedIn = true;
            OnUserLoggedIn?.Invoke();
        }
        var status = (message + " " + link).Trim();
        if (status.Length == 0 || status.Length > 280 || Posted.Contains(status))
        {
            OnFailedToPostMessage?.Invoke(status.Length == 0 ? "empty status" : status.Length > 280 ? "status over 280 characters" : "duplicate status");
            return;
        }
        Posted.Add(status);
        Debug.Log("Twitter: posted \"" + status + "\"");
        OnMessagePosted?.Invoke();
    }
}
