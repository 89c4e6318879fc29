/*
 * Logs every TwitterSNSAgent event while enabled. Awake keeps a single retained copy of this
 * object through RetainGameObject and calls TwitterSNS.Instance(). OnEnable subscribes and
 * OnDisable unsubscribes the same fifteen static events, so the two lists must stay in step when
 * handlers are added or removed. Each handler writes to the log only when debug is true.
 */
using UnityEngine;
using System.Collections.Generic;

public class TwitterSNSListener : MonoBehaviour 
{
	/// <summary>
	/// Static, so it is shared by every copy, and passed by ref so RetainGameObject can update it.
	/// </summary>
	private static bool _instanceFound = false; // instance already created and initialised.
	public bool debug = true;

	private void Awake()
	{
		// Retain but do not allow multiple copies of gameObject
		TwitterSNSAgent.RetainGameObject(ref _instanceFound, gameObject);

		// The returned instance is discarded; the call is made only for its effect on first
		// access.
		TwitterSNS.Instance();
	}

	private void OnEnable()
	{
		// hook up to relevant TwitterSNSAgent events
		TwitterSNSAgent.OnUserLoggedIn += OnUserLoggedIn;
		// These are static events, so a handler left subscribed would still be invoked after this
		// object is disabled.
		TwitterSNSAgent.OnUserFailedToLogIn += OnUserFailedToLogIn;
		TwitterSNSAgent.OnUserLoggedOut += OnUserLoggedOut;
		TwitterSNSAgent.OnScreenShotPosted += OnScreenShotPosted;
		TwitterSNSAgent.OnFailedToPostScreenShot += OnFailedToPostScreenShot;
		TwitterSNSAgent.OnMessagePosted += OnMessagePosted;
		TwitterSNSAgent.OnFailedToPostMessage += OnFailedToPostMessage;
		TwitterSNSAgent.OnUserInfoArrived += OnUserInfoArrived;
		TwitterSNSAgent.OnFailedToGetUserInfo += OnFailedToGetUserInfo;
		TwitterSNSAgent.OnUserTimelineDataArrived += OnUserTimelineDataArrived;
		TwitterSNSAgent.OnFailedToGetUserTimelineData += OnFailedToGetUserTimelineData;
		TwitterSNSAgent.OnImagePosted += OnImagePosted;
		TwitterSNSAgent.OnFailedToPostImage += OnFailedToPostImage;
		TwitterSNSAgent.OnUserFollowed += OnUserFollowed;
		TwitterSNSAgent.OnFailedToFollowUser += OnFailedToFollowUser;		
	}

	private void OnDisable()
	{
		// unhook from relevant TwitterSNSAgent events
		TwitterSNSAgent.OnUserLoggedIn -= OnUserLoggedIn;
		// Each removal must match an addition in OnEnable, or that handler keeps firing.
		TwitterSNSAgent.OnUserFailedToLogIn -= OnUserFailedToLogIn;
		TwitterSNSAgent.OnUserLoggedOut -= OnUserLoggedOut;
		TwitterSNSAgent.OnScreenShotPosted -= OnScreenShotPosted;
		TwitterSNSAgent.OnFailedToPostScreenShot -= OnFailedToPostScreenShot;
		TwitterSNSAgent.OnMessagePosted -= OnMessagePosted;
		TwitterSNSAgent.OnFailedToPostMessage -= OnFailedToPostMessage;
		TwitterSNSAgent.OnUserInfoArrived -= OnUserInfoArrived;
		TwitterSNSAgent.OnFailedToGetUserInfo -= OnFailedToGetUserInfo;
		TwitterSNSAgent.OnUserTimelineDataArrived -= OnUserTimelineDataArrived;
		TwitterSNSAgent.OnFailedToGetUserTimelineData -= OnFailedToGetUserTimelineData;
		TwitterSNSAgent.OnImagePosted -= OnImagePosted;
		TwitterSNSAgent.OnFailedToPostImage -= OnFailedToPostImage;
		TwitterSNSAgent.OnUserFollowed -= OnUserFollowed;
		TwitterSNSAgent.OnFailedToFollowUser -= OnFailedToFollowUser;		
	}
	
	void OnUserLoggedIn() {
		// GetType() names the runtime type, so a subclass logs under its own name.
		if(debug) Debug.Log(GetType().ToString() + " - OnUserLoggedIn() Fired.");
	}
	
	void OnUserFailedToLogIn(string err) {
		if(debug) Debug.Log(GetType().ToString() + " - OnUserFailedToLogIn() Fired. Error: " + err);
	}
	
	void OnUserLoggedOut() {
		if(debug) Debug.Log(GetType().ToString() + " - OnUserLoggedOut() Fired.");
	}
	
	void OnScreenShotPosted() {
		if(debug) Debug.Log(GetType().ToString() + " - OnScreenShotPosted() Fired.");
	}
	
	void OnFailedToPostScreenShot(string err) {
		if(debug) Debug.Log(GetType().ToString() + " - OnFailedToPostScreenShot() Fired. Error: " + err);
	}

	void OnImagePosted() {
		if(debug) Debug.Log(GetType().ToString() + " - OnImagePosted() Fired.");
	}
	
	void OnFailedToPostImage(string err) {
		if(debug) Debug.Log(GetType().ToString() + " - OnFailedToPostImage() Fired. Error: " + err);
	}

	void OnMessagePosted() {
		if(debug) Debug.Log(GetType().ToString() + " - OnMessagePosted() Fired.");
	}
	
	void OnFailedToPostMessage(string err) {
		if(debug) Debug.Log(GetType().ToString() + " - OnFailedToPostMessage() Fired. Error: " + err);
	}
	
	void OnUserTimelineDataArrived(List<TwitterTimelineStatus> statuses) {
		if(debug) {
			Debug.Log(GetType().ToString() + " - OnUserTimelineDataArrived() Fired.");
			// A null list logs only the header line; each status logs its index, id, creation date
			// and text.
			if (statuses != null) {
				for(int i=0; i<statuses.Count; i++) {
					Debug.Log("StatusInfo[" + i + "]: id -> " + statuses[i].id + ", dateCreated -> " + statuses[i].dateCreated + ", text -> " + statuses[i].text);
				}
			}
		}
	}
	
	void OnFailedToGetUserTimelineData(string err) {
		if(debug) Debug.Log(GetType().ToString() + " - OnFailedToGetUserTimelineData() Fired. Error: " + err);
	}
	
	void OnUserInfoArrived(TwitterUserInfo userInfo) {
		// Logs only the id and screen name of the arrived user info.
		if(debug) Debug.Log(GetType().ToString() + " - OnUserInfoArrived Fired. id -> " + userInfo.id + ", screenName -> " + userInfo.screenName);
	}
	
	void OnFailedToGetUserInfo(string err) {
		if(debug) Debug.Log(GetType().ToString() + " - OnFailedToGetUserInfo() Fired. Error: " + err);
	}

	void OnUserFollowed(string userScreenName) {
		if(debug) Debug.Log(GetType().ToString() + " - OnUserFollowed() Fired. userScreenName: " + userScreenName);
	}
	
	void OnFailedToFollowUser(string userScreenName, string err) {
		// A failed follow reports both the screen name and the error.
		if(debug) Debug.Log(GetType().ToString() + " - OnFailedToFollowUser() Fired. userScreenName -> " + userScreenName + ", Error -> " + err);
	}
}
