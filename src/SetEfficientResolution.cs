using UnityEngine;
/// <summary>
/// Forces 800x480 fullscreen only when both dimensions are below that; a screen small in one
/// dimension only is left unchanged.
/// </summary>
[System.Serializable]
public class SetEfficientResolution : MonoBehaviour {
	public int screenw;
	public int screenh;
	// Use this for initialization
	public void Start () {
		screenw=Screen.width;
		screenh=Screen.height;
		if(screenw<800 && screenh<480)
		Screen.SetResolution(800,480,true);// set resolution forcibly
	}
	
	// Update is called once per frame
	public void Update () {
		
	}
}
