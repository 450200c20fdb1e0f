/*
 * Runs the game's menus, tutorial messages, credit shop and pause screen from one OnGUI method. It
 * shows one panel at a time through the mainshow, abshow, setshow, credshow, infshow and iapshow
 * flags, and each back button clears its own flag and sets its parent's. Start loads saved
 * settings from PlayerPrefs and freezes time unless the Retry key asks for an immediate restart,
 * and Update then holds timeScale at 1 while the game is started and not paused. Counts, settings
 * and the GameOver flag are shared with other scripts through PlayerPrefs keys, and power-ups
 * reach build_system by SendMessage.
 */
using UnityEngine;
[System.Serializable]
public class StartMenu : MonoBehaviour {
	public bool gameStart;
	public Texture play;
	public GUIStyle playPress;
	public GUIStyle ms2;
	public GUIStyle ms1;//for buttons
	public GUIStyle ms3;//Labels
	public GUIStyle ms4;
	public GUIStyle ms5;
	public GUIStyle ms6;
	public GUIStyle msN;
	public Texture bg;
	/// <summary>
	/// Vertical offset of the curtain texture. At 0 it covers the screen, and after the game starts
	/// it falls by 20 on each OnGUI call until the texture is above the screen.
	/// </summary>
	public int i;
	public bool show;

	public bool paused;
	public Texture pauseMenu;
	public Texture pButton;
	private GameObject room;
	public int globalSensitivity;
	/// <summary>
	/// Copied from the Retry key in Start. A value of 1 skips the main menu and starts play at
	/// once, and the key is reset to 0 so it applies to one load only.
	/// </summary>
	public int retry;
	public bool mainshow;
	public Texture abU;
	public bool abshow;
	public Texture back;
	public Texture setting;
	public bool setshow;
	public bool credshow;
	public bool infshow;
	public int sound;
	public Texture soundOn;
	public Texture soundOff;
	public AudioClip soundTest;

	public int sens;
	public string sensInd;
	/// <summary>
	/// Inspector values that the sensitivity button writes to the Sensitivity key; a 0 in that key
	/// marks a pause, as explained in Start.
	/// </summary>
	public int lows;
	public int mids;
	public int highs;
	/// <summary>
	/// Caches of PlayerPrefs values, read again on each OnGUI call of the panel that shows them.
	/// </summary>
	private int ttime;
	private int tgame;
	private int tpoints;
	private int tcred;
	private int rpoints;
	private int lsurv;
	public string tutInd;
	public int tut;

	//TUTORIAL
	public bool secondmessage;
	public bool thirdmessage;
	//tut 0~No tutorial problem,1~First message,2~second message,3~third message

	public Texture builderbuy;
	public int buiel;
	public Texture exitB;
	public GameObject build_system;
	public Texture buy;
	public bool iapshow;
	public Texture magnet;
	public int mags;
	public Texture shopText;
	public Texture inf;
	public int time;
	public GUIStyle s1;
	public GUIStyle bwc;
	public bool postOnce;
	/// <summary>
	/// Copy of the GameOver key. Once it reads 1 it is no longer refreshed, which hides the pause
	/// button and the second tutorial message for the rest of this scene.
	/// </summary>
	public int gover;

	
	
	// Use this for initialization
	public void Start () {
		
		secondmessage=false;
		// A missing Magnets key gives one magnet, which the main menu offers as free the first
		// time.
		mags=PlayerPrefs.GetInt("Magnets",1);
		thirdmessage=false;
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		// If no sensitivity is saved, the mid value is used; any value matching neither high nor
		// mid is shown as "Low". A 0 is left by a pause that the app closed in, and the value
		// chosen before that pause is saved again.
		sens=PlayerPrefs.GetInt("Sensitivity",mids);
		if(sens==0){
		sens=PlayerPrefs.GetInt("PausedSensitivity",mids);
		PlayerPrefs.SetInt("Sensitivity",sens);
		}
		if(sens==highs)
		sensInd="High";
		else if(sens==mids)
		sensInd="Mid";
		else
			sensInd="Low";
		// The tutorial stays on until Tutorial is saved as 0, either from the settings panel or
		// when the third message is reached.
		tut=PlayerPrefs.GetInt("Tutorial",1);
		if(tut==1)
		tutInd="ON";
		else
			tutInd="OFF";
		sound=PlayerPrefs.GetInt("Sound",1);
		
		abshow=false;
		mainshow=true;
		setshow=false;
		credshow=false;
		infshow=false;
		iapshow=false;
		
		// The AudioSource keeps playing while timeScale is 0, so this clip is heard on the frozen
		// menu.
		audio.clip=soundTest;
		audio.Play();
		
		
		Time.timeScale=0;
		gameStart=false;
		postOnce=true;
		if(tut==1 && gameStart==true)
		Time.timeScale=0;
		retry=PlayerPrefs.GetInt("Retry",0);
		if(retry==1)
		{
		gameStart=true;
		Time.timeScale=1;
		PlayerPrefs.SetInt("Retry",0);
		}
		else
		{
		Time.timeScale=0;//intially the game is frozen unless PLAY is pressed
		PlayerPrefs.SetInt("Retry",0);
		}
		i=0;//curtain image
		show=true;
		paused=false;
	}
	
