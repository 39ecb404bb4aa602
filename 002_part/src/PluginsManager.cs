using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The one place the game reaches its native plugins: analytics, the store, the ad networks,
/// social sharing, leaderboards, reviews, local notifications, NextPeer and the device checks.
/// Purchases go through the Android billing plugin, and coins or items are credited only when the
/// billing plugin reports the purchase as successful.
/// </summary>
public static class PluginsManager
{
    const string FlurryApiKey = "YOUR_FLURRY_API_KEY";
    const string PlayHavenToken = "YOUR_PLAYHAVEN_TOKEN";
    const string VungleAppId = "YOUR_VUNGLE_APP_ID";
    const string PocketPandaAppKey = "YOUR_POCKETPANDA_APP_KEY";

    #region Keys
    public static string[] StoreKitKeys = new string[0];
    public static string[] AmazonIAPSKUs = new string[0];

    /// <summary>
    /// Called from GameManager.Awake: product IDs, the ad networks, the store callbacks and the
    /// service sessions.
    /// </summary>
    public static void SetAllKeys()
    {
        StoreKitKeys = InAppBillingBinding.Skus;
        AmazonIAPSKUs = InAppBillingBinding.Skus;
        AllAdNetworks = NewAdNetworks();

        // Removed first so a second GameManager does not subscribe twice.
        InAppBillingManager.OnProductReciveSuccessful -= ProductsReceived;
        InAppBillingManager.OnProductReciveSuccessful += ProductsReceived;
        InAppBillingManager.OnPurchaseSuccessful -= PurchaseSucceeded;
        InAppBillingManager.OnPurchaseSuccessful += PurchaseSucceeded;
        InAppBillingManager.OnPurchaseFailed -= PurchaseFailed;
        InAppBillingManager.OnPurchaseFailed += PurchaseFailed;

        FlurryAgent.StartSession(FlurryApiKey);
        Vungle.Init(VungleAppId);
        PocketPanda.Start(PocketPandaAppKey, SurveyReady_PocketPanda);
        // Amazon devices keep their leaderboards in GameCircle, which answers once it has started.
        if (IsAmazonDevice())
            GameCircleBinding.InitializeGameCircle();
    }
    #endregion

    #region Analytics
    public static bool FlurryAdIsCached = false;

    /// <summary>
    /// Also kept in GameManager.AnalyticsConsole, which the QA menu shows.
    /// </summary>
    public static void Flurry_LogEvent(string eventName)
    {
        FlurryAgent.LogEvent(eventName);
        if (GameManager.Instance != null)
        {
            GameManager.Instance.AnalyticsConsole += eventName + "\n";
        }
    }
    #endregion

    #region Store
    public static bool ninjaceleratePackageHasBeenGet = false;

    public static bool IsAmazonDevice()
    {
        return Application.platform == RuntimePlatform.Android && MANUFACTURER == "Amazon";
    }

    /// <summary>
    /// Packages are numbered from 1: 1-4 are the coin packs, 5 or 6 the Ninjacelerate offer.
    /// </summary>
    public static void PurchasePackage(int packageIndex)
    {
        string[] skus = IsAmazonDevice() ? AmazonIAPSKUs : StoreKitKeys;
        if (packageIndex < 1 || packageIndex > skus.Length)
        {
            Debug.Log("PluginsManager::PurchasePackage: no product for package " + packageIndex);
            return;
        }
        if (Application.platform == RuntimePlatform.Android && !IsAmazonDevice())
        {
            InAppBillingBinding.BuyProduct(skus[packageIndex - 1]);
        }
        else
        {
            Debug.Log("PluginsManager::PurchasePackage: no store plugin in this build for " + Application.platform);
        }
    }

    public static void RestoreStoreKitTransactions()
    {
        // The Android billing plugin has no restore call; the coin packs are consumed when bought.
        Debug.Log("PluginsManager::RestoreStoreKitTransactions: nothing to restore on this store");
    }

