/*
 * Keeps one ad controller alive across scenes. ShowInterstitial shows an interstitial only after a
 * randomly drawn number of earlier calls; until then each call counts up and reloads the ad if it
 * is not ready.
 */
using UnityEngine;

public class AdmobController : MonoBehaviour {
    public static AdmobController admobController;
    public int[] maxCounts;
    private int maxCount;
    private int count;
    public bool isTesting;
    private admob.Admob ad;

    /// <summary>
    /// The first instance becomes the shared one and survives scene loads; any later copy destroys
    /// its own GameObject.
    /// </summary>
    void Awake()
    {
        if (admobController == null)
        {
            admobController = this;
            DontDestroyOnLoad(gameObject);
        } else if(admobController != this)
        {
            Destroy(gameObject);
        }
    }

    // Use this for initialization
    void Start () {
        // Integer Random.Range leaves out the upper bound, so maxCounts {3, 6} gives 3, 4 or 5.
        // maxCounts needs at least two entries.
        maxCount = Random.Range(maxCounts[0], maxCounts[1]);
        ad = admob.Admob.Instance();
        admob.Admob.Instance().initAdmob("YOUR_BANNER_AD_UNIT_ID", "YOUR_INTERSTITIAL_AD_UNIT_ID");
        if (isTesting)
        {
            admob.Admob.Instance().setTesting(true);
        }
        ad.loadInterstitial();
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    public void ShowInterstitial()
    {
        if (count >= maxCount && ad.isInterstitialReady())
        {
            print("Interstitial Ad");
            ad.showInterstitial();
            ResetCount();
        }
        else
        {
            if (!ad.isInterstitialReady())
            {
                ad.loadInterstitial();
            }
            if (count < maxCount)
            {
                IncrementCount();
            }
        }
    }

    public void IncrementCount()
    {
        count++;
    }

    public void ResetCount()
    {
        count = 0;
    }
}
