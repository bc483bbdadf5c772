/*
 * Wraps the Chartboost rewarded-video and More Apps callbacks for a Unity scene. It caches and
 * shows rewarded videos, writes each callback's name to ScoreScript's debug text, and resumes play
 * through ScoreScript.doContinueGame when a video is closed or completed or More Apps is closed.
 * Static flags, shared with other code, coordinate caching and the AdMob fallback: a failed load
 * can raise showAdmob and ask AdmobLorsaVik to force an ad. Handlers are attached in OnEnable and
 * detached in OnDisable, and the expected order of calls is cacheVideoRewarded, the SDK's cache
 * callbacks, then showVideoRewarded.
 */
using UnityEngine;

public class ChartboostLorsaVik : MonoBehaviour
{
    /// <summary>
    /// Cleared before each show and set when a video completes.
    /// </summary>
    private static bool watchedVideo = false;
    /// <summary>
    /// Raised each time the AdMob fallback is forced, and cleared by each cacheVideoRewarded call
    /// that goes on to request a video.
    /// </summary>
    public static bool showAdmob = false;
    /// <summary>
    /// Gates the fallback in didFailToLoadRewardedVideo; this class only ever clears it, so setting
    /// it true is left to other code.
    /// </summary>
    public static bool allowedToShowAd = false;
    /// <summary>
    /// Set by a failed load and cleared by a successful cache; while it is true, cacheVideoRewarded
    /// requests again even though cachedVideoRewarded is set.
    /// </summary>
    public static bool cacheFailed = false;

    /// <summary>
    /// True from the moment a cache is requested until showVideoRewarded runs, so it marks a
    /// request in flight as well as a finished cache.
    /// </summary>
    private static bool cachedVideoRewarded = false;

    /// <summary>
    /// Running count of load failures that happened while allowedToShowAd was true, sent as the
    /// analytics event value, so the first such failure logs 1.
    /// </summary>
    private int watchVideoFailed = 0;

    public GoogleAnalyticsV3 googleAnalytics;

    /// <summary>
    /// Running count of completed videos, sent as the analytics event value.
    /// </summary>
    private int watchVideoCompletedCount = 0;

    /// <summary>
    /// This will cache a video so that it can be shown later
    /// </summary>
    public void cacheVideoRewarded()
    {
        // With cached=true and failed=false, a request is pending or done, so the method returns;
        // with cached=false, or with both flags true after a failure, it requests a video.
        if (cachedVideoRewarded && !cacheFailed)
        {
            return;
        }
        // Set before the SDK replies, so repeated calls while a request is pending do not queue
        // duplicate cache requests.
        cachedVideoRewarded = true;
        // A new attempt starts with the fallback off and with no permission to fall back until
        // other code grants it.
        showAdmob = false;
        allowedToShowAd = false;
        ChartboostSDK.Chartboost.cacheRewardedVideo(ChartboostSDK.CBLocation.GameScreen);
    }

    /// <summary>
    /// Shows video rewarded.
    /// </summary>
    public void showVideoRewarded()
    {
        // Clearing this makes the next cacheVideoRewarded call request a fresh video instead of
        // returning early.
        cachedVideoRewarded = false;
        watchedVideo = false;
        ChartboostSDK.Chartboost.showRewardedVideo(ChartboostSDK.CBLocation.GameScreen);
    }

    void didFailToLoadRewardedVideo(ChartboostSDK.CBLocation location, ChartboostSDK.CBImpressionError error)
    {
        ScoreScript.getInstance().debugText.GetComponent<UnityEngine.UI.Text>().text = "didFailToLoadRewardedVideo";
        // The failure becomes an AdMob ad only when other code has allowed an ad; otherwise it is
        // just recorded.
        if (allowedToShowAd)
        {
            ScoreScript.getInstance().debugText.GetComponent<UnityEngine.UI.Text>().text = "didFailToLoadRewardedVideo forceshowAd";

            watchVideoFailed++;
            googleAnalytics.LogEvent("Monetise", "watchVideoFailed", "watchVideoFailed", watchVideoFailed);
            showAdmob = true;
            AdmobLorsaVik.getInstance().forceShowAd();
        }
        // Recorded in both branches, so the next cacheVideoRewarded call retries even though
        // cachedVideoRewarded is still true.
        cacheFailed = true;
    }

