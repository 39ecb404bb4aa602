/*
 * Forwards banner-ad load and destroy requests to a native Android plugin object, fetched through
 * the plugin class's static "instance" call and kept for later calls; on other platforms both
 * calls return at once.
 */
using UnityEngine;

/// <summary>
/// Bridge to the native Amazon banner-ad plugin on Android.
/// </summary>
public class AmazonAdsBinding
{
	private static AndroidJavaObject amazonAdsInstance = null;

	private static void CreateAmazonAdsInstance()
	{
		// The object is fetched once and reused.
		if (amazonAdsInstance == null)
		{
			using (AndroidJavaClass amazonAdsClass = new AndroidJavaClass("com.plugins.amazonads.AmazonAdsBinding"))
			{
				amazonAdsInstance = amazonAdsClass.CallStatic<AndroidJavaObject>("instance");
			}
		}
	}

	public static void LoadAd()
	{
		if (Application.platform != RuntimePlatform.Android) return;

		CreateAmazonAdsInstance();
		amazonAdsInstance.Call("LoadAd");
	}

	public static void DestroyAd()
	{
		if (Application.platform != RuntimePlatform.Android) return;

		CreateAmazonAdsInstance();
		amazonAdsInstance.Call("DestroyAd");
	}
}
