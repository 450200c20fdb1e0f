/*
 * Requests a 320x50 phone banner ad, bottom center, when the component starts.
 */
using UnityEngine;

[System.Serializable]
public class CallAds : MonoBehaviour {
    public void Start() =>
        AdMobAndroid.createBanner("YOUR_ADMOB_AD_UNIT_ID", AdMobAndroidAd.phone_320x50, AdMobAdPlacement.BottomCenter);

    public void Update() {}
}
