// Stand-in for the Adunion4Unity ad SDK, a plain stand-in for the ad service and not a rebuild of it:
// it logs what it would show or open, and keeps whether the banner is shown.
using UnityEngine;

public class Adunion4Unity
{
	static readonly Adunion4Unity instance = new Adunion4Unity();

	public static Adunion4Unity Instance { get { return instance; } }

	public bool bannerShown { get; private set; }

	public void showInterstitialAd(string placement) { Debug.Log("Adunion4Unity interstitial " + placement); }

	public void showBannerAd(int position)
	{
		bannerShown = true;
		Debug.Log("Adunion4Unity banner shown at " + position);
	}

	public void closeBannerAd()
	{
		bannerShown = false;
		Debug.Log("Adunion4Unity banner closed");
	}

	public void linkTo(string target) { Debug.Log("Adunion4Unity link " + target); }
}
