/*
 * Requests an AdMob interstitial as soon as the scene starts and shows it once. That happens when
 * the first load completes while waiting_Obj is still visible, or after a ten-second wait,
 * whichever comes first. After showing, a fresh interstitial is requested so that Show_Ads, which
 * Goal calls at match end, has one ready.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using GoogleMobileAds.Api;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Ads : MonoBehaviour {

	private static InterstitialAd interstitial;
	bool splash = false;

	public GameObject waiting_Obj;

	// Use this for initialization
	void Start () {
		RequestInterstitial ();
		StartCoroutine(waitforSplashScreen());
	}

	private void RequestInterstitial()
	{
		string adUnitId = "YOUR_ADMOB_INTERSTITIAL_AD_UNIT_ID";

		// Initialize an InterstitialAd.
		interstitial = new InterstitialAd (adUnitId);

		AdRequest request = new AdRequest.Builder()
			.Build();

		interstitial.OnAdLoaded += HandleOnAdLoaded;

		// Load the interstitial with the request.
		interstitial.LoadAd(request);

	}

	public void HandleOnAdLoaded(object sender, System.EventArgs args)
	{
		if (waiting_Obj.activeSelf)
		{
			waiting_Obj.SetActive (false);
			// Setting splash stops the ten-second coroutine from showing a second ad; later loads
			// find waiting_Obj hidden and do nothing.
			splash = true;
			Show_Ads ();
			RequestInterstitial ();
		}
			
	}

	IEnumerator waitforSplashScreen()
	{
		
		float timeToWait = 10f;
		yield return new WaitForSeconds(timeToWait);

		waiting_Obj.SetActive (false);
		if (!splash)
		{
			splash = true;
			Show_Ads ();
			RequestInterstitial ();
		}
	}

	public static void Show_Ads() {

		if (interstitial.IsLoaded()) {
			interstitial.Show();
		}
	}
}