    void didDismissRewardedVideo(ChartboostSDK.CBLocation location)
    {
        Debug.Log("didDismissRewardedVideo: " + location);
        // Appends to the debug text with +=, while the other handlers replace it.
        ScoreScript.getInstance().debugText.GetComponent<UnityEngine.UI.Text>().text += "didDismissRewardedVideo";
    }

    void didCloseRewardedVideo(ChartboostSDK.CBLocation location)
    {
        Debug.Log("didCloseRewardedVideo: " + location);
        ScoreScript.getInstance().debugText.GetComponent<UnityEngine.UI.Text>().text = "didCloseRewardedVideo";


        // Play resumes on close whether or not the video finished; didCompleteRewardedVideo also
        // calls doContinueGame, so a video that completes and then closes calls it twice.
        ScoreScript.getInstance().doContinueGame();
            
    }

    void didClickRewardedVideo(ChartboostSDK.CBLocation location)
    {
        Debug.Log("didClickRewardedVideo: " + location);
        ScoreScript.getInstance().debugText.GetComponent<UnityEngine.UI.Text>().text = "didClickRewardedVideo";
    }

    void didCacheRewardedVideo(ChartboostSDK.CBLocation location)
    {
        cachedVideoRewarded = true;
        // Marks the cache as good, so cacheVideoRewarded returns early until showVideoRewarded
        // clears cachedVideoRewarded.
        cacheFailed = false;
        Debug.Log("didCacheRewardedVideo: " + location);
        ScoreScript.getInstance().debugText.GetComponent<UnityEngine.UI.Text>().text = "didCacheRewardedVideo";
    }

    bool shouldDisplayRewardedVideo(ChartboostSDK.CBLocation location)
    {
        Debug.Log("shouldDisplayRewardedVideo: " + location);
        ScoreScript.getInstance().debugText.GetComponent<UnityEngine.UI.Text>().text = "shouldDisplayRewardedVideo";
        // Always lets the SDK display the video.
        return true;
    }

    void didCompleteRewardedVideo(ChartboostSDK.CBLocation location, int reward)
    {
        watchVideoCompletedCount++;
        googleAnalytics.LogEvent("Monetise", "watchVideoCompleted", "watchVideoCompleted", watchVideoCompletedCount);
        Debug.Log(string.Format("didCompleteRewardedVideo: reward {0} at location {1}", reward, location));

        // Set only here, after the completion event is logged.
        watchedVideo = true;

        ScoreScript.getInstance().debugText.GetComponent<UnityEngine.UI.Text>().text = "didCompleteRewardedVideo";
        ScoreScript.getInstance().doContinueGame();
        
    }

    void didDisplayRewardedVideo(ChartboostSDK.CBLocation location)
    {
        Debug.Log("didDisplayRewardedVideo: " + location);
        ScoreScript.getInstance().debugText.GetComponent<UnityEngine.UI.Text>().text = "didDisplayRewardedVideo";
    }

    // Listen to events involving rewarded videos.
    void OnEnable()
    {
        // Each handler attached here is detached in OnDisable; when adding one, add it to both
        // lists so no subscription outlives the enabled object.
        ChartboostSDK.Chartboost.didFailToRecordClick += didFailToRecordClick;
        ChartboostSDK.Chartboost.didFailToLoadRewardedVideo += didFailToLoadRewardedVideo;
        ChartboostSDK.Chartboost.didDismissRewardedVideo += didDismissRewardedVideo;
        ChartboostSDK.Chartboost.didCloseRewardedVideo += didCloseRewardedVideo;
        ChartboostSDK.Chartboost.didClickRewardedVideo += didClickRewardedVideo;
        ChartboostSDK.Chartboost.didCacheRewardedVideo += didCacheRewardedVideo;
        ChartboostSDK.Chartboost.shouldDisplayRewardedVideo += shouldDisplayRewardedVideo;

        ChartboostSDK.Chartboost.didCompleteRewardedVideo += didCompleteRewardedVideo;
        ChartboostSDK.Chartboost.didDisplayRewardedVideo += didDisplayRewardedVideo;
        ChartboostSDK.Chartboost.didCacheMoreApps += didCacheMoreApps;
        ChartboostSDK.Chartboost.didCloseMoreApps += didCloseMoreApp;
        ChartboostSDK.Chartboost.didFailToLoadMoreApps += didFailToLoadMoreApps;
        ChartboostSDK.Chartboost.didDisplayMoreApps += didDisplayMoreApps;
        ChartboostSDK.Chartboost.didDismissMoreApps += didDismissMoreApps;
        ChartboostSDK.Chartboost.didPauseClickForConfirmation += didPauseClickForConfirmation;
        ChartboostSDK.Chartboost.willDisplayVideo += willDisplayVideo;
    }

