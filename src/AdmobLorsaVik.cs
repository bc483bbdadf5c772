/*
 * Shows AdMob interstitials and feeds their outcome back into the game through ScoreScript,
 * logging each step to analytics and the debug text. One static interstitial is shared: preloadAd
 * replaces it with a freshly loading one, showAd displays it on every third preload count, and
 * forceShowAd displays it at once or falls back to continuing the game. When
 * ChartboostLorsaVik.showAdmob is set, closing the ad continues the game and a load failure ends
 * it. Start must run first, since it sets instance and creates the interstitial.
 */
using UnityEngine;
using GoogleMobileAds;
using GoogleMobileAds.Api;

public class AdmobLorsaVik : MonoBehaviour {
	private static InterstitialAd interstitial;
	public static bool cacheFailed=false;
	public GoogleAnalyticsV3 googleAnalytics;
	
	/// <summary>
	/// Incremented by every preloadAd call, including skipped ones; showAd reads it modulo 3.
	/// </summary>
	private static int showAdCount=0;
	
	static bool preloadedAdmob = false;
	
	int forceShowAdCount=0;
	/// <summary>
	/// Cleared by forceShowAd after Show and set by the opened or closed handlers; the timeout
	/// checks it.
	/// </summary>
	bool adOpenSuccess = false;
	
	static AdmobLorsaVik instance = null;
	
	public static AdmobLorsaVik getInstance(){
		if (instance == null) {
			instance = new AdmobLorsaVik();		
		}
		return instance;
	}
	
	void Start()
	{
		instance = this;
		
		createInterstitial();
		googleAnalytics.LogEvent ("Monetise", "InitAdmob", "InitAdmob", 0);
		
	}

	/// <summary>
	/// A new interstitial with every handler hooked, for Start and for each preload.
	/// </summary>
	void createInterstitial()
	{
		interstitial = new InterstitialAd("YOUR_ADMOB_INTERSTITIAL_UNIT_ID");
		interstitial.AdLoaded += HandleAdLoaded;
		interstitial.AdOpened += HandleAdOpened;
		interstitial.AdClosing += HandleAdClosing;
		interstitial.AdClosed += HandleAdClosed;
		interstitial.AdLeftApplication += HandleAdLeftApplication;
		interstitial.AdFailedToLoad += AdFailedToLoadHandler;
	}

	public bool hasAd(){
		if (interstitial == null) {
			return false;
		}
		return interstitial.IsLoaded();
	}
	
	
	void HandleAdLoaded(object sender, System.EventArgs args)
	{
		print("HandleAdLoaded");
		cacheFailed=false;
		ScoreScript.getInstance().debugText.GetComponent<UnityEngine.UI.Text>().text="Admob: HandleAdLoaded";
		googleAnalytics.LogEvent ("Monetise", "AdmobFullPreloaded", "AdmobFullPreloaded", 0);
	}

	void HandleAdOpened(object sender, System.EventArgs args)
	{
		print("HandleAdOpened");
		adOpenSuccess = true;
		ScoreScript.getInstance().debugText.GetComponent<UnityEngine.UI.Text>().text="Admob: HandleAdOpened";
		googleAnalytics.LogEvent ("Monetise", "AdmobFullOpened", "AdmobFullOpened", 0);
	}
	void HandleAdClosing (object sender, System.EventArgs args)
	{
		print("HandleAdClosing");
		ScoreScript.getInstance().debugText.GetComponent<UnityEngine.UI.Text>().text="Admob: HandleAdClosing";
		googleAnalytics.LogEvent ("Monetise", "AdmobHandleAdClosing", "AdmobHandleAdClosing", 0);
	}

	void HandleAdClosed(object sender, System.EventArgs args)
	{

		interstitial.Destroy ();
		// Also set on close so a timeout still pending from forceShowAd leaves the game alone.
		adOpenSuccess = true;//防止被自动关闭
		if(ChartboostLorsaVik.showAdmob){
			ScoreScript.getInstance().doContinueGame();	
		}
	}
	
