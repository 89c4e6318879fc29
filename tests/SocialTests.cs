/*
 * These tests cover sharing to Twitter and Facebook. The Twitter keys come from the
 * BuildConfigAsset read through Resources.Load. Each post reports true or false through its
 * callback before the call returns, and Count tallies exact printed lines. NewScene rebuilds the
 * scene partway through a test so that a changed key takes effect.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class SocialTests : SceneTest
{
    [Fact]
    public void TwitterGetsTheAssetsKeysBeforeItsObjectsWakeAndKeepsOneCopy()
    {
        var manager = Find<TwitterManager>("Twitter");
        var asset = (BuildSettingAsset)Resources.Load("BuildConfigAsset");
        Assert.Equal("put-the-twitter-api-key-for-android-here", asset.twitterApiKeyAndroid);
        Assert.Equal(asset.twitterApiKeyAndroid, manager.twitterAgent.apiKeyAndroid);
        Assert.Equal(asset.twitterApiSecretAndroid, manager.twitterAgent.apiSecretAndroid);
        Assert.True(manager.twitterParent.activeInHierarchy);

        // Copying the Twitter parent gives a clone that is gone after one frame, while the
        // original survives, so only one copy is kept.
        var copy = Object.Instantiate(manager.twitterParent);
        Run("wait 0.02");
        Assert.True(copy == null);
        Assert.True(manager.twitterParent != null);
    }

    [Fact]
    public void PostToTwitterLogsInAndPostsTheMessageWithTheLinkEachTime()
    {
        var results = new List<bool>();
        // Two posts in a row print one login and two posted messages. Each message is the text, a
        // space, the link, '#' and digits.
        SocialShare.PostToTwitter("https://example.org/letters", "I traced an L", results.Add);
        SocialShare.PostToTwitter("https://example.org/letters", "I traced an L", results.Add);
        Assert.Equal(new[] { true, true }, results);
        var printed = Run();
        Assert.Equal(1, Count(printed, "TwitterSNSListener - OnUserLoggedIn() Fired."));
        Assert.Equal(2, Count(printed, "TwitterSNSListener - OnMessagePosted() Fired."));
        Assert.Matches("Twitter: posted \"I traced an L https://example.org/letters#\\d+\"", printed);
    }

    [Fact]
    public void PostToTwitterFailsWithoutAKeyAndRemovesItsHandlers()
    {
        var asset = (BuildSettingAsset)Resources.Load("BuildConfigAsset");
        var key = asset.twitterApiKeyAndroid;
        // Resources.Load caches the asset, so emptying the key here reaches the scene rebuilt
        // below. The finally block restores it because the cache outlives this test.
        asset.twitterApiKeyAndroid = "";
        try
        {
            NewScene();
            var results = new List<bool>();
            SocialShare.PostToTwitter("https://example.org/letters", "I traced an L", results.Add);
            Assert.Equal(new[] { false }, results);
            Find<TwitterManager>("Twitter").twitterAgent.apiKeyAndroid = key;
            SocialShare.PostToTwitter("https://example.org/letters", "I traced an L", r => { });
            // The key is set again and another post is made, yet results still holds a single
            // false. This shows the failed post's handler was removed and was not called again.
            Assert.Equal(new[] { false }, results);
        }
        finally
        {
            asset.twitterApiKeyAndroid = key;
        }
    }

    [Fact]
    public void PostToFacebookInitialisesAndLogsInOnlyOnce()
    {
        // FB's flags are static and survive earlier tests, so they are reset here; two posts
        // should then print the initialisation only once.
        typeof(FB).GetProperty("IsInitialized").SetValue(null, false);
        typeof(FB).GetProperty("IsLoggedIn").SetValue(null, false);
        var results = new List<bool>();
        SocialShare.PostToFacebook("https://example.org/letters", "Letters", "", "Trace letters", results.Add);
        SocialShare.PostToFacebook("https://example.org/letters", "Letters", "", "Trace letters", results.Add);
        Assert.Equal(new[] { true, true }, results);
        var printed = Run();
        Assert.Equal(1, Count(printed, "FB: initialised"));
        Assert.Equal(2, Count(printed, "FB: shared https://example.org/letters (Letters)"));
    }

    [Fact]
    public void PostToFacebookFailsForALinkThatIsNotHttp()
    {
        var results = new List<bool>();
        SocialShare.PostToFacebook("letters.html", "Letters", "", "Trace letters", results.Add);
        Assert.Equal(new[] { false }, results);
        // A null callback is accepted. The refused ftp link still prints the error instead of
        // throwing.
        SocialShare.PostToFacebook("ftp://example.org/letters", "Letters", "", "Trace letters", null);
        Assert.Contains("Unable to do the post to facebook", Run());
    }

    [Fact]
    public void TheShareButtonsPostTheSocialText()
    {
        Assert.Contains("Warning: Result of posting: True", Run("click Social BtnPostToTwitter"));
        Find<SocialShare>("Social").textToShare = "";
        // Once textToShare is emptied, the Facebook button logs False as its result.
        Assert.Contains("Warning: Result of posting: False", Run("click Social BtnPostToFacebook"));
    }
}
