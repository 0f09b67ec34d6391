/*
 * Keeps a single ad manager alive across scene loads and owns the Admob component that talks to
 * the native plug-in. Instance returns an existing AdManager or creates a GameObject carrying one.
 * Awake then registers itself, persists, creates the Admob child and enables ads. Admob reads the
 * static IsActivated flag before showing ads.
 */
using UnityEngine;

public class AdManager : MonoBehaviour
{
    private Admob plugin_admob = null;
    static AdManager s_instance;

    public static AdManager Instance
    {
        get
        {

            if (s_instance == null)
            {

                s_instance = (AdManager)FindObjectOfType(typeof(AdManager));

                if (s_instance == null)

                {

                    var go = new GameObject("__AdManger");

                    s_instance = go.AddComponent<AdManager>();
                }
            }

            return s_instance;
        }
    }

    static bool is_activated = false;

    void Awake()
    {
        // Awake overwrites s_instance, so whichever AdManager woke last is the one Instance
        // returns.
        s_instance = this;
        this.gameObject.name = string.Format("__{0}", this.GetType().ToString());
        DontDestroyOnLoad(this);

        plugin_admob = Admob.Create(this.transform);
        // Ads count as enabled as soon as the manager exists.
        IsActivated = true;
    }

    public Admob ADMOB
    {
        get
        {
            return plugin_admob;
        }
    }

    public static bool IsActivated
    {
        get { return is_activated; }
        set
        {
            is_activated = value;

            if (!value)
            {
                // The setter reaches the banner through s_instance, so Awake must have run before
                // IsActivated is set to false.
                s_instance.plugin_admob.HideBanner();
            }
        }
    }
}
