// Stand-in for the cross-promotion ad component: it keeps count of what it was asked to show.
using UnityEngine;

public class CrossPromotion : MonoBehaviour
{
    public static CrossPromotion cp;
    public int interstitialsShown;
    public bool rateUsShown;
    public bool bannerHidden;

    void Awake()
    {
        cp = this;
    }

    public void ShowInterstitial() { interstitialsShown++; }
    public void ShowRateUsDB() { rateUsShown = true; }
    public void HideBanner() { bannerHidden = true; }
}
