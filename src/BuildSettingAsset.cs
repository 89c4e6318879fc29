using UnityEngine;

/// <summary>
/// The build's settings, read from Resources/BuildConfigAsset.
/// </summary>
public class BuildSettingAsset : ScriptableObject
{
    public string twitterApiKeyAndroid;
    public string twitterApiSecretAndroid;
    public string polljoy_key;
}