	void HandleAdLeftApplication(object sender, System.EventArgs args)
	{
		print("HandleAdLeftApplication");
		ScoreScript.getInstance().debugText.GetComponent<UnityEngine.UI.Text>().text="Admob: HandleAdLeftApplication";
		googleAnalytics.LogEvent ("Monetise", "AdmobTouched", "AdmobTouched", 0);
	}
	void AdFailedToLoadHandler(object sender,AdFailedToLoadEventArgs args){	
		// Stays true until a later ad loads.
		cacheFailed = true;
		print ("AdFailedToLoadHandler"+args.Message);
		ScoreScript.getInstance().debugText.GetComponent<UnityEngine.UI.Text>().text="Admob: AdFailedToLoadHandler";
		if(ChartboostLorsaVik.showAdmob){
			ScoreScript.getInstance().doGameOver();
		}
		googleAnalytics.LogEvent ("Monetise", "Admob:AdFailedToLoadHandler", "Admob:AdFailedToLoadHandler", 0);
	}
	
	public void preloadAd()
	{
		showAdCount++;
		
		// Later calls only bump the counter; a new request is made only after showAd or
		// forceShowAd clears the flag.
		if (preloadedAdmob) {
			return;
		}
		if(ScoreScript.getInstance().debugText != null) {
			ScoreScript.getInstance().debugText.GetComponent<UnityEngine.UI.Text>().text="Admob: preloadAd";
		}
		
		preloadedAdmob = true;
		

		if(interstitial!=null){
			// Unhooked first so the discarded ad can no longer reach HandleAdClosed and continue
			// the game.
			interstitial.AdClosed -= HandleAdClosed;
			interstitial.Destroy ();

		}
		createInterstitial();
		AdRequest request = new AdRequest.Builder ().Build ();
		interstitial.LoadAd(request);
	}
	
	public void forceShowAd()
	{
		// Nothing is shown, counted or continued while a Chartboost view is on screen.
		if (ChartboostSDK.Chartboost.isAnyViewVisible ()) {
			return;		
		}
		
		forceShowAdCount++;
		ScoreScript.getInstance().debugText.GetComponent<UnityEngine.UI.Text>().text="forceShowAd";
		
		preloadedAdmob = false;
		if (interstitial != null && interstitial.IsLoaded()) {
			ChartboostLorsaVik.showAdmob = true;
			interstitial.Show();
			adOpenSuccess = false;
			// If no open event arrives within 10 seconds, autoContinueGameIfTimeOut resumes the
			// game and destroys the ad.
			Invoke("autoContinueGameIfTimeOut",10.0f);
			ScoreScript.getInstance().debugText.GetComponent<UnityEngine.UI.Text>().text="forceShowAd: loaded";
			googleAnalytics.LogEvent ("Monetise", "showAdmobWhenVideoFailedToLoad", "showAdmobWhenVideoFailedToLoad", 0);
			
		} else {
			print("Ad not ready!");
			ScoreScript.getInstance().debugText.GetComponent<UnityEngine.UI.Text>().text="Admob: Ad not ready!";
			// With no ad ready the game continues at once instead of waiting.
			ScoreScript.getInstance().doContinueGame();
			googleAnalytics.LogEvent ("Monetise", "showAdmobFail", "showAdmobFail", 0);
		}
	}
	void autoContinueGameIfTimeOut(){
		if (!adOpenSuccess) {		
			ScoreScript.getInstance().doContinueGame();
			interstitial.Destroy ();	
		}
	}
	
	
	public void showAd()
	{
		// Shows only when the preload count is a multiple of 3: counts 0, 3 and 6 pass, while 1,
		// 2, 4 and 5 return with the preloaded flag left set.
		if(showAdCount%3>0){
			return;
		}
		
		preloadedAdmob = false;
		if (interstitial != null && interstitial.IsLoaded()) {
			interstitial.Show();
			googleAnalytics.LogEvent ("Monetise", "showAdmob", "showAdmob", 0);
		} else {
			print("Ad not ready!");
			ScoreScript.getInstance().debugText.GetComponent<UnityEngine.UI.Text>().text="Admob: Showad but Ad not ready!";
			googleAnalytics.LogEvent ("Monetise", "showAdmobFail", "showAdmobFail", 0);
		}
	}
}
