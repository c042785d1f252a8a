/*
 * Static input helpers hit-test 2D colliders under a single touch or the mouse and convert touch
 * positions to world space. Other static members show ads, set screen orientation and hold flags
 * and numbers shared across scenes. The touch helpers share the static fields status and
 * positionVector2, and each call overwrites them.
 */
using UnityEngine;

public class UtilityAds : MonoBehaviour
{

    public static bool isRewardAd;
    public static bool showNoNet;
    public static bool AdMobShowed;
    static bool status;
    static TouchPhase touchPhase;
    static Vector2 positionVector2;
    static Vector2 vector2D_getPositonVector2;

    public static int lastScene;

    public static int shapeNum;
    public static bool shouldShowMainMenuAd;
    public static bool shouldShowPlayButtonAd;

    public static int ColorNum;

    /// <summary>
    /// Returns true only on the frame a single finger touches down over this collider. With zero or
    /// several touches it returns false. OverlapPoint reports only one collider at the point, so an
    /// overlapping collider can hide the target.
    /// </summary>
    public static bool isClicked_2D(Collider2D collider2D)   //Detects Mouseclick when only one Finger is touched for clicking//
    {
        status = false;
        if (Input.touchCount == 1)
        {
            if (Input.GetTouch(0).phase == TouchPhase.Began)
            {
                positionVector2 = Camera.main.ScreenToWorldPoint(Input.GetTouch(0).position);
                status = collider2D == Physics2D.OverlapPoint(positionVector2);
            }
        }
        return status;
    }

    /// <summary>
    /// Same test as isClicked_2D, but for the frame the single finger lifts.
    /// </summary>
    public static bool isClickedUp_2D(Collider2D collider2D)   //Detects Mouseclick when only one Finger is touched for clicking//
    {
        status = false;
        if (Input.touchCount == 1)
        {
            if (Input.GetTouch(0).phase == TouchPhase.Ended)
            {
                positionVector2 = Camera.main.ScreenToWorldPoint(Input.GetTouch(0).position);
                status = collider2D == Physics2D.OverlapPoint(positionVector2);
            }
        }
        return status;
    }

    public static bool isCollided_Fast(Collider2D collider2D)   //Detects whether the collider is under the mouse position//
    {
        positionVector2 = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        return collider2D == Physics2D.OverlapPoint(positionVector2);
    }

    /// <summary>
    /// touchedIndex must be below Input.touchCount, or GetTouch fails.
    /// </summary>
    public static TouchPhase getTouched_Phase2D(int touchedIndex)   //Returns the phase of the given touch//
    {
        touchPhase = Input.GetTouch(touchedIndex).phase;
        return touchPhase;
    }

    public static bool isTouched()
    {
        return Input.touchCount == 1;
    }

    /// <summary>
    /// Unlike getPositionVector2, this reads touch 0 without checking the touch count.
    /// </summary>
    public static Vector2 getWorldPositionVector2()
    {
        positionVector2 = Camera.main.ScreenToWorldPoint(Input.GetTouch(0).position);
        return positionVector2;
    }

    /// <summary>
    /// When there isn't exactly one touch, this returns the last stored position, which is the zero
    /// vector until a touch has been seen.
    /// </summary>
    public static Vector2 getPositionVector2()
    {
        if (Input.touchCount == 1)
        {
            Vector3 vector3D_temperory = Camera.main.ScreenToWorldPoint(Input.GetTouch(0).position);
            vector2D_getPositonVector2 = new Vector2(vector3D_temperory.x, vector3D_temperory.y);
        }
        return vector2D_getPositonVector2;
    }

    public static bool is2dColliderFound_underWorldPositionVector2D(Vector2 pPosition, Collider2D pCollider2D)
    {
        status = false;
        // Checks every collider at the point, so the target is found even when other colliders
        // overlap it.
        Collider2D[] tTemperoryCollider2D_Array = Physics2D.OverlapPointAll(pPosition);
        for (int tLoopIndex = 0; tLoopIndex < tTemperoryCollider2D_Array.Length; tLoopIndex++)
        {
            if (tTemperoryCollider2D_Array[tLoopIndex] == pCollider2D)
            {
                status = true;
                break;
            }
        }
        return status;
    }


    //Cross Promotion Ad for Interstitial//
    public static void ShowAds()
    {
        CrossPromotion.cp.ShowInterstitial();
    }


    //AdMob Ad for Reward Video//
    public static void ShowRewardedVideo()
    {
        GoogleMobileAdsDemoScript.adMob.ShowRewardBasedVideo();
    }



    public static string potrait = "potrait";
    public static string landscape = "landscape";


    /// <summary>
    /// Sleep is always disabled. Any string other than the two fields leaves the orientation and
    /// aspect unchanged. Portrait sets the aspect to 9/16 = 0.5625.
    /// </summary>
    public static void MobileSettings(string ScreenOrientationType)//Setting Mobile Screen to Potrait or Landscape mode and Screen never to Sleep//
    {
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        if (ScreenOrientationType == potrait)
        {
            Screen.orientation = ScreenOrientation.Portrait;
            Camera.main.aspect = 9f / 16f;
        }

        if (ScreenOrientationType == landscape)
        {
            Screen.orientation = ScreenOrientation.LandscapeLeft;

            Camera.main.aspect = 16f / 9f;
        }
    }
}
