// Stand-in for the Java side of the Amazon mobile ads banner plugin (com.plugins.amazonads.AmazonAdsBinding),
// reached through AndroidJavaClass; the ad service is not available here. It only keeps whether a banner
// is up and logs the calls; nothing is displayed.
using UnityEngine;

namespace com.plugins.amazonads
{
	public class AmazonAdsBinding
	{
		static AmazonAdsBinding single;
		public static bool BannerShown;

		public static AmazonAdsBinding instance()
		{
			if (single == null) single = new AmazonAdsBinding();
			return single;
		}

		public void LoadAd()
		{
			BannerShown = true;
			Debug.Log("AmazonAds: banner loaded");
		}

		public void DestroyAd()
		{
			BannerShown = false;
			Debug.Log("AmazonAds: banner destroyed");
		}
	}
}