    /// <summary>
    /// The store's products become the prices on the more-coins menu, in package order; a package
    /// the store did not return keeps the " " price that hides it.
    /// </summary>
    static void ProductsReceived(List<StoreKitProduct> products)
    {
        StorePackagesData[] prices = new StorePackagesData[StoreKitKeys.Length];
        ninjaceleratePackageHasBeenGet = false;
        for (int i = 0; i < StoreKitKeys.Length; i++)
        {
            prices[i] = new StorePackagesData();
            prices[i].ID = " ";
            prices[i].Title = " ";
            prices[i].price = " ";
            foreach (StoreKitProduct product in products)
            {
                if (product.productIdentifier == StoreKitKeys[i])
                {
                    prices[i].ID = product.productIdentifier;
                    prices[i].Title = product.title;
                    prices[i].price = product.formattedPrice;
                    if (IsNinjacelerate(i + 1))
                    {
                        ninjaceleratePackageHasBeenGet = true;
                    }
                }
            }
        }
        DataManager.Instance.packagesPricesData = prices;
    }

    /// <summary>
    /// The only place a purchase is credited. Coins go to the bank the way the game's other
    /// rewards and its debug "Inc Coins" do, and count as purchased coins.
    /// </summary>
    static void PurchaseSucceeded(StoreKitTransaction transaction)
    {
        int package = System.Array.IndexOf(IsAmazonDevice() ? AmazonIAPSKUs : StoreKitKeys, transaction.productIdentifier) + 1;
        Debug.Log("PluginsManager::PurchaseSucceeded: package " + package + ": " + transaction.productIdentifier);
        if (package == 0)
        {
            return;
        }
        if (IsNinjacelerate(package))
        {
            DataManager.Instance.NinjaceleratePurchased();
        }
        else if (package <= DataManager.Instance.StoreKitPackagesCoins.Length)
        {
            int coins = DataManager.Instance.StoreKitPackagesCoins[package - 1];
            DataManager.Instance.DecreaseCoins(-coins);
            AchievementManager.Instance.CoinsPurchased += coins;
        }

        MoreCoinMenuScript moreCoins = OpenMoreCoinsMenu();
        if (moreCoins != null)
        {
            moreCoins.SetValues();
        }
    }

    static void PurchaseFailed(StoreKitTransaction transaction, string error)
    {
        Debug.Log("PluginsManager::PurchaseFailed: " + transaction.productIdentifier + ": " + error);
    }

    /// <summary>
    /// One install offers Ninjacelerate as package 5 or 6 (GameManager.indexOfNinjacelerator); the
    /// packages below are coin packs.
    /// </summary>
    static bool IsNinjacelerate(int package)
    {
        return package >= 5 && package == GameManager.Instance.indexOfNinjacelerator;
    }
    #endregion

    #region Ads
    public static List<AdNetworks> AllAdNetworks = NewAdNetworks();
    public static bool chartboostWasShown = false;
    public static bool willSchedualRevmobNotification = false;

    /// <summary>
    /// Every network is enabled and starts with every placement not cached. Revmob is rotated like
    /// the others, but nothing is cached or shown for it.
    /// </summary>
    static List<AdNetworks> NewAdNetworks()
    {
        List<AdNetworks> networks = new List<AdNetworks>();
        foreach (AdsTypes type in System.Enum.GetValues(typeof(AdsTypes)))
        {
            AdNetworks network = new AdNetworks();
            network.adtype = type;
            network.isEnabled = true;
            network.adPlacementState = new Dictionary<AdPlacements, AdsStates>();
            foreach (AdPlacements placement in System.Enum.GetValues(typeof(AdPlacements)))
            {
                network.adPlacementState[placement] = AdsStates.NotCached;
            }
            networks.Add(network);
        }
        return networks;
    }

    public static AdNetworks GetAdNetwork(AdsTypes type)
    {
        foreach (AdNetworks network in AllAdNetworks)
        {
            if (network.adtype == type)
            {
                return network;
            }
        }
        return null;
    }

