// Stand-in for the ad service (not an ad SDK): shows no ad, only counts and logs each interstitial
// asked for; the start prints the count.
using UnityEngine;

public class AdsManager
{
	static readonly AdsManager shared = new AdsManager();
	public int interstitials;

	public static AdsManager SharedObject() { return shared; }

	public void ShowAdmobInterstitial()
	{
		interstitials++;
		Debug.Log("AdsManager: interstitial asked for; no ad is shown");
	}
}