    // Remove event handlers
    void OnDisable()
    {
        ChartboostSDK.Chartboost.didFailToRecordClick -= didFailToRecordClick;
        ChartboostSDK.Chartboost.didFailToLoadRewardedVideo -= didFailToLoadRewardedVideo;
        ChartboostSDK.Chartboost.didDismissRewardedVideo -= didDismissRewardedVideo;
        ChartboostSDK.Chartboost.didCloseRewardedVideo -= didCloseRewardedVideo;
        ChartboostSDK.Chartboost.didClickRewardedVideo -= didClickRewardedVideo;
        ChartboostSDK.Chartboost.didCacheRewardedVideo -= didCacheRewardedVideo;
        ChartboostSDK.Chartboost.shouldDisplayRewardedVideo -= shouldDisplayRewardedVideo;
        ChartboostSDK.Chartboost.didCompleteRewardedVideo -= didCompleteRewardedVideo;
        ChartboostSDK.Chartboost.didDisplayRewardedVideo -= didDisplayRewardedVideo;
        ChartboostSDK.Chartboost.didCacheMoreApps -= didCacheMoreApps;
        ChartboostSDK.Chartboost.didCloseMoreApps -= didCloseMoreApp;
        ChartboostSDK.Chartboost.didFailToLoadMoreApps -= didFailToLoadMoreApps;
        ChartboostSDK.Chartboost.didDisplayMoreApps -= didDisplayMoreApps;
        ChartboostSDK.Chartboost.didDismissMoreApps -= didDismissMoreApps;
        ChartboostSDK.Chartboost.didPauseClickForConfirmation -= didPauseClickForConfirmation;
        ChartboostSDK.Chartboost.willDisplayVideo -= willDisplayVideo;
    }

    /// <summary>
    /// More Apps didClose.
    /// </summary>
    /// <param name="location">Location.</param>
    void didCloseMoreApp(ChartboostSDK.CBLocation location)
    {
        Debug.Log("didCloseMoreApp: " + location);
        ScoreScript.getInstance().debugText.GetComponent<UnityEngine.UI.Text>().text = "didCloseMoreApp";
        ScoreScript.getInstance().doContinueGame();
    }

    void didFailToLoadMoreApps(ChartboostSDK.CBLocation location, ChartboostSDK.CBImpressionError error)
    {
        Debug.Log("didFailToLoadMoreApps: " + location);
        ScoreScript.getInstance().debugText.GetComponent<UnityEngine.UI.Text>().text = "didFailToLoadMoreApps";
  
            
		// Unlike the rewarded-video failure, this fallback is not gated by allowedToShowAd and
		// fires on every More Apps load failure.
		showAdmob = true;
        AdmobLorsaVik.getInstance().forceShowAd();
    }
   
    void didCacheMoreApps(ChartboostSDK.CBLocation location)
    {
        Debug.Log("didCacheMoreApps: " + location);
        ScoreScript.getInstance().debugText.GetComponent<UnityEngine.UI.Text>().text = "didCacheMoreApps";
    }

    void didDisplayMoreApps(ChartboostSDK.CBLocation location)
    {
        Debug.Log("didDisplayMoreApps: " + location);
        ScoreScript.getInstance().debugText.GetComponent<UnityEngine.UI.Text>().text = "didDisplayMoreApps";
    }

    void didDismissMoreApps(ChartboostSDK.CBLocation location)
    {
        Debug.Log("didDismissMoreApps: " + location);
        ScoreScript.getInstance().debugText.GetComponent<UnityEngine.UI.Text>().text = "didDismissMoreApps";
    }

    void didFailToRecordClick(ChartboostSDK.CBLocation location, ChartboostSDK.CBImpressionError error)
    {
        Debug.Log(string.Format("didFailToRecordClick: {0} at location: {1}", error, location));
    }

    void didPauseClickForConfirmation() { Debug.Log("didPauseClickForConfirmation called"); }

    void willDisplayVideo(ChartboostSDK.CBLocation location)
    {
        Debug.Log("willDisplayVideo: " + location);
    }

    private static ChartboostLorsaVik instance = null;
    //sets the instance and returns 
    public static ChartboostLorsaVik getInstance()
    {
        // Creates the shared instance on the first call and returns the same one on every later
        // call.
        if (instance == null) { instance = new ChartboostLorsaVik(); }
        return instance;
    }


}