    /// <summary>
    /// GameManager moves the placement on to Cached once Chartboost reports it cached.
    /// </summary>
    public static void Chartboost_CacheInterstitial(AdPlacements placement)
    {
        GetAdNetwork(AdsTypes.Chartboost).adPlacementState[placement] = AdsStates.SendForCach;
        Chartboost.CBBinding.cacheInterstitial(placement.ToString());
    }

    public static void Chartboost_ShowInterstitial(AdPlacements placement)
    {
        if (DataManager.Instance.isAdDisabled)
            return;
        Chartboost.CBBinding.showInterstitial(placement.ToString());
        // A shown interstitial is used up and has to be cached again.
        GetAdNetwork(AdsTypes.Chartboost).adPlacementState[placement] = AdsStates.NotCached;
    }

    public static void PlayHaven_StartSession()
    {
        PlayHaven.OpenSession(PlayHavenToken);
    }

    public static void PlayHaven_CacheAd(AdPlacements placement)
    {
        GetAdNetwork(AdsTypes.PlayHeaven).adPlacementState[placement] = AdsStates.SendForCach;
        PlayHaven.PreloadContent(placement.ToString(), (string loaded) =>
        {
            GetAdNetwork(AdsTypes.PlayHeaven).adPlacementState[placement] = AdsStates.Cached;
        });
    }

    public static void PlayHaven_ShowAd(AdPlacements placement)
    {
        if (DataManager.Instance.isAdDisabled)
            return;
        PlayHaven.ShowContent(placement.ToString());
        GetAdNetwork(AdsTypes.PlayHeaven).adPlacementState[placement] = AdsStates.NotCached;
    }
    #endregion

    #region Video and survey rewards
    /// <summary>
    /// The more-coins menu when it is open (the plugins answer it while it shows their offers).
    /// </summary>
    static MoreCoinMenuScript OpenMoreCoinsMenu()
    {
        return UnityEngine.Object.FindObjectOfType(typeof(MoreCoinMenuScript)) as MoreCoinMenuScript;
    }

    public static bool IsVideoAvailable_Vungle()
    {
        return Vungle.IsAdAvailable();
    }

    public static void PlayIncentivizedVideo_Vungle()
    {
        Vungle.PlayIncentivizedAd((bool watchedToEnd) =>
        {
            MoreCoinMenuScript moreCoins = OpenMoreCoinsMenu();
            if (watchedToEnd && moreCoins != null)
            {
                moreCoins.VideoCompleted_Vungle();
            }
        });
    }

    public static void ShowSurvey_PocketPanda()
    {
        PocketPanda.ShowSurvey(() =>
        {
            MoreCoinMenuScript moreCoins = OpenMoreCoinsMenu();
            if (moreCoins != null)
            {
                moreCoins.SurveyCompleted_PocketPanda();
            }
        });
    }

    /// <summary>
    /// The survey offer is shown on the more-coins menu while it is open.
    /// </summary>
    static void SurveyReady_PocketPanda()
    {
        MoreCoinMenuScript moreCoins = OpenMoreCoinsMenu();
        if (moreCoins != null)
        {
            moreCoins.SurveyLoaded_PocketPanda();
        }
    }
    #endregion

    #region Social and leaderboards
    public static void OpenGameCenter(int score)
    {
        if (IsAmazonDevice())
        {
            GameCircleBinding.SubmitScore(LeaderBoardTypes.HighScores, score);
            GameCircleBinding.OpenLeaderboards();
        }
        else
        {
            GameServices.SubmitScore(LeaderBoardTypes.HighScores.ToString(), score);
            GameServices.ShowLeaderboards();
        }
    }

