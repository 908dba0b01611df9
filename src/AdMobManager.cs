using System;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.Events;



[System.Serializable]
public class RewardVideoEvent : UnityEvent
{
	// Nothing required in this IMPL	
}

[System.Serializable]
public class RewardVideoReadyEvent : UnityEvent
{	
}

[System.Serializable]
public class RewardVideoNotReadyEvent : UnityEvent
{	
}

public class AdMobManager : MonoBehaviour
{
	public AdmobSettings _AdmobSettings;

	// INTER
	private static InterstitialAd interstitial;
	private bool requestingInterstitial = false;

	// REWARD VIDEO
	private bool initCalled = false;
	private bool requestingRewardVideo = false;

	public RewardVideoEvent RewardVideoWatchedSuccessfully;
	public RewardVideoReadyEvent RewardVideoReadyEventListeners;
	public RewardVideoNotReadyEvent RewardVideoNotReadyEventListeners;

	void Awake()
	{
		InitAdMob();
	}

	public void InitAdMob()
	{
		//Already called
		if (initCalled)
			return;

		RewardVideoNotReadyEventListeners.Invoke();
 	

		//Init flag
		initCalled = true;

		//Init
		InitRewardVideo();
		RequestFullPageAd();
	}

	public void ShowRewardVideo()
	{
		RewardBasedVideoAd rewardBasedVideo = RewardBasedVideoAd.Instance;
	


		if (!rewardBasedVideo.IsLoaded()) {
			RequestRewardBasedVideo ();
			return;
		}

		RewardVideoNotReadyEventListeners.Invoke();
		rewardBasedVideo.Show();
	}

	public void ShowFullPageAd()
	{
		

		if (interstitial == null || !interstitial.IsLoaded())
		{
			RequestFullPageAd();
			return;
		}
	

		interstitial.Show();
	
	}

	//***** INIT *****//

	//REWARD VIDEO
	private void InitRewardVideo()
	{
		//Get singleton reward based video ad reference.
		RewardBasedVideoAd rewardBasedVideo = RewardBasedVideoAd.Instance;


		//Reward events
		rewardBasedVideo.OnAdLoaded += Event_RewardVideoLoaded;
		rewardBasedVideo.OnAdRewarded += Event_RewardVideoRewarded;
		rewardBasedVideo.OnAdClosed += Event_RewardVideoClosed;
		rewardBasedVideo.OnAdFailedToLoad += Event_RewardVideoLoadError;

		//Load reward based video ad
		RequestRewardBasedVideo();
	}


	private void RequestFullPageAd()
	{
		//Already requested
		if (interstitial != null && interstitial.IsLoaded())
		{
		
			return;
		}

		if (requestingInterstitial)
		{
			
			return;
		}

		requestingInterstitial = true;

		if (interstitial == null)
		{
			#if UNITY_ANDROID
				string adUnitId = _AdmobSettings.fullpageAdAndroidId;
			#elif UNITY_IOS
				string adUnitId = _AdmobSettings.fullpageAdiOsId;
			#else
				string adUnitId = _AdmobSettings.fullpageAdAndroidId;
			#endif

			interstitial = new InterstitialAd(adUnitId);

			// Called when the ad is closed.
			interstitial.OnAdClosed += Event_FullPageAdClosed;
			// Called when the ad cannot be loaded.
			interstitial.OnAdFailedToLoad += Event_FullPageAdLoadError;
			// Called when an ad is loaded.
			interstitial.OnAdLoaded += Event_FullPageAdLoaded;
			// Called when the ad is opening over the current app.
			interstitial.OnAdOpening += Event_FullPageAdOpened;
		}

		AdRequest request;
		AdRequest.Builder requestBuilder = new AdRequest.Builder();
		if(_AdmobSettings.ThisIsATestDevice)
		requestBuilder.AddTestDevice(_AdmobSettings.DeviceId);

		request = requestBuilder.Build();
		interstitial.LoadAd(request);
	}

    private void OnDestroy()
	    {
		if (!initCalled)
			return;

		//Get singleton reward based video ad reference.
		RewardBasedVideoAd rewardBasedVideo = RewardBasedVideoAd.Instance;


		//Reward events
		rewardBasedVideo.OnAdLoaded -= Event_RewardVideoLoaded;
		rewardBasedVideo.OnAdRewarded -= Event_RewardVideoRewarded;
		rewardBasedVideo.OnAdClosed -= Event_RewardVideoClosed;
		rewardBasedVideo.OnAdFailedToLoad -= Event_RewardVideoLoadError;	

		//Release the interstitial, whose events call this manager
		if (interstitial != null)
		{
			interstitial.Destroy();
			interstitial = null;
		}
	}
		


	public void RequestRewardBasedVideo()
	{
		//Get singleton reward based video ad reference.
		RewardBasedVideoAd rewardBasedVideo = RewardBasedVideoAd.Instance;

		//Already loaded
		if (rewardBasedVideo.IsLoaded())
		{
			return;
		}

		//Already (being) requested
		if (requestingRewardVideo)
		{
			return;
		}

		requestingRewardVideo = true;

		#if UNITY_ANDROID
			string adUnitId = _AdmobSettings.rewardVideoAndroidId;
		#elif UNITY_IOS
			string adUnitId = _AdmobSettings.rewardVideoiOsId;
		#else
			string adUnitId = _AdmobSettings.rewardVideoAndroidId;
		#endif


		// Create an empty ad request.
		AdRequest request;
		AdRequest.Builder requestBuilder = new AdRequest.Builder();
		if(_AdmobSettings.ThisIsATestDevice)
			requestBuilder.AddTestDevice(_AdmobSettings.DeviceId);

		request = requestBuilder.Build();

		// Load the rewarded video ad with our request.
		rewardBasedVideo.LoadAd(request, adUnitId);
	}


	//REWARD VIDEO LISTENERS
	public void Event_RewardVideoLoaded(object sender, EventArgs e)
	{
		Debug.Log("Reward video yüklendi");

		requestingRewardVideo = false;

		//Call
		RewardVideoReadyEventListeners.Invoke();	
	}

	public void Event_RewardVideoRewarded(object sender, EventArgs e)
	{
		Debug.Log("Reward video izlendi");
	

		RewardVideoWatchedSuccessfully.Invoke();
	}

	public void Event_RewardVideoClosed(object sender, EventArgs e)
	{
		Debug.Log ("Reward video kapandı");

		// load new reward video
		RequestRewardBasedVideo();
	}

	public void Event_RewardVideoLoadError(object sender, EventArgs e)
	{
		requestingRewardVideo = false;

		//Error type
		AdFailedToLoadEventArgs args = e as AdFailedToLoadEventArgs;

		Debug.Log("Reward Video error: " + args.Message);
	}


	//FULL PAGE LISTENERS
	public  void Event_FullPageAdLoaded(object sender, EventArgs e)
	{
		Debug.Log("FullPageAd yüklendi");

		requestingInterstitial = false;
	}

	public  void Event_FullPageAdOpened(object sender, EventArgs e)
	{
		Debug.Log("FullPageAd gösterildi");

	
	}

	public  void Event_FullPageAdClosed(object sender, EventArgs e)
	{
		Debug.Log("FullPageAd kapandı");

		// a shown interstitial loads no more: load a new one
		interstitial.Destroy();
		interstitial = null;
		RequestFullPageAd();
	}

	public  void Event_FullPageAdLoadError(object sender, EventArgs e)
	{
		requestingInterstitial = false;

		//Error type
		AdFailedToLoadEventArgs args = e as AdFailedToLoadEventArgs;

		Debug.Log("FullPageAd error: " + args.Message);
	}

}
