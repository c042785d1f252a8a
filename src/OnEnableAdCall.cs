/*
 * Shows ads and moves the banners to the bottom when this object becomes active unless RemoveAds
 * is nonzero; disabling always moves them back to the top.
 */
using UnityEngine;

public class OnEnableAdCall : MonoBehaviour
{
    private void OnEnable()
    {
        if (PlayerPrefs.GetInt("RemoveAds") == 0) {
            Debug.Log("Callback Game Loop End");
            UtilityAds.ShowAds();
            GoogleMobileAdsDemoScript.adMob.SetBannerPosition(GoogleMobileAdsDemoScript.BannerPosition.Bottom);
        }
    }
    private void OnDisable()
    {
        GoogleMobileAdsDemoScript.adMob.SetBannerPosition(GoogleMobileAdsDemoScript.BannerPosition.Top);
    }
}