    /// <summary>
    /// The last run's score and distance, sent when the results menu opens. The game services need
    /// a signed-in player.
    /// </summary>
    public static void SubmitScore()
    {
        long score = DataManager.Instance.GetRecentRunScore();
        long distance = (long)DataManager.Instance.GetRecentRunDistance();
        if (IsAmazonDevice())
        {
            GameCircleBinding.SubmitScore(LeaderBoardTypes.HighScores, score);
            GameCircleBinding.SubmitScore(LeaderBoardTypes.Distance, distance);
        }
        else if (GameCenterEventHandler.Instance != null && GameCenterEventHandler.Instance.isGCPlayerAuthenticated)
        {
            GameServices.SubmitScore(LeaderBoardTypes.HighScores.ToString(), score);
            GameServices.SubmitScore(LeaderBoardTypes.Distance.ToString(), distance);
        }
    }

    public static bool CanTweent()
    {
        return SocialSharing.CanTweet();
    }

    public static void TwiterShare(int score, bool isHighScore)
    {
        SocialSharing.ShowTweetComposer((isHighScore ? "My high score is " : "I just scored ") + score + "! Can you beat it?");
    }

    public static void OpenFacebookShare()
    {
        SocialSharing.OpenFacebook("share dialog");
    }

    public static void OpenFacebookLike()
    {
        SocialSharing.OpenFacebook("page to like");
    }
    #endregion

    #region NextPeer
    public static bool isNextPeerToRun = false;

    public static void NextPeer_Launch()
    {
        Nextpeer.LaunchDashboard();
    }

    public static void NextPeer_UpdateScore(int score)
    {
        if (isNextPeerToRun)
            Nextpeer.ReportScore(score);
    }

    public static void NextPeer_OnDeath(int score)
    {
        Nextpeer.ReportDeath(score);
    }

    public static void NextPeer_UserWishesToExit()
    {
        Nextpeer.ReportForfeit();
    }
    #endregion

    #region Device and app
    public static string MANUFACTURER
    {
        get { return DeviceInfo.Manufacturer(); }
    }

    public static bool isInternetConnected
    {
        get { return Application.internetReachability != NetworkReachability.NotReachable; }
    }

    public static bool isJailBreak()
    {
        return DeviceInfo.IsJailbroken();
    }

    public static string AppVersion()
    {
        return DeviceInfo.AppVersion();
    }

    /// <summary>
    /// A QA build is chosen when building (the QA_BUILD symbol); otherwise this is the release build.
    /// </summary>
    public static bool IsQABuild()
    {
#if QA_BUILD
        return true;
#else
        return false;
#endif
    }
    #endregion

    #region Reviews
    public static bool reviewPopupCanOpen = false;

    public static string ReviewLink
    {
        get { return "market://details?id=" + DeviceInfo.PackageName(); }
    }

    /// <summary>
    /// The native two-button dialog. Ok opens the store page and counts as reviewed; the second
    /// prompt (shown once the first was put off) pays its promised 500 coins. Later marks the
    /// first prompt as put off.
    /// </summary>
    public static void ReviewNotification(string title, string message, string link, string laterButton, string okButton)
    {
        bool coinsOffered = PlayerPrefs.HasKey("FirstReviewWasCanceled");
        NativeDialogs.ShowDialog(title, message, laterButton, okButton, (int button) =>
        {
            if (button == 1)
            {
                NativeDialogs.OpenUrl(link);
                PlayerPrefs.SetInt("ReviewHasBeenSubmitted", 1);
                if (coinsOffered)
                {
                    DataManager.Instance.DecreaseCoins(-500);
                }
            }
            else
            {
                PlayerPrefs.SetInt("FirstReviewWasCanceled", 1);
            }
            PlayerPrefs.Save();
        });
    }
    #endregion

    #region Local notifications
    public static bool testingLocalNotficationToSchedual = false;
    public static bool allMsgAfterOneMin = false;

    public static void RepeatingLocalNotification(int id, int dayOrHourOffset, string message)
    {
        LocalNotifications.ScheduleRepeating(id, dayOrHourOffset, message);
    }

    public static bool isAppLauncedFromNotification()
    {
        return LocalNotifications.WasLaunchedFromNotification();
    }
    #endregion
}
