/*
 * Slides a full-screen background down from above the screen when the settings button is pressed,
 * then shows a title and a back button that hides it and resets the slide.
 */
using UnityEngine;
[System.Serializable]
public class Settings : MonoBehaviour {
	public Texture setting;
	public GUIStyle ms;
	public bool abMenuOn;
	public int i;
	public Texture bg;
	public bool ireached;
	public Texture back;
	// Use this for initialization
	public void Start () {
		abMenuOn=false;
		i=-Screen.height;
		ireached=false;
	}
	
	// Update is called once per frame
	public void Update () {
		
	}
	
	public void OnGUI(){
		if(GUI.Button(new Rect(Screen.width-230,Screen.height-200,200,200),setting,ms))
		abMenuOn=true;
		
		if(abMenuOn){
			// i rises by 10 on each OnGUI call and stops once it is no longer negative, so
			// starting from -475 it reaches 5 and stays there.
			if(i<0)
			i+=10;
			if(i>=0)
			ireached=true;
		GUI.DrawTexture(new Rect(0,i,Screen.width,Screen.height),bg);
		if(ireached){
		GUI.Label(new Rect((Screen.width/2)-100,10,100,100),"Settings",ms);	
		if(GUI.Button(new Rect(0,Screen.height-150,150,150),back,ms))
		{
			abMenuOn=false;
			i=-Screen.height;
			ireached=false;
		}
		
		}
		}
	}
}
