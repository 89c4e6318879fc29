// Stand-in for the iOS native share sheet, a device (not its code): a post succeeds when its text
// is not empty, and its result goes to the matching event.
using System;
using UnityEngine;

public class ISN_Result
{
    public ISN_Result(bool succeeded)
    {
        IsSucceeded = succeeded;
    }

    public bool IsSucceeded { get; private set; }
}

public class IOSSocialManager
{
    public static readonly IOSSocialManager instance = new IOSSocialManager();

    public event Action<ISN_Result> OnFacebookPostResult = delegate { };

    public event Action<ISN_Result> OnTwitterPostResult = delegate { };

    public void FacebookPost(string text)
    {
        Debug.Log("iOS share sheet: Facebook post \"" + text + "\"");
        OnFacebookPostResult(new ISN_Result(!string.IsNullOrEmpty(text)));
    }

    public void TwitterPost(string text)
    {
        Debug.Log("iOS share sheet: Twitter post \"" + text + "\"");
        OnTwitterPostResult(new ISN_Result(!string.IsNullOrEmpty(text)));
    }
}
