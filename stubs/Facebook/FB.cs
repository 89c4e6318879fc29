// Stand-in for the Facebook SDK, a sign-in and social service (not its code): init and login are
// accepted at once, and a shared link is kept here instead of being posted.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Facebook
{
    public delegate void InitDelegate();

    public delegate void HideUnityDelegate(bool isGameShown);

    public delegate void FacebookDelegate(FBResult result);
}

public class FBResult
{
    public FBResult(string text, string error)
    {
        Text = text;
        Error = error;
    }

    public string Text { get; private set; }

    public string Error { get; private set; }
}

public static class FB
{
    private static readonly List<string> Posts = new List<string>();

    public static bool IsInitialized { get; private set; }

    public static bool IsLoggedIn { get; private set; }

    public static void Init(Facebook.InitDelegate onInitComplete, Facebook.HideUnityDelegate onHideUnity, string authResponse)
    {
        IsInitialized = true;
        Debug.Log("FB: initialised");
        onInitComplete?.Invoke();
    }

    public static void LogInWithReadPermissions(string scope, Facebook.FacebookDelegate callback)
    {
        IsLoggedIn = true;
        Debug.Log("FB: logged in with " + scope);
        callback?.Invoke(new FBResult("{\"logged_in\":true}", null));
    }

    /// <summary>
    /// Only an absolute http(s) link is shared; the result's text carries the post's id.
    /// </summary>
    public static void ShareLink(string link, string name, string description, string picture, Facebook.FacebookDelegate callback)
    {
        if (!Uri.TryCreate(link, UriKind.Absolute, out var uri) || (uri.Scheme != Uri.UriSchemeHttp && uri.Scheme != Uri.UriSchemeHttps))
        {
            callback?.Invoke(new FBResult(null, "not an http(s) link: " + link));
            return;
        }
        Posts.Add(link);
        Debug.Log("FB: shared " + link + " (" + name + ")");
        callback?.Invoke(new FBResult("{\"id\":\"post_" + Posts.Count + "\"}", null));
    }
}
