using GoogleMobileAds.Api;
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class Advert : MonoBehaviour
{
    private static Advert instance;

    // Android ID's
    [SerializeField] string BannerAndroidID;
    [SerializeField] string InterstitialAndroidID;
    [SerializeField] string RewardAndroidID;

    // IOS ID's
    [SerializeField] string BannerIosID;
    [SerializeField] string InterstitialIosID;
    [SerializeField] string RewardIosID;


    [SerializeField] bool ShowBannerAd;
    [SerializeField] int TryAdRequestCount;
    [SerializeField] Position BannerPosition;


    private static string bannerAndroidId;
    private static string bannerIosId; 
    private static string interstitialAndroidId;
    private static string interstitialIosId;
    private static string rewardAndroidId;
    private static string rewardIosId;

    private static bool showBannerAd;
    private static int tryCount;
    private static BannerView bannerView;
    private static InterstitialAd interstitial;
    private static RewardBasedVideoAd rewardBasedVideo;

    private static int interstitialTryCount;
    private static int rewardedTryCount;
    private static int bannerTryCount;

    private static bool isBannerLoaded;
    private static bool isBannerLoading;
    private static bool isBannerShowing;

    [SerializeField]
    private enum Position
    {
        TOP,
        BOTTOM
    }

    private static Position bannerPosition;

    //Raised after a rewarded ad has been closed - subscribing is optional
    public delegate void actionRewardedCompleted();
    public static event actionRewardedCompleted OnRewardedCompleted;

    //Raised after an interstitial ad has been closed - subscribing is optional
    public delegate void actionInterstitialCompleted();
    public static event actionInterstitialCompleted OnInterstitialCompleted;

    /// <summary>
    /// Copies inspector values into statics so the static request methods can reach them; this runs
    /// before Start, so a duplicate instance overwrites them before it is destroyed.
    /// </summary>
    void Awake()
    {
        bannerAndroidId = BannerAndroidID;
        bannerIosId = BannerIosID;
        interstitialAndroidId = InterstitialAndroidID;
        interstitialIosId = InterstitialIosID;
        rewardAndroidId = RewardAndroidID;
        rewardIosId = RewardIosID;

        showBannerAd = ShowBannerAd;
        tryCount = TryAdRequestCount;
        bannerPosition = BannerPosition;
    }

    /// <summary>
    /// The first instance keeps itself across scenes and loads the ads once; any later copy
    /// destroys its own object, which leaves the shared ad objects untouched.
    /// </summary>
    void Start()
    {
        if (instance == null)
        {
            instance = this;
            Initialize();
            DontDestroyOnLoad(this);
        }
        else if (this != instance)
        {
            Destroy(gameObject);
        }
    }

    void Initialize()
    {
        // Checks only for null, so an empty ID string set in the inspector still passes and sends
        // a request.
        if (bannerAndroidId != null || bannerIosId != null)
        {
            if (showBannerAd == true)
            {
                RequestBanner();
            }
        }

        if (interstitialAndroidId != null || interstitialIosId != null)
        {
            RequestInterstitial();
        }

        if (rewardAndroidId != null || rewardIosId != null)
        {
            RequestRewardBasedVideo();
        }
    }

    //Custom Request Banner Method
    public static void RequestBanner()
    {


        if (bannerAndroidId == null && bannerIosId == null)
        {
            Debug.LogError("You have to enter at least one of the values! ['Advert.BANNER_ANDROID_ID' or 'Advert.BANNER_IOS_ID']");
        }

        // Each platform requests its own ID.
#if UNITY_IOS
        string adUnitId = bannerIosId;
#else
        string adUnitId = bannerAndroidId;
#endif


        if (bannerPosition == Position.TOP)
        {
            bannerView = new BannerView(adUnitId, AdSize.SmartBanner, AdPosition.Top);
        }

        if (bannerPosition == Position.BOTTOM)
        {
            bannerView = new BannerView(adUnitId, AdSize.SmartBanner, AdPosition.Bottom);
        }

        // Each retry creates a new BannerView, so these handlers are attached to that view alone.
        bannerView.OnAdLoaded += HandleBannerAdLoaded;
        bannerView.OnAdFailedToLoad += HandleBannerAdFailedToLoad;


        isBannerLoading = true;
        bannerView.LoadAd(CreateAdRequest());
    }

    //Custom Request Interstitial Method
    public static void RequestInterstitial()
    {
        if (interstitialAndroidId == null && interstitialIosId == null)
        {
            Debug.LogError("You have to enter at least one of the values! ['Advert.INTERSTITIAL_ANDROID_ID' or 'Advert.INTERSTITIAL_IOS_ID']");
        }


        string adUnitId;

#if UNITY_IOS
            adUnitId = interstitialIosId;
#else
            adUnitId = interstitialAndroidId;
#endif


        interstitial = new InterstitialAd(adUnitId);
        interstitial.OnAdLoaded += HandleInterstitialLoaded;
        interstitial.OnAdFailedToLoad += HandleInterstitialFailedToLoad;
        interstitial.OnAdClosed += HandleInterstitialClosed;
        interstitial.LoadAd(CreateAdRequest());
    }

    //Custom Request Rewarded Method
    private static bool firstCreateRewarded = true;

    /// <summary>
    /// RewardBasedVideoAd.Instance is shared, so handlers are attached on the first call only;
    /// attaching them again would run every handler once more per reload.
    /// </summary>
    public static void RequestRewardBasedVideo()
    {
        if (rewardAndroidId == null && rewardIosId == null)
        {
            Debug.LogError("You have to enter at least one of the values! ['Advert.REWARD_ANDROID_ID' or 'Advert.REWARD_IOS_ID']");
        }
      

        string adUnitId;

#if UNITY_IOS
            adUnitId = rewardIosId;
#else
            adUnitId = rewardAndroidId; 
#endif

        if (firstCreateRewarded)
        {
            rewardBasedVideo = RewardBasedVideoAd.Instance;
            rewardBasedVideo.OnAdLoaded += HandleRewardBasedVideoLoaded;
            rewardBasedVideo.OnAdFailedToLoad += HandleRewardBasedVideoFailedToLoad;
            rewardBasedVideo.OnAdRewarded += HandleRewardBasedVideoRewarded;
            rewardBasedVideo.OnAdClosed += HandleRewardBasedVideoClosed;
            firstCreateRewarded = false;
        }

        AdRequest request = new AdRequest.Builder().Build();
        rewardBasedVideo.LoadAd(request, adUnitId);
    }

    //Create AdRequest
    private static AdRequest CreateAdRequest()
    {
        return new AdRequest.Builder().Build();
    }

    //Show Banner Ad Method
    public static void ShowBanner()
    {
        // A request loads the banner and the loaded handler marks it as showing, so a call before
        // loading completes needs no Show, nor a second request.
        if (!isBannerLoaded && !isBannerLoading)
        {
            Advert.RequestBanner();
        }
        else
        {
            if (!isBannerShowing)
            {
                bannerView.Show();
                isBannerShowing = true;
            }
        }
    }

    //Hide Banner
    public static void HideBanner()
    {
        if (isBannerShowing)
        {
            bannerView.Hide();
            isBannerShowing = false;
        }
    }

    //Destroy Banner
    public static void DestroyBanner()
    {
        if (isBannerLoaded)
        {
            bannerView.Destroy();
            isBannerLoaded = false;
            isBannerShowing = false;
        }
    }

    //Show Inerstitial Ad
    public static void ShowInterstitial()
    {
        interstitial.Show();
    }

    //Show Rewarded Ad
    public static void ShowRewardBasedVideo()
    {

        rewardBasedVideo.Show();
    }

    //Did the application Load Rewarded Ad 
    public static bool IsRewardedAdsAvailable()
    {
        return rewardBasedVideo.IsLoaded();
    }

    //Is Interstitial Ad Ready
    public static bool IsInterstitialAdsAvailable()
    {
        return interstitial.IsLoaded();
    }

    /////////////////////////////////////
    ////////    EVENT HANDLING //////////
    /////////////////////////////////////

    private static void HandleBannerAdLoaded(object sender, EventArgs e)
    {
        // Loading resets the retry budget and marks the banner as visible, because a freshly
        // loaded banner is displayed without a Show call.
        bannerTryCount = 0;
        isBannerLoading = false;
        isBannerLoaded = true;
        isBannerShowing = true;
    }

    private static void HandleInterstitialLoaded(object sender, EventArgs e)
    {
        interstitialTryCount = 0;
    }

    private static void HandleRewardBasedVideoLoaded(object sender, EventArgs e)
    {
        rewardedTryCount = 0;
    }

    private static void HandleBannerAdFailedToLoad(object sender, AdFailedToLoadEventArgs e)
    {
        // With tryCount 3, the fourth failure in a row stops retrying, so a failing unit is
        // requested at most four times. Success resets the count.
        bannerTryCount++;
        // The failed view is destroyed before the retry so only one banner exists at a time.
        bannerView.Destroy();
        isBannerLoading = false;
        isBannerLoaded = false;
        isBannerShowing = false;
        if (bannerTryCount <= tryCount)
        {
            Advert.RequestBanner();
        }
    }

    private static void HandleInterstitialFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        interstitialTryCount++;
        interstitial.Destroy();
        if (interstitialTryCount <= tryCount)
        {
            Advert.RequestInterstitial();
        }
    }

    private static void HandleRewardBasedVideoFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        rewardedTryCount++;
        if (rewardedTryCount <= tryCount)
        {
            Advert.RequestRewardBasedVideo();
        }
    }

    private static void HandleInterstitialClosed(object sender, EventArgs e)
    {
        // The coroutine needs a MonoBehaviour, which is why a static handler borrows the kept
        // instance.
        instance.StartCoroutine(InterstitialAdDone());
    }

    private static void HandleRewardBasedVideoClosed(object sender, EventArgs e)
    {
        instance.StartCoroutine(RewardedDone());
    }

    private static void HandleRewardBasedVideoRewarded(object sender, Reward e)
    {
        string type = e.Type;
        double amount = e.Amount;
    }

    /// <summary>
    /// Waits one second, then destroys the used ad, raises the event and loads a new one, because
    /// an interstitial object can be shown only once.
    /// </summary>
    private static IEnumerator InterstitialAdDone()
    {
        yield return new WaitForSeconds(1f);
        interstitial.Destroy();

        if (OnInterstitialCompleted != null)
            OnInterstitialCompleted();

        RequestInterstitial();
    }

    /// <summary>
    /// The shared rewarded object is reloaded rather than destroyed, since its handlers stay
    /// attached to it.
    /// </summary>
    private static IEnumerator RewardedDone()
    {
        yield return new WaitForSeconds(1f);

        if (OnRewardedCompleted != null)
            OnRewardedCompleted();
        RequestRewardBasedVideo();
    }
}
