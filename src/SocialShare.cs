/*
 * Posts text or links to Facebook and Twitter. The instance members wrap IOSSocialManager: the
 * button handlers post textToShare, and the component listens for post results only while it is
 * enabled. The static PostToTwitter and PostToFacebook stand alone. Twitter subscribes one-shot
 * handlers, while Facebook chains initialisation, login and sharing. Both report the outcome
 * through a bool callback.
 */
using UnityEngine;

public class SocialShare : MonoBehaviour
{
    /// <summary>
    /// The text that the share buttons post.
    /// </summary>
    public string textToShare;

    void OnEnable()
        {
            // These additions are matched one-for-one by the removals in OnDisable, so a disabled
            // component stops receiving results.
            IOSSocialManager.instance.OnFacebookPostResult += PostingResult;
            IOSSocialManager.instance.OnTwitterPostResult += PostingResult;
        }

    void Update()
    {
    }

    void OnDisable()
    {
        // Any exception raised while unsubscribing is swallowed, so disabling this component never
        // throws from here.
        try
        {
            IOSSocialManager.instance.OnFacebookPostResult -= PostingResult;
            IOSSocialManager.instance.OnTwitterPostResult -= PostingResult;
        }
        catch (System.Exception)
        {

        }
    }

    void PostingResult(ISN_Result result)
    {
        Debug.LogWarning("Result of posting: " + result.IsSucceeded);
    }

    public void BtnPostToFacebook()
    {
        IOSSocialManager.instance.FacebookPost(textToShare);
    }

    public void BtnPostToTwitter()
    {
        IOSSocialManager.instance.TwitterPost(textToShare);
    }

    public static void PostToTwitter(string link, string message, System.Action<bool> result)
    {
        // The handlers are declared as null first so each lambda can refer to all three, itself
        // included, when it removes them.
        TwitterSNSAgent.OnMessagePosted_Delegate postDelegateSuccess = null;
        TwitterSNSAgent.OnFailedToPostMessage_Delegate postDelegateFailed = null;
        TwitterSNSAgent.OnUserFailedToLogIn_Delegate loginDelegateFailed = null;

        // Whichever of the three events fires first removes all three handlers, so result is
        // invoked once per call.
        postDelegateSuccess = () =>
        {
            TwitterSNSAgent.OnMessagePosted -= postDelegateSuccess;
            TwitterSNSAgent.OnFailedToPostMessage -= postDelegateFailed;
            TwitterSNSAgent.OnUserFailedToLogIn -= loginDelegateFailed;
            result(true);
        };

        postDelegateFailed = (string err) =>
        {
            TwitterSNSAgent.OnMessagePosted -= postDelegateSuccess;
            TwitterSNSAgent.OnFailedToPostMessage -= postDelegateFailed;
            TwitterSNSAgent.OnUserFailedToLogIn -= loginDelegateFailed;
            Debug.Log(err);
            result(false);
        };

        // A failed login ends the attempt the same way as a failed post, reporting false.
        loginDelegateFailed = (string err) =>
        {
            TwitterSNSAgent.OnMessagePosted -= postDelegateSuccess;
            TwitterSNSAgent.OnFailedToPostMessage -= postDelegateFailed;
            TwitterSNSAgent.OnUserFailedToLogIn -= loginDelegateFailed;
            Debug.Log(err);
            result(false);
        };

        TwitterSNSAgent.OnMessagePosted += postDelegateSuccess;
        TwitterSNSAgent.OnFailedToPostMessage += postDelegateFailed;
        TwitterSNSAgent.OnUserFailedToLogIn += loginDelegateFailed;

        // Random.Range with ints excludes its upper bound, so the suffix runs from 1 to
        // int.MaxValue - 1; for example link "x" becomes "x#48213".
        string text = link + "#" + UnityEngine.Random.Range(1, int.MaxValue).ToString();
        TwitterSNS.Instance().PostMessage(message, text);
    }

    public static void PostToFacebook(string link, string linkName, string linkCaption, string linkDescription, System.Action<bool> result)
    {

        var doPostFunc = (System.Action)(() =>
        {
            Facebook.FacebookDelegate postFunc = (FBResult r) =>
            {
                Debug.LogWarning("Result of post = " + r.Text);

                // A null or empty Error counts as success unless the response text contains both
                // "cancelled" and "true", which is reported as false.
                if (r.Error == null || r.Error == string.Empty)
                {
                    if (r.Text != null && r.Text.Contains("cancelled") && r.Text.Contains("true"))
                    {
                        if (result != null)
                            result(false);
                    }
                    else if (result != null)
                        result(true);
                }
                else
                {
                    Debug.LogWarning("Unable to do the post to facebook. Error: " + r.Error);
                    if (result != null)
                        result(false);
                }
            };
            FB.ShareLink(link, linkName, linkDescription, string.Empty, postFunc);
        });

        // Logs in only when needed, and after the login callback it checks FB.IsLoggedIn again
        // instead of reading the login result.
        var checkLoggedFunc = (System.Action)(() =>
        {
            if (!FB.IsLoggedIn)
            {
                FB.LogInWithReadPermissions("email,user_birthday", (FBResult r) =>
                {
                    if (FB.IsLoggedIn)
                    {
                        doPostFunc();
                    }
                    else if (result != null)
                        result(false);
                });
            }
            else
            {
                doPostFunc();
            }
        });

        var initFunc = (Facebook.InitDelegate)(() =>
        {
            checkLoggedFunc();
        });

        // When not initialised, the login check runs from the Init callback, so the order is
        // always init, then login check, then share.
        if (!FB.IsInitialized)
        {
            FB.Init(initFunc, null, null);
        }
        else
        {
            checkLoggedFunc();
        }
    }

}
