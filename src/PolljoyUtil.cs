/*
 * Starts a Polljoy session when this component wakes, unless GameSettings.polljoyInit is already
 * set, taking the key from the BuildConfigAsset resource. Show requests a poll for an action tag
 * and passes this component as the delegate, so the PJ* callbacks below receive the outcome. Those
 * callbacks only log, except PJPollIsReady, which also sets a static ready flag.
 */
using UnityEngine;
using System.Collections.Generic;

public class PolljoyUtil : MonoBehaviour,PolljoyDelegate
{
	private static bool isPollReadyToshow = false;
	
	void Awake () 
	{
		// The "as" cast gives null when the resource is missing or of another type, and the key is
		// read from it without a check.
		BuildSettingAsset configAsset = Resources.Load("BuildConfigAsset") as BuildSettingAsset;

		if(!GameSettings.polljoyInit)
			Polljoy.startSession (configAsset.polljoy_key);
	}

    void Start()
    {
        PJDebug.isDebug = true;
    }

    public void ResetPollProcess()
    {
        Polljoy.resetPollProcess();
    }

    public void Show(string actionTag)
    {
        // Set on every call, just before the request, so each Show asks with auto-show turned on.
        Polljoy.AutoShowPoll = true;
        // Passing this routes all PJ* callbacks to this instance; the user type is always sent as
        // a non-paying user.
        Polljoy.getPoll(null, 0, Polljoy.Session,PolljoyCore.getTimeSinceInstall(), PJUserType.PJNonPayUser, actionTag, this);
    }



    void Update()
    {
    }

    // PJ Delegations
    public void PJPollNotAvailable(PJResponseStatus status)
    {
        Debug.Log("PJPollNotAvailable " + status);
    }

    public void PJPollIsReady(List<PJPoll> polls)
    {
        Debug.Log("PollIsReady");

        foreach (PJPoll poll in polls)
        {
            Debug.Log(poll.PollId);
        }

        // The flag is static, so it is shared by every instance, and nothing shown here sets it
        // back to false.
        isPollReadyToshow = true;
    }
    
    //////////////////////
    public void PJPollWillShow(PJPoll poll)
    {
        Debug.Log("PollWillShow");
    }
    
    public void PJPollDidShow(PJPoll poll)
    {
        Debug.Log("PollDidShow");
    }
    
    public void PJPollWillDismiss(PJPoll poll)
    {
        Debug.Log("PollWillDismiss");
    }
    
    public void PJPollDidDismiss(PJPoll poll)
    {
        Debug.Log("PollDidDismiss");
    }
    
    public void PJPollDidResponded(PJPoll poll)
    {
        Debug.Log("PollDidResponded: " + poll.PollId);
        Debug.Log("callbackresponse: " + poll.Response);
    }
    
    public void PJPollDidSkipped(PJPoll poll)
    {
        Debug.Log("PollDidSkipped");
    }
    
    public bool PJShowCustomBackground(bool show)
    {
        // Always answers the custom-background query with false, whatever show is.
        return false;
    }
}
