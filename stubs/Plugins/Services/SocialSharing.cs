// Stand-in for the Twitter and Facebook sharing plugins (the social services are not available here):
// the device has a share sheet, so tweeting is possible; a tweet is composed and logged, not posted, and
// opening a Facebook page only logs its address.
using UnityEngine;

public static class SocialSharing
{
	public static bool CanTweet()
	{
		return true;
	}

	public static void ShowTweetComposer(string text)
	{
		Debug.Log("Twitter: compose \"" + text + "\"");
	}

	public static void OpenFacebook(string what)
	{
		Debug.Log("Facebook: open " + what);
	}
}