	/// <summary>
	/// Update makes the same check. FixedUpdate is not called while timeScale is 0, so it is Update
	/// that starts time again after PLAY or RESUME.
	/// </summary>
	public void FixedUpdate(){
		if(gameStart==true && paused==false)
		Time.timeScale=1;
	}
	// Update is called once per frame
	public void Update () {

		// The volume is applied every frame, so the saved sound choice holds in every state,
		// including the frozen menu.
		if(sound==1)
		AudioListener.volume=1;
		else
		AudioListener.volume=0;
		if(gameStart==true && paused==false)
		Time.timeScale=1;

	}
	/// <summary>
	/// Together with tut 2, this lets OnGUI show the second tutorial message.
	/// </summary>
	public void SecMes(){
		secondmessage=true;
	}
	
	/// <summary>
	/// A tut of 3 makes the next OnGUI call save Tutorial as 0, so the tutorial is off on later
	/// launches.
	/// </summary>
	public void ThirMes(){
		tut=3;
	}
	
	/// <summary>
	/// Ends the tutorial for this scene only, because the 0 is not saved here.
	/// </summary>
	public void DisableThirdMessage(){
		tut=0;
	}
	
	public void OnGUI(){
	//TUTORIAL 

		time=(int)Time.timeSinceLevelLoad;

		// Touching the full-screen button or reaching second 5 moves tut to 2, so without a touch
		// the first message shows for seconds 0 to 4.
		if(tut==1 && gameStart==true && time<=6 && paused==false){
			if(GUI.Button(new Rect(0,0,Screen.width,Screen.height),"\n\nTilt your phone \nleft and right. \n\n\nCollect points to\nextend time.\nTouch to dismiss message",ms3)){
				Time.timeScale=1;
				tut=2;
			}
			if(time==5)
			tut=2;
		}
		// Shown up to second 20 once SecMes has been called, and hidden as soon as the GameOver
		// key reads 1.
		if(tut==2 && secondmessage==true && time<=20 && gover!=1){

			gover=PlayerPrefs.GetInt("GameOver");
			GUI.Label(new Rect(0,0,Screen.width,Screen.height),"Bounce on the red wall\nor it will get destroyed!\n"+
							"Use the Builder to build walls\n"+
							"Buy more from \nCredits Store",ms3);
	}
	if(tut==3){
		
		GUI.Label(new Rect(0,0,0,0),"",ms3);
		tut=0;
		PlayerPrefs.SetInt("Tutorial",tut);
	}
	
		if(show==true)//curtain image
		GUI.DrawTexture(new Rect(0,i,Screen.width,Screen.height),bg);
		//MAIN MENU
		if(gameStart==false && retry==0 && mainshow==true){
			GUI.Label(new Rect(Screen.width/2-50,50,100,50),"Smart Spin",msN);
			// This key is 0 until PLAY is first pressed, which saves 1, so the magnet notice stops
			// appearing once a game has been started.
			var showMsg=PlayerPrefs.GetInt("OnNewUpdate",0);
			if(showMsg==0)
			GUI.Label(new Rect(Screen.width/2-250,Screen.height-150,0,0),"Try the new 'Magnet' power!\nIts free for first time. Go ahead, try it, play!",s1);
		if(GUI.Button(new Rect(0,Screen.height-100,100,100),exitB,ms1))
		Application.Quit();
		if(GUI.Button(new Rect(Screen.width-170,0,150,150),abU,ms1))
		{
			mainshow=false;
			abshow=true;
		}
		if(GUI.Button(new Rect(Screen.width-100,Screen.height-100,100,100),setting,ms1))
		{
			mainshow=false;
			setshow=true;
		}
		if(GUI.Button(new Rect(Screen.width-200,Screen.height-100,100,100),shopText,ms1))
		{
			mainshow=false;
			credshow=true;
		}
		if(GUI.Button(new Rect(0,0,100,100),inf,ms1))
		{
			mainshow=false;
			infshow=true;
		}
			if(GUI.Button(new Rect((Screen.width/2)-75,(Screen.height/2)-75,150,150),play,playPress)){
				PlayerPrefs.SetInt("OnNewUpdate",1);
				gameStart=true;
			}
		// Escape quits from the main menu, while during play the same key pauses instead.
		if(Input.GetKey(KeyCode.Escape)){
		PlayerPrefs.SetInt("Retry",0);
		Application.Quit();
		}
		}
		// The magnet button needs a running, unpaused game, a GameOver key that is not 1, and at
		// least one magnet. Each press sends Give_Power to build_system and saves the lower count
		// at once, so the count holds if the app closes mid-game.
		int chk=PlayerPrefs.GetInt("GameOver");
		if(gameStart==true && paused==false && chk!=1 && mags>=1){
			GUI.Label(new Rect(Screen.width-100, Screen.height-210,50,50),""+mags,ms3);
			if(GUI.Button(new Rect(Screen.width-150,Screen.height-340,150,150),magnet,ms1)){
				build_system.SendMessage("Give_Power");
				mags--;
				PlayerPrefs.SetInt("Magnets",mags);
			}
			
		}
		
	// IAP
		if(iapshow==true){
			// Points convert to credits at 100 to 1. With 250 points and 3 creds, a press leaves
			// 150 points and 4 creds, and with fewer than 100 points nothing changes.
			tpoints=PlayerPrefs.GetInt("TPoints",0);
			GUI.Label(new Rect(Screen.width/2,-10,100,100),"My Creds: "+PlayerPrefs.GetInt("TCreds",0)+"  |  My Points: "+tpoints,ms3);
		if(GUI.Button(new Rect(Screen.width/2-125,Screen.height/2-125,250,250),"",bwc)){
				tpoints=PlayerPrefs.GetInt("TPoints",0);
				tcred=PlayerPrefs.GetInt("TCreds",0);
				if(tpoints>=100){
					tpoints-=100;
					tcred++;
					PlayerPrefs.SetInt("TPoints",tpoints);
					PlayerPrefs.SetInt("TCreds",tcred);
				}
		}
		if(GUI.Button(new Rect(0,Screen.height/2-50,100,100),back,ms1)){
			iapshow=false;
			credshow=true;	
		}
		}
		
	//INFO
		if(infshow==true){
		GUI.Label(new Rect(Screen.width/2-200,10,50,50),"Smart Spin",ms1);
		GUI.Label(new Rect(Screen.width/2,(Screen.height/2)-100,50,50),"By Sample Studio Ltd.",ms3);
		GUI.Label(new Rect(Screen.width/2,(Screen.height/2)-50,50,50),"Version 2.0.6",ms3);
		GUI.Label(new Rect(Screen.width/2,(Screen.height/2)+30,50,50),"Nvidia PhysX for Physics",ms3);
		GUI.Label(new Rect(Screen.width/2,(Screen.height/2)+100,50,50),"Sound Credits:",ms3);
		GUI.Label(new Rect(Screen.width/2,(Screen.height/2)+160,50,50),"Cupids Revenge\n- Kevin MacLeod",ms3);
  
		if(GUI.Button(new Rect(0,Screen.height-150,150,150),back,ms1)){
			infshow=false;
			mainshow=true;	
		}
		}
	//CREDSHOW
		if(credshow==true){
			// Read again on each call, so credits gained on the conversion panel show here.
			tpoints=PlayerPrefs.GetInt("TPoints",0);
			tcred=PlayerPrefs.GetInt("TCreds",0);
			GUI.Label(new Rect(Screen.width/2-200,0,100,100),"Click on item to buy",ms4);
			GUI.DrawTexture(new Rect(Screen.width/2-320,Screen.height/2-130,100,100),builderbuy);
			GUI.DrawTexture(new Rect(Screen.width/2-200,Screen.height/2-130,100,100),magnet);
			// A missing Builder key counts as one builder.
			buiel=PlayerPrefs.GetInt("Builder",1);
			GUI.Label(new Rect(Screen.width/2-320,Screen.height/2,40,10),"Power Ups",ms4);
			GUI.Label(new Rect(Screen.width/2+10,Screen.height/2,40,10),"Time Advantage",ms4);
			
			if(GUI.Button(new Rect(Screen.width/2-75,Screen.height-180,160,160),buy,ms1)){
				credshow=false;
				iapshow=true;
			}
			
			// Each buy subtracts the price only when enough creds are held. With 5 creds, a
			// builder buy leaves 3 creds and raises Builder from 1 to 2.
			if(GUI.Button(new Rect(Screen.width/2-330,Screen.height/2-140,120,120),"\n"+buiel+"\n2 creds",ms6)){
				if(tcred>=2){
				tcred-=2;
				buiel++;
				PlayerPrefs.SetInt("TCreds",tcred);
				PlayerPrefs.SetInt("Builder",buiel);
				}
			}
			if(GUI.Button(new Rect(Screen.width/2-200,Screen.height/2-140,120,120),"\n"+mags+"\n3 creds",ms6)){
				if(tcred>=3){
				tcred-=3;
				mags++;
				PlayerPrefs.SetInt("TCreds",tcred);
				PlayerPrefs.SetInt("Magnets",mags);
				}
			}
			// GameTime is set to 20 rather than increased, and TimeGain below is set to 4, so
			// repeat buys save the same value.
			if(GUI.Button(new Rect(Screen.width/2+20,Screen.height/2-140,120,120),"Time\n20 secs\n50 creds",ms6)){
				if (tcred>=50){
				tcred-=50;
				PlayerPrefs.SetInt("TCreds",tcred);
				PlayerPrefs.SetInt("GameTime",20);
				}
			}
			if(GUI.Button(new Rect(Screen.width/2+150,Screen.height/2-140,120,120),"Gain\n+4 secs\n25 creds",ms6)){
				if(tcred>=25){
				tcred-=25;
				PlayerPrefs.SetInt("TCreds",tcred);
				PlayerPrefs.SetInt("TimeGain",4);
				}
			}
			GUI.Label(new Rect(Screen.width/2,Screen.height-50,50,50),"Current Creds: "+tcred,ms3);
			
			if(GUI.Button(new Rect(0,Screen.height-100,100,100),back,ms1)){
				credshow=false;
				mainshow=true;	
			}
		}
	//ABOUT U 
		if(abshow==true){
			// The statistics shown here come from keys that other scripts write, and they are
			// refreshed on each OnGUI call.
			ttime=PlayerPrefs.GetInt("TTime",0);
			tgame=PlayerPrefs.GetInt("TGame",0);
			tpoints=PlayerPrefs.GetInt("TPoints",0);
			tcred=PlayerPrefs.GetInt("TCreds",0);
			rpoints=PlayerPrefs.GetInt("RPoints",0);
			lsurv=PlayerPrefs.GetInt("Longest",0);
			var rtime=PlayerPrefs.GetInt("IPlayed",0);
			var ht=PlayerPrefs.GetInt("Highest",0);
			GUI.Label(new Rect((Screen.width/2)-200,-25,50,50),"About U",ms1);
			GUI.Label(new Rect(Screen.width/2,(Screen.height/2)-150,50,50),"Total Time: "+ttime+" secs",ms3);
		GUI.Label(new Rect(Screen.width/2,(Screen.height/2)-100,50,50),"Total Games: "+tgame,ms3);
		GUI.Label(new Rect(Screen.width/2,(Screen.height/2)-50,50,50),"Total Points: "+tpoints,ms3);
		GUI.Label(new Rect(Screen.width/2,(Screen.height/2),50,50),"Last Points: "+rpoints,ms3);
		GUI.Label(new Rect(Screen.width/2,(Screen.height/2)+50,50,50),"Highest Points: "+ht,ms3);
		GUI.Label(new Rect(Screen.width/2,(Screen.height/2)+100,50,50),"Last Time: "+rtime+" secs",ms3);
		GUI.Label(new Rect(Screen.width/2,(Screen.height/2)+150,50,50),"Longest Time: "+lsurv+" secs",ms3);
		GUI.Label(new Rect(Screen.width/2,(Screen.height/2)+200,50,50),"Total Credits: "+tcred,ms3);
		
		if(GUI.Button(new Rect(0,Screen.height-150,150,150),back,ms1)){
			abshow=false;
			mainshow=true;	
		}
		}
	//SETTINGS
		if(setshow){

		GUI.Label(new Rect((Screen.width/2)-200,-25,50,50),"Settings",ms1);

		// Each press steps Mid to High, High to Low and anything else to Mid, saving the new value
		// and reading it back into sens.
		if(GUI.Button(new Rect((Screen.width/2)-200,(Screen.height/2)-100,500,50),"Sensitivity: "+sensInd,ms2)){
			if(sensInd=="High"){
				sensInd="Low";
				PlayerPrefs.SetInt("Sensitivity",lows);
				sens=PlayerPrefs.GetInt("Sensitivity");
			}
			else if(sensInd=="Mid"){
				sensInd="High";
				PlayerPrefs.SetInt("Sensitivity",highs);
				sens=PlayerPrefs.GetInt("Sensitivity");
			}
			else{
				sensInd="Mid";
				PlayerPrefs.SetInt("Sensitivity",mids);
				sens=PlayerPrefs.GetInt("Sensitivity");
			}
		}
		GUI.Label(new Rect((Screen.width/2)-200,(Screen.height/2),50,50),"Sounds:",ms2);
		
		// The icon shows the current state. A press flips it, saves it and sets the volume at once
		// instead of waiting for Update.
		if(sound==1){
			if(GUI.Button(new Rect(Screen.width/2+150,(Screen.height/2)-50,150,150),soundOn,ms1)){
				AudioListener.volume=0;
				PlayerPrefs.SetInt("Sound",0);
				sound=0;
			}
		}
		else{
			if(GUI.Button(new Rect(Screen.width/2+150,(Screen.height/2)-50,150,150),soundOff,ms1)){
				AudioListener.volume=1;
				PlayerPrefs.SetInt("Sound",1);
				sound=1;
			}
			
		}
		// Each press flips both the saved Tutorial key and tut, so turning it on shows the first
		// message again when a game starts.
		if(GUI.Button(new Rect((Screen.width/2)-200,(Screen.height/2)+100,500,50),"Tutorial: "+tutInd,ms2)){
			if(tutInd=="ON"){
				tutInd="OFF";
				PlayerPrefs.SetInt("Tutorial",0);
				tut=PlayerPrefs.GetInt("Tutorial");
			}
			else if(tutInd=="OFF"){
				tutInd="ON";
				PlayerPrefs.SetInt("Tutorial",1);
				tut=PlayerPrefs.GetInt("Tutorial");
			}
		}
	
		if(GUI.Button(new Rect(0,Screen.height-100,100,100),back,ms1)){
			setshow=false;
			mainshow=true;	
		}
		}
		
		
		// With a 480-pixel screen, i goes 0, -20 and on to -480 in 24 calls. At -480 it is no
		// longer above -Screen.height, so the next call stops drawing the curtain.
		if(gameStart==true || retry==1){
		if(i>-Screen.height)
		i-=20;
		else
		show=false;
		}
		
		// gover is refreshed only while it is not 1, so once GameOver is set, the pause button
		// disappears for the rest of this scene.
		if(paused==false && gameStart==true && gover!=1){	gover=PlayerPrefs.GetInt("GameOver");
			// Pausing saves a sensitivity of 0 and keeps the chosen value as PausedSensitivity for
			// the next launch; resuming or HOME writes back the chosen value, so sens must stay valid.
			if(GUI.Button(new Rect(Screen.width-100,0,100,100),pButton,ms2) || Input.GetKey(KeyCode.Escape)){
			paused=true;
			PlayerPrefs.SetInt("Sensitivity",0);
			PlayerPrefs.SetInt("PausedSensitivity",sens);
			Time.timeScale=0;
		}
		}
		// While paused, DontGiveAdvantage is sent to build_system on every OnGUI call. RESUME
		// sends MakeMeDisplay and restores the chosen sensitivity, and Update then sets timeScale
		// back to 1.
		if(paused==true && gameStart==true){
			build_system.SendMessage("DontGiveAdvantage");
			GUI.DrawTexture(new Rect(Screen.width/2-300,Screen.height/2-300,600,600),pauseMenu);
			if(GUI.Button(new Rect(Screen.width/2-100,Screen.height/2-70,400,50),"RESUME",ms2)){
				paused=false;
				build_system.SendMessage("MakeMeDisplay");
				PlayerPrefs.SetInt("Sensitivity",sens);
			}
			// HOME removes the banner that BombardAds creates and clears Retry, so the next
			// StartMenu to start shows the main menu. It also saves sens back before loading
			// Scene2.
			if(GUI.Button(new Rect(Screen.width/2-100,Screen.height/2+20,400,50),"HOME",ms2)){
				paused=false;
				AdMobAndroid.destroyBanner();
				PlayerPrefs.SetInt("Retry",0);
				PlayerPrefs.SetInt("Sensitivity",sens);
				Application.LoadLevel("Scene2");
			}
		}
		
		

	}
}
