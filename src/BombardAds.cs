using UnityEngine;
/// <summary>
/// Requests a bottom-centre phone-size banner once, when this component starts; the StartMenu HOME
/// button destroys it again.
/// </summary>
[System.Serializable]
public class BombardAds : MonoBehaviour {

	// Use this for initialization
	public void Start () {
		
		AdMobAndroid.createBanner("ca-app-pub-0000000000000000/0000000000", AdMobAndroidAd.phone_320x50, AdMobAdPlacement.BottomCenter);
		
		
	}
	
	// Update is called once per frame
	public void Update () {
		
	}
}
