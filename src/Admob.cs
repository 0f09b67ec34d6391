/*
 * Wraps an Android Java ad plug-in for banners and interstitials. Initialize fetches the plug-in
 * singleton and hands it this GameObject's name and two callback method names, through which load
 * results come back. The create, show and hide methods forward to plug-in calls and pass enum
 * values as ints. The callbacks raise the static ReceivedAd and FailedToReceiveAd events, with
 * success ignored while AdManager.IsActivated is false.
 */
using System;
using UnityEngine;

public class Admob : MonoBehaviour
{
    /// <summary>
    /// The plug-in receives these as ints: None is -1 and the rest count up from 0, so iPad_728x90
    /// sends 1 and SmartLandscape sends 5.
    /// </summary>
    public enum BannerType : int
    {
        None = -1,
        iPhoneiPad_320x50,
        iPad_728x90,
        iPhoneiPad_468x60,
        iPhoneiPad_300x250,
        SmartPortrait,
        SmartLandscape

    };

    /// <summary>
    /// Sent as ints the same way, from TopLeft as 0 up to BottomRight as 6.
    /// </summary>
    public enum BannerPosition : int
    {
        None = -1,
        TopLeft,
        TopCenter,
        TopRight,
        Centered,
        BottomLeft,
        BottomCenter,
        BottomRight
    };

    public const string interstitial_pid = "ca-app-pub-XXXXXXXXXXXXXXXX/XXXXXXXXXX";
    public const string banner_pid = "ca-app-pub-XXXXXXXXXXXXXXXX/XXXXXXXXXX";

    private string device_id = string.Empty;
    private bool m_bCreateBanner = false;
    private bool m_bCreateInterstitial = false;

    /// <summary>
    /// Set in Initialize from device_id, true only when device_id is non-empty.
    /// </summary>
    private bool is_test_device;
    private AndroidJavaObject plug_in;

    /// <summary>
    /// Both events start with an empty delegate, so raising them with no subscribers does not
    /// throw.
    /// </summary>
    public static event Action ReceivedAd = delegate(){} ;
    public static event Action FailedToReceiveAd = delegate(){};

    private static string class_name = "com.galnevex.ads.AdsPlugin";

    public static Admob Create(Transform trans)
    {
        GameObject obj = new GameObject()
        {
            transform = { parent = trans }
        };

        return obj.AddComponent<Admob>();
    }

    void Awake()
    {
        // Initialize passes this name to the plug-in, so it must be set first.
        this.gameObject.name = this.GetType().ToString();
        Initialize();
    }

    void OnApplicationPause(bool isout)
    {
    }

    void Initialize()
    {
        is_test_device = !string.IsNullOrEmpty(device_id);
        Debug.Log("is_test_device : " + is_test_device);

        AndroidJavaClass cls_plugin = new AndroidJavaClass(class_name);

        if (cls_plugin == null)
        {
            Debug.LogWarning("Error >> CreateBanner");
            return;
        }

        plug_in = cls_plugin.CallStatic<AndroidJavaObject>("GetInstance");
        plug_in.Call("Initialize", this.gameObject.name, "OnCallbackBanner", "OnCallbackInstitial");

        if (is_test_device)
        {
            plug_in.Call("setTestDevice", device_id);
        }
    }

    public void CreateInstitial()
    {
        // Skips while ads are off or while an interstitial is already loaded; a successful
        // callback sets the flag, and failure or ShowInstitial clears it.
        if (!AdManager.IsActivated || m_bCreateInterstitial) return;

        Debug.Log("CreateInstitial");
        plug_in.Call("createInterstitial", interstitial_pid);
    }

    public void CreateBanner(string pid, bool showFirst, BannerType size_type, BannerPosition pos_type)
    {
        // Runs once; later calls return whatever their arguments, so size and position changes go
        // through ChangeBannerAttrib.
        if (m_bCreateBanner) return;

        plug_in.Call("createBanner", pid, (int)size_type, (int)pos_type);

        if (!showFirst)
        {
            HideBanner();
        }
        else
        {
            ShowBanner();
        }

        Debug.Log("CreateBanner : Created");
        m_bCreateBanner = true;
    }

    void OnCallbackBanner(string result)
    {
        Debug.Log(string.Format("OnCallbackBanner : {0}", result));

        // Only the exact string "true" counts as success; any other result fires
        // FailedToReceiveAd.
        if (result == "true")
        {
            if (!AdManager.IsActivated) { return; }
            ReceivedAd();
        }
        else
        {
            FailedToReceiveAd();
        }
    }

    void OnCallbackInstitial(string result)
    {
        Debug.Log(string.Format("OnCallbackInterstitial : {0}", result));

        if (result == "true")
        {
            if (!AdManager.IsActivated) { return; }
            m_bCreateInterstitial = true;
            ReceivedAd();
        }
        else
        {
            m_bCreateInterstitial = false;
            FailedToReceiveAd();
        }
    }

    public void ShowInstitial()
    {
        Debug.Log("ShowInstitial");
        // Clearing the flag before the call lets CreateInstitial load the next interstitial.
        m_bCreateInterstitial = false;
        //To avoid arising exception..
        if (null == plug_in) { return; }
        plug_in.Call("showInstitial");
    }

    public void ShowBanner()
    {
        // ShowBanner checks activation but HideBanner does not, so hiding works even while ads are
        // off.
        if (!AdManager.IsActivated) { return; }

        if (null == plug_in) { return; }
        plug_in.Call("showBanner");
    }

    public void HideBanner()
    {
        if (null == plug_in) { return; }
        plug_in.Call("hideBanner");
    }

    public void ChangeBannerAttrib(BannerType size_type, BannerPosition pos_type)
    {
        if (null == plug_in) { return; }

        plug_in.Call("setBannerSize", (int)size_type);
        plug_in.Call("setBannerPosition", (int)pos_type);
    }
}
