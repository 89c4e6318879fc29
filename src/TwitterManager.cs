/*
 * On Awake, copies the Android Twitter API key and secret from the BuildConfigAsset resource into
 * the assigned twitterAgent, then activates twitterParent; both fields must be assigned
 * beforehand.
 */
using UnityEngine;

public class TwitterManager : MonoBehaviour {

    public GameObject twitterParent;

    #region Twitter
    public TwitterSNSAgent twitterAgent;
    #endregion
    
    // Use this for initialization
	void Awake() {
        InitTwitter();
	}
	
    void Start() {
	
	}

    // Update is called once per frame
    void Update() {

    }

    void InitTwitter()
    {
        BuildSettingAsset configAsset = Resources.Load("BuildConfigAsset") as BuildSettingAsset;
        twitterAgent.apiKeyAndroid = configAsset.twitterApiKeyAndroid;
        twitterAgent.apiSecretAndroid = configAsset.twitterApiSecretAndroid;
        // The parent is activated only after the keys are copied.
        twitterParent.SetActive(true);
    }
}
