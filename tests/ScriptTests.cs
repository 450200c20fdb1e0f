/*
 * Exercises the menu scripts only from outside. Each test sets PlayerPrefs, runs whole frames
 * through Host.Frame, then reads back the saved prefs, script fields, GUI.drawn and the text
 * captured from standard output. A click is one frame with a touch in screen pixels from the top
 * left, so each coordinate names the button meant. Host.Build serves as a relaunch that keeps the
 * prefs.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// Each test drives the scene that the example host builds, frame by frame as the engine does. The
// stand-ins' state is static, as Unity's is, so each test starts it afresh; the tests of one class
// never run in parallel.
public class ScriptTests {
	/// <summary>
	/// Holds the quit, load and banner lines and the unanswered SendMessage notices, so tests can
	/// search them.
	/// </summary>
	readonly StringWriter log = new StringWriter();
	const string hint = "Try the new 'Magnet' power!\nIts free for first time. Go ahead, try it, play!";

	/// <summary>
	/// Build keeps PlayerPrefs, so clearing them here gives each test empty prefs; output is
	/// redirected before Build so every line lands in log.
	/// </summary>
	public ScriptTests() {
		PlayerPrefs.ints.Clear();
		Application.quitRequested = false;
		Screen.SetResolution(800, 480, false);
		AudioListener.volume = 1;
		AdMobAndroid.banner = null;
		Console.SetOut(log);
		Host.Build();
	}

	static StartMenu Menu => Host.menu;
	static void Frames(int n) {
		for (; n > 0; n--)
			Host.Frame();
	}
	static void Click(float x, float y) => Host.Frame((x, y));
	/// <summary>
	/// Matches label or button text, or a texture name, which Fill set to the field's name.
	/// </summary>
	static bool Drew(string what) => GUI.drawn.Any(d => d.text == what || d.image?.name == what);
	/// <summary>
	/// The first frame runs Start and draws the main menu; the click at its centre presses play.
	/// </summary>
	static void Play() {
		Host.Frame();
		Click(400, 240);
	}

	[Fact]
	public void StartUpReadsTheSavedSettingsAndFreezesTime() {
		Host.Frame();
		// With empty prefs: one magnet, sensitivity Mid, tutorial ON, sound on.
		Assert.Equal((1, "Mid", "ON", 1), (Menu.mags, Menu.sensInd, Menu.tutInd, Menu.sound));
		Assert.Same(Menu.soundTest, Menu.audio.clip);
		Assert.True(Menu.audio.isPlaying);
		Assert.Equal(0, Time.timeScale);
		Assert.False(Menu.gameStart);

		PlayerPrefs.SetInt("Retry", 1);
		PlayerPrefs.SetInt("Magnets", 4);
		// 30 equals highs in the built menu, so it reads as High.
		PlayerPrefs.SetInt("Sensitivity", 30);
		PlayerPrefs.SetInt("Tutorial", 0);
		PlayerPrefs.SetInt("Sound", 0);
		Host.Build();
		Host.Frame();
		Assert.Equal((4, "High", "OFF", 0), (Menu.mags, Menu.sensInd, Menu.tutInd, Menu.sound));
		Assert.True(Menu.gameStart);
		Assert.Equal(1, Time.timeScale);
		// Read with default 1, so 0 proves start-up wrote Retry back as 0 rather than leaving it
		// unset.
		Assert.Equal(0, PlayerPrefs.GetInt("Retry", 1));
		Assert.False(Drew("Smart Spin"));

		// A pause left open when the app is closed: the next launch gets back the chosen sensitivity.
		Click(750, 50);
		Assert.Equal(0, PlayerPrefs.GetInt("Sensitivity"));
		Host.Build();
		Host.Frame();
		Assert.Equal(("High", 30), (Menu.sensInd, PlayerPrefs.GetInt("Sensitivity")));
	}

	[Fact]
	public void MainMenuOpensEachPageAndItsBackButtonReturns() {
		Host.Frame();
		Assert.True(Drew("Smart Spin") && Drew(hint));
		(float x, float y, Func<bool> open, float backX, float backY)[] pages = {
			(700, 50, () => Menu.abshow, 50, 400),
			(750, 430, () => Menu.setshow, 50, 430),
			(650, 430, () => Menu.credshow, 50, 430),
			(50, 50, () => Menu.infshow, 50, 400),
		};
		// Each entry gives the main-menu point that opens a page, the flag it sets, and where its
		// back button lies.
		foreach (var page in pages) {
			Click(page.x, page.y);
			Assert.True(page.open() && !Menu.mainshow);
			Click(page.backX, page.backY);
			Assert.True(!page.open() && Menu.mainshow);
		}
		Assert.False(Application.quitRequested);
		Click(50, 430);
		Assert.True(Application.quitRequested);
		Application.quitRequested = false;
		Host.Frame(null, KeyCode.Escape);
		Assert.True(Application.quitRequested);
	}

	[Fact]
	public void PlayStartsTheGameRaisesTheCurtainAndEndsTheHint() {
		Play();
		Assert.True(Menu.gameStart);
		Assert.Equal(1, PlayerPrefs.GetInt("OnNewUpdate"));
		Frames(23);
		Assert.Equal((-480, true), (Menu.i, Menu.show));
		Host.Frame();
		Assert.False(Menu.show);
		// Play saved OnNewUpdate as 1, so after a relaunch the hint is gone but the title stays.
		Host.Build();
		Host.Frame();
		Assert.True(Drew("Smart Spin"));
		Assert.False(Drew(hint));
	}

	[Fact]
	public void TutorialMessagesFollowTouchesAndMessages() {
		Play();
		Host.Frame();
		Assert.StartsWith("\n\nTilt your phone", GUI.drawn[0].text);
		// Any touch moves the tutorial on from its first message.
		Click(10, 10);
		Assert.Equal(2, Menu.tut);
		Menu.gameObject.SendMessage("SecMes");
		Host.Frame();
		Assert.StartsWith("Bounce on the red wall", GUI.drawn[0].text);
		// With GameOver set the second message stops showing; ThirMes then ends the tutorial and
		// saves it off.
		PlayerPrefs.SetInt("GameOver", 1);
		Frames(2);
		Assert.DoesNotContain(GUI.drawn, d => d.text?.StartsWith("Bounce") == true);
		Menu.gameObject.SendMessage("ThirMes");
		Host.Frame();
		Assert.Equal(0, Menu.tut);
		Assert.Equal(0, PlayerPrefs.GetInt("Tutorial", 1));
	}

	[Fact]
	public void FirstMessageEndsAtFiveSecondsOfPlay() {
		Play();
		// Running play adds 0.02 s a frame, so this stops near 4.9 s with the first message up;
		// ten more frames pass five seconds.
		while (Time.timeSinceLevelLoad < 4.9f)
			Host.Frame();
		Assert.Equal(1, Menu.tut);
		Frames(10);
		Assert.Equal(2, Menu.tut);
		Menu.gameObject.SendMessage("DisableThirdMessage");
		Assert.Equal(0, Menu.tut);
	}

	[Fact]
	public void MagnetPressSpendsOneAndGivesThePower() {
		PlayerPrefs.SetInt("Tutorial", 0);
		PlayerPrefs.SetInt("Magnets", 2);
		Play();
		// The magnet button spends one of two; the Give_Power message finds no receiver, as the
		// log shows.
		Click(700, 200);
		Assert.Equal((1, 1), (Menu.mags, PlayerPrefs.GetInt("Magnets")));
		Assert.Contains("SendMessage Give_Power has no receiver!", log.ToString());
	}

	[Fact]
	public void MagnetHiddenWithNoneLeftAtGameOverOrPaused() {
		PlayerPrefs.SetInt("Tutorial", 0);
		PlayerPrefs.SetInt("Magnets", 0);
		Play();
		Host.Frame();
		Assert.False(Drew("magnet"));
		Menu.mags = 1;
		Host.Frame();
		Assert.True(Drew("magnet"));
		PlayerPrefs.SetInt("GameOver", 1);
		Host.Frame();
		Assert.False(Drew("magnet"));
		PlayerPrefs.SetInt("GameOver", 0);
		Menu.paused = true;
		Host.Frame();
		Assert.False(Drew("magnet"));
	}

	/// <summary>
	/// Opens the store from the main menu's bottom, then presses its four item buttons in a row.
	/// </summary>
	static void BuyEachItem() {
		Host.Frame();
		Click(650, 430);
		Click(100, 150);
		Click(250, 150);
		Click(450, 150);
		Click(600, 150);
	}

	[Fact]
	public void StoreSellsEachItemAndOpensThePointsPage() {
		PlayerPrefs.SetInt("TCreds", 80);
		BuyEachItem();
		Assert.Equal(0, PlayerPrefs.GetInt("TCreds"));
		Assert.Equal((2, 2, 20, 4), (PlayerPrefs.GetInt("Builder"), PlayerPrefs.GetInt("Magnets"), PlayerPrefs.GetInt("GameTime"), PlayerPrefs.GetInt("TimeGain")));
		Click(400, 400);
		Assert.True(Menu.iapshow && !Menu.credshow);
	}

	[Fact]
	public void StoreSellsNothingThatTheCreditsDoNotCover() {
		PlayerPrefs.SetInt("TCreds", 1);
		BuyEachItem();
		// Only Retry, written at start-up, and TCreds may exist, so nothing was bought or granted.
		Assert.Equal(new[] { "TCreds" }, PlayerPrefs.ints.Keys.Where(k => k != "Retry"));
		Assert.Equal(1, PlayerPrefs.GetInt("TCreds"));
	}

	[Fact]
	public void PointsTurnIntoCreditsByTheHundred() {
		PlayerPrefs.SetInt("TPoints", 250);
		Host.Frame();
		Click(650, 430);
		// Store to points page; three presses turn 250 points into 150 then 50, a credit each, and
		// the third, under 100, does nothing.
		Click(400, 400);
		Click(400, 240);
		Click(400, 240);
		Click(400, 240);
		Assert.Equal((50, 2), (PlayerPrefs.GetInt("TPoints"), PlayerPrefs.GetInt("TCreds")));
		Click(50, 240);
		Assert.True(Menu.credshow && !Menu.iapshow);
	}

	[Fact]
	public void AboutUShowsTheSavedTotals() {
		string[] keys = { "TTime", "TGame", "TPoints", "RPoints", "Highest", "IPlayed", "Longest", "TCreds" };
		// Values 1 to 8 let each expected label show which key feeds it.
		for (var k = 0; k < keys.Length; k++)
			PlayerPrefs.SetInt(keys[k], k + 1);
		Host.Frame();
		Click(700, 50);
		Host.Frame();
		Assert.Equal(new[] { "About U", "Total Time: 1 secs", "Total Games: 2", "Total Points: 3", "Last Points: 4", "Highest Points: 5", "Last Time: 6 secs", "Longest Time: 7 secs", "Total Credits: 8" },
			GUI.drawn.Where(d => d.kind == "Label").Select(d => d.text));
	}

	[Fact]
	public void SettingsPageCyclesSensitivityAndFlipsSoundAndTutorial() {
		PlayerPrefs.SetInt("Sound", 1);
		PlayerPrefs.SetInt("Tutorial", 1);
		Host.Frame();
		Click(750, 430);
		var seen = "";
		// From the default Mid, each press steps High, Low, Mid and saves highs, lows or mids.
		for (var k = 0; k < 3; k++) {
			Click(300, 160);
			seen += Menu.sensInd + PlayerPrefs.GetInt("Sensitivity") + " ";
		}
		Assert.Equal("High30 Low10 Mid20 ", seen);
		Click(600, 300);
		Assert.Equal((0, 0, 0f), (Menu.sound, PlayerPrefs.GetInt("Sound"), AudioListener.volume));
		Click(600, 300);
		Assert.Equal((1, 1, 1f), (Menu.sound, PlayerPrefs.GetInt("Sound"), AudioListener.volume));
		Click(300, 360);
		Assert.Equal(("OFF", 0, 0), (Menu.tutInd, Menu.tut, PlayerPrefs.GetInt("Tutorial")));
		Click(300, 360);
		Assert.Equal(("ON", 1, 1), (Menu.tutInd, Menu.tut, PlayerPrefs.GetInt("Tutorial")));
	}

	[Fact]
	public void PauseResumeAndHome() {
		PlayerPrefs.SetInt("Tutorial", 0);
		Play();
		Click(750, 50);
		Assert.True(Menu.paused);
		Assert.Equal((0, 0f), (PlayerPrefs.GetInt("Sensitivity", 1), Time.timeScale));
		Host.Frame();
		Assert.Contains("SendMessage DontGiveAdvantage has no receiver!", log.ToString());
		Click(400, 190);
		Assert.False(Menu.paused);
		Assert.Contains("SendMessage MakeMeDisplay has no receiver!", log.ToString());
		Assert.Equal(20, PlayerPrefs.GetInt("Sensitivity"));
		Host.Frame(null, KeyCode.Escape);
		Assert.True(Menu.paused);
		var before = Menu;
		// Home takes the banner down, keeps the restored 20 and asks for Scene2, which the host
		// rebuilds, so Menu is a new object.
		Click(400, 280);
		Assert.Null(AdMobAndroid.banner);
		Assert.Equal(20, PlayerPrefs.GetInt("Sensitivity"));
		Assert.Contains("load Scene2", log.ToString());
		Assert.NotSame(before, Menu);
		Host.Frame();
		Assert.True(Drew("play"));
	}

	[Fact]
	public void VolumeFollowsSoundAndTimeRunsDuringUnpausedPlay() {
		PlayerPrefs.SetInt("Sound", 0);
		PlayerPrefs.SetInt("Tutorial", 0);
		Host.Frame();
		Assert.Equal(0, AudioListener.volume);
		Menu.sound = 1;
		Play();
		Assert.Equal((1f, 0f), (AudioListener.volume, Time.timeScale));
		Time.timeScale = 0;
		Host.Frame();
		Assert.Equal(1, Time.timeScale);
		Click(750, 50);
		Host.Frame();
		Assert.Equal(0, Time.timeScale);
	}

	[Fact]
	public void SettingsPanelSlidesDownAndBackClosesIt() {
		// Host keeps no field for the panel, so it is found by name; its only script is Settings.
		var panel = (Settings)GameObject.live.Single(o => o.name == "Panel").scripts[0];
		Host.Frame();
		// On the main menu this press opens the panel, which draws nothing for 46 frames and shows
		// Settings, marked reached, on the next.
		Click(600, 300);
		Frames(46);
		Assert.Equal(-10, panel.i);
		Assert.False(Drew("Settings"));
		Host.Frame();
		Assert.True(panel.ireached && Drew("Settings"));
		Click(120, 340);
		Assert.Equal((false, -480, false), (panel.abMenuOn, panel.i, panel.ireached));
	}

	[Fact]
	public void SpinnerTurnsWithGameTimeAndMoverTurnsBackPastTen() {
		var mover = (test)Host.mover.scripts[0];
		Play();
		// The numbers fit 0.5 a frame from the first frame: 21 frames reach 10.5, past ten,
		// turning speed to -0.5; 42 more reach -10.5.
		Frames(19);
		Assert.Equal((10.5f, -0.5f), (Host.mover.transform.position.y, mover.speed));
		Frames(42);
		Assert.Equal((-10.5f, 0.5f), (Host.mover.transform.position.y, mover.speed));
		Assert.True(Time.timeSinceLevelLoad > 1);
		Assert.Equal(100 * Time.timeSinceLevelLoad, Host.spinner.transform.eulerAngles.y, 2);
	}

	[Fact]
	public void SeparatorDestroysOnlyCoins() {
		var coin = new GameObject("coin") { tag = "Coin" };
		var wall = new GameObject("wall") { tag = "Wall" };
		Host.contacts.AddRange(new[] { coin, wall });
		Host.Frame();
		Assert.DoesNotContain(coin, GameObject.live);
		Assert.Contains(wall, GameObject.live);
	}

	[Fact]
	public void ResolutionIsForcedOnlyWhenBothSidesAreSmaller() {
		// Height 600 is not below 480, so nothing changes; 640x400 is below 800x480 on both sides,
		// and once a rebuild reruns Start the screen goes to 800x480 full screen.
		Screen.SetResolution(640, 600, false);
		Host.Frame();
		Assert.Equal((640, 600, false), (Screen.width, Screen.height, Screen.fullScreen));
		Screen.SetResolution(640, 400, false);
		Host.Build();
		Host.Frame();
		Assert.Equal((800, 480, true), (Screen.width, Screen.height, Screen.fullScreen));
	}

	[Fact]
	public void EachAdScriptPutsUpABottomCentreBanner() {
		var ads = new GameObject("ads");
		// Start is called directly, without a frame; each call replaces the recorded banner.
		ads.AddComponent<BombardAds>().Start();
		Assert.Equal(("ca-app-pub-0000000000000000/0000000000", AdMobAndroidAd.phone_320x50, AdMobAdPlacement.BottomCenter), AdMobAndroid.banner.Value);
		ads.AddComponent<CallAds>().Start();
		Assert.Equal(("YOUR_ADMOB_AD_UNIT_ID", AdMobAndroidAd.phone_320x50, AdMobAdPlacement.BottomCenter), AdMobAndroid.banner.Value);
	}
}
