/*
 * Plays the game's scenes through Host, which starts a scene with Boot or Load and acts on it
 * through text commands given to Run (press, tap, key, send, trigger, frames, background,
 * foreground). Trigger returns the body that a gimmick's trigger acted on. Assertions read the
 * scene's objects by name, the static engine state (AudioListener, Time, Social, Application), the
 * save store and the console text that Fresh captures. Because Boot runs against the same static
 * state, a test can set sign-in or volume first and then reload a scene to see the effect.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Each job through the scenes as the start builds them, acted on with its commands.</summary>
public class JobTests : Fresh
{
	/// <summary>
	/// GameObject.Find returns null for objects not in the scene, and tests use this to check that
	/// buttons are hidden.
	/// </summary>
	private static GameObject Find(string name) { return GameObject.Find(name); }
	private static bool Enabled(string name) { return Find(name).GetComponent<UIButton>().isEnabled; }
	private static string Sprite(string name) { return Find(name).GetComponent<UISprite>().spriteName; }
	/// <summary>
	/// Copies the ad manager's list of currently shown ads, so a test can compare it with an
	/// expected array.
	/// </summary>
	private static string[] Ads() { return SingletonBase<OmotenashiManager>.instance.shown.ToArray(); }

	/// <summary>Turns NAME a quarter turn about z and sends MESSAGE, as the engine does to a placed gimmick.</summary>
	private static GameObject Turned(string name, string message)
	{
		GameObject gimmick = Find(name);
		// (0, 0, sin 45°, cos 45°) is a quarter turn anticlockwise about z.
		gimmick.transform.localRotation = new Quaternion(0, 0, 0.70710678f, 0.70710678f);
		gimmick.SendMessage(message);
		return gimmick;
	}

	private static void Run(params string[] commands)
	{
		// Commands run in the order given, each acting on the scene as the one before left it.
		foreach (string command in commands) {
			Host.Run(command);
		}
	}

	[Fact]
	public void TitleShowsUserIdVersionSignInAndSoundState()
	{
		UserIdManager.user_id = "12345";
		Host.Boot("title");
		// 12345 is padded to nine digits and split into groups of three.
		Assert.Equal("ID 000 012 345", Find("UserIdLabel").GetComponent<UILabel>().text);
		Assert.Equal("Ver. 1.0.0", Find("VersionLabel").GetComponent<UILabel>().text);
		Assert.True(Enabled("ButtonSignIn"));
		Assert.Null(Find("ButtonSoundOn"));

		// Signing in and a nonzero volume take effect only after the reload; a volume of 0.5
		// counts as sound on.
		Social.localUser.authenticated = true;
		AudioListener.volume = 0.5f;
		Host.Load("title");
		Assert.False(Enabled("ButtonSignIn"));
		Assert.NotNull(Find("ButtonSoundOn"));
		Assert.Null(Find("ButtonSoundOff"));
	}

	[Fact]
	public void TitleMenusOpenAndCloseByButtonsAndBackKey()
	{
		bool quit = false;
		System.Action onQuit = () => quit = true;
		Host.Boot("title");
		// The option panel opens by its button, the exit panel by the back key; the back key closes both.
		foreach (string[] menu in new[] { new[] { "press ButtonOption", "OptionPlate" }, new[] { "key escape", "ExitPlate" } }) {
			Run(menu[0]);
			Assert.Equal(0, Find(menu[1]).transform.position.y);
			Assert.False(Enabled("ButtonStart"));
			Run("key escape");
			Assert.Equal(-4, Find(menu[1]).transform.position.y);
			Assert.True(Enabled("ButtonStart"));
		}

		Run("press ButtonExit");
		// The handler is attached only around the Yes press, so only that press can set quit.
		Application.quitting += onQuit;
		Run("press ButtonExitYes");
		Application.quitting -= onQuit;
		Assert.True(quit);
	}

	[Fact]
	public void SoundOffAndOnAreSavedAndRestored()
	{
		Host.Boot("title");
		Run("press ButtonOption", "press ButtonSoundOff");
		Assert.Equal(0, AudioListener.volume);
		Assert.Equal(0, new DataBaseV2().GetSound());
		// SetVolume applies the saved setting, so a saved 0 stays 0 here, and further down a saved
		// 1 restores a volume that was forced to 0.
		SingletonBase<SilentCheckManager>.instance.SetVolume();
		Assert.Equal(0, AudioListener.volume);

		Run("press ButtonSoundOn");
		Assert.Equal(1, AudioListener.volume);
		Assert.Equal(1, new DataBaseV2().GetSound());
		AudioListener.volume = 0;
		SingletonBase<SilentCheckManager>.instance.SetVolume();
		Assert.Equal(1, AudioListener.volume);
	}

	[Fact]
	public void SilentAndVibrateModesMuteAndOtherValuesCountAsNormal()
	{
		Host.Boot("title");
		SilentCheckManager silent = SingletonBase<SilentCheckManager>.instance;
		// The answers table gives the value the Java call returns: 1 mutes the sound, and so does
		// 2 below.
		AndroidJavaClass.answers["SilentCheck.CheckSilentMode"] = 1;
		// One frame lets the first check run; "foreground" runs it again.
		Run("frames 1");
		Assert.Equal(0, AudioListener.volume);
		Assert.True(silent.IsSilence());

		AndroidJavaClass.answers["SilentCheck.CheckSilentMode"] = 7;
		// 7 is not a muting value, so the volume goes back to 1.
		Run("foreground");
		Assert.Equal(1, AudioListener.volume);
		Assert.False(silent.IsSilence());

		AndroidJavaClass.answers["SilentCheck.CheckSilentMode"] = 2;
		Run("foreground");
		Assert.Equal(0, AudioListener.volume);
		// While muted, pressing sound on leaves the volume at 0.
		Run("press ButtonOption", "press ButtonSoundOn");
		Assert.Equal(0, AudioListener.volume);
	}

	[Fact]
	public void AchievementsAndLeaderboardsSignInFirstWhenSignedOut()
	{
		Host.Boot("title");
		Run("press ButtonOption", "press ButtonAchievement");
		string shown = log.ToString();
		// Sign-in must be logged before the achievements are shown, and it disables the sign-in
		// button.
		Assert.True(shown.IndexOf("Social: signed in") < shown.IndexOf("Social: achievements"));
		Assert.False(Enabled("ButtonSignIn"));

		Social.localUser.authenticated = false;
		// Signing out and then pressing the leaderboard signs in again before the leaderboards are
		// shown.
		Run("press ButtonLeaderboard");
		Assert.True(Social.localUser.authenticated);
		Assert.Contains("Social: leaderboards", log.ToString());
	}

	[Fact]
	public void PagesOpenAndTheContactPanelSwapsTheOptionButtons()
	{
		Host.Boot("title");
		// The contact panel replaces the option buttons until it is closed, here by Send and then
		// Close.
		Run("press ButtonOption", "press ButtonPolicy", "press ButtonCopyright", "press ButtonOtoiawase");
		Assert.Null(Find("ButtonAchievement"));
		Assert.Null(Find("ButtonSoundOff"));
		Run("press ButtonOtoiawaseSend", "press ButtonOtoiawaseClose");
		Assert.NotNull(Find("ButtonAchievement"));
		string shown = log.ToString();
		foreach (string page in new[] { "kiyaku", "copyright", "otoiawase" }) {
			// Each page opens ServerUrlManager.BaseUrl plus its page name and ".html".
			Assert.Contains("Application.OpenURL " + ServerUrlManager.BaseUrl + page + ".html", shown);
		}

		// The first back key closes only the contact panel and brings back the option buttons; the
		// second closes the option panel.
		Run("press ButtonOtoiawase", "key escape");
		Assert.NotNull(Find("ButtonPolicy"));
		Run("key escape");
		Assert.True(Enabled("ButtonStart"));
	}

	[Fact]
	public void ShuttersCloseAndOpen()
	{
		Host.Boot("title");
		// The shutters are already at their closed x right after the call, and the load of
		// stage_select is logged exactly once.
		Find("TitleUI").GetComponent<TitleUI>().Close("PressButtonStart");
		Assert.Equal(0.16f, Find("ShutterLeft").transform.position.x);
		Assert.Equal(-0.35f, Find("ShutterRight").transform.position.x);
		Assert.Single(log.ToString().Split('\n'), l => l.StartsWith("Application.LoadLevel stage_select"));

		Host.Boot("stage_3");
		TransitionUI transition = Find("TransitionUI").GetComponent<TransitionUI>();
		transition.Close();
		Assert.Equal(0.13f, Find("ShutterLeft").transform.position.x);
		transition.Open();
		Assert.Equal(1.95f, Find("ShutterRight").transform.position.x);
	}

	[Fact]
	public void StageSelectShowsLocksAndBoltsAndLoadsStages()
	{
		// Stage 3 is unlocked with 1 bolt, so its button is enabled with the one-bolt sprite,
		// while stage 2 stays locked.
		new DataBaseV2().UpdateStage(new Stage { Id = 3, Bolt = 1, Lock = 0 });
		Host.Boot("stage_select");
		Assert.All(Enumerable.Range(1, 20), i => Assert.NotNull(Find(i.ToString())));
		Assert.False(Enabled("2"));
		Assert.True(Enabled("3"));
		Assert.Equal("ui_select_neji_1", Sprite("3/Neji"));
		// Pressing the disabled button for stage 2 loads nothing.
		Run("press 2");
		Assert.Equal("stage_select", Application.loadedLevelName);
		Run("press 3");
		Assert.Equal("stage_3", Application.loadedLevelName);

		Host.Boot("stage_select");
		Run("key escape");
		Assert.Equal("title", Application.loadedLevelName);
	}

	[Fact]
	public void SwitchTapsToggleGimmicksUntilPaused()
	{
		Host.Boot("stage_3");
		// Each tap toggles the machine, which is seen through its sound.
		Run("tap RightWindMachine/Switcher");
		Assert.True(Find("RightWindMachine").GetComponent<AudioSource>().isPlaying);
		Run("tap RightWindMachine/Switcher");
		Assert.False(Find("RightWindMachine").GetComponent<AudioSource>().isPlaying);

		// After Pause, time is stopped and taps no longer start a gimmick.
		Run("send PauseUI Pause", "tap TopDownMagnet/Switcher");
		Assert.Equal(0, Time.timeScale);
		Assert.False(Find("TopDownMagnet").GetComponents<AudioSource>()[0].isPlaying);
	}

	[Fact]
	public void WindPushesWhenOnAndMagnetPullsTowardItsCentre()
	{
		Host.Boot("stage_3");
		// A machine that is off leaves the body's velocity at 0.
		Assert.Equal(0, Host.Trigger(Find("RightWindMachine")).velocity.x);
		Run("tap RightWindMachine/Switcher", "tap TopDownMagnet/Switcher");
		Rigidbody2D pushed = Host.Trigger(Find("RightWindMachine"));
		// When on, the wind sets the velocity to (10, 10) and the spin to -1.
		Assert.Equal(10, pushed.velocity.x, 3);
		Assert.Equal(10, pushed.velocity.y, 3);
		Assert.Equal(-1, pushed.angularVelocity, 3);
		Rigidbody2D pulled = Host.Trigger(Find("TopDownMagnet"));
		// The magnet pulls only along x, by -10 × 125 × Time.frame.
		Assert.Equal(-10 * 125 * Time.frame, pulled.velocity.x, 3);
		Assert.Equal(0, pulled.velocity.y);

		Turned("RightWindMachine", "Awake");
		Run("tap RightWindMachine/Switcher");
		// After a quarter turn and a new Awake, (10, 10) turns into (-10, 10), so the push follows
		// the machine's rotation.
		Rigidbody2D turned = Host.Trigger(Find("RightWindMachine"));
		Assert.Equal(-10, turned.velocity.x, 3);
		Assert.Equal(10, turned.velocity.y, 3);
	}

	[Fact]
	public void TutorialFreezesTimeUntilItsSwitchIsTappedAfterTheCount()
	{
		Host.Boot("stage_2");
		// copied_default is the material that dims the scene while the tutorial waits; the spring
		// keeps a material of its own.
		Material dimmed = Find("TutorialController").GetComponent<TutorialController>().copied_default;
		SpriteRenderer spring = Find("TutorialSpring").GetComponent<SpriteRenderer>();
		Run("trigger TutorialController");
		Assert.Equal(0, Time.timeScale);
		Assert.NotEqual(new Color(1, 1, 1), dimmed.color);
		Assert.NotSame(dimmed, spring.material);
		Assert.NotNull(Find("FingerIcon"));

		// A tap before the count has run is ignored, and time stays frozen.
		Run("tap TutorialSpring/SpringSwitcher");
		Assert.Equal(0, Time.timeScale);
		// After 45 frames the same tap restores time and the default colour, puts the dimmed
		// material back on the spring and removes the finger icon.
		Run("frames 45", "tap TutorialSpring/SpringSwitcher");
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(new Color(1, 1, 1), dimmed.color);
		Assert.Same(dimmed, spring.material);
		Assert.Null(Find("FingerIcon"));
		Turned("TutorialSpring", "Start").SendMessage("CallBackAnimation");
		// The turned spring, once its animation ends, launches the body at -7 in x.
		Assert.Equal(-7, Host.Trigger(Find("TutorialSpring")).velocity.x, 3);

		Host.Boot("stage_4");
		// The tutorial wind machine turned a quarter and switched on still pushes (10, 10).
		Turned("TutorialWindMachine", "Awake").SendMessage("ToggleSwitch");
		Rigidbody2D blown = Host.Trigger(Find("TutorialWindMachine"));
		Assert.Equal(10, blown.velocity.x, 3);
		Assert.Equal(10, blown.velocity.y, 3);

		Host.Boot("stage_1");
		Assert.NotNull(Find("FingerIcon"));
		// In stage_1 the finger shows at once and the player is drawn with custom_material.
		Assert.Same(Find("TutorialController").GetComponent<TutorialController>().custom_material, Find("Player").GetComponent<SpriteRenderer>().material);
	}

	[Fact]
	public void BoltsAndResultAreShownSavedAndReported()
	{
		Host.Boot("stage_1");
		Social.localUser.authenticated = true;
		Run("send ResultUI GetBolt", "send ResultUI GetBolt");
		// Two bolts show the two-bolt sprite.
		Assert.Equal("ui_stage_neji_2", Sprite("GotNejiNum"));
		Run("send ResultUI Result");
		Assert.Equal("ui_comment_2", Sprite("ResultComment"));
		// The comment sprite is scaled to 280/200 = 1.4 in x.
		Assert.Equal(280f / 200f, Find("ResultComment").transform.localScale.x, 3);
		Assert.Equal(new[] { "neji_UI", "neji_UI", "neji_UI_empty" }, new[] { Sprite("ResultScrew1"), Sprite("ResultScrew2"), Sprite("ResultScrew3") });
		Assert.Null(Find("Light"));
		Stage saved = new DataBaseV2().GetStage("id", "1");
		// The result saves the stage's 2 bolts and leaves it unlocked, and it reports the bolt
		// total of 2 as a score.
		Assert.Equal(2, saved.Bolt);
		Assert.False(saved.IsLock());
		Assert.Equal(new[] { "e_2_はじめてのお迎え" }, Social.achievements.Keys);
		Assert.Equal(2, Social.scores["e_0_集めたネジの数"]);
	}

	[Fact]
	public void DeathClearAndBoltTotalsUnlockTheirTiers()
	{
		DataBaseV2 db = new DataBaseV2();
		Host.Boot("stage_3");
		Social.localUser.authenticated = true;
		for (int i = 1; i <= 20; i++) {
			Run("send ResultUI UpdateDeath");
			// Achievements are cleared after each death, so only a new unlock shows: none for
			// deaths 1 to 9, e_9 from 10 and e_10 from 20.
			Assert.Equal(i >= 20 ? "e_10_不屈のヒーロー" : i >= 10 ? "e_9_めげないこころ" : null, Social.achievements.Keys.LastOrDefault());
			Social.achievements.Clear();
		}
		// 28 clears are added first, so the two UpdateClear calls reach 29 (no tier) and then 30
		// (e_11).
		for (int i = 1; i < 29; i++) {
			db.IncClear();
		}
		foreach (string tier in new[] { null, "e_11_探検家" }) {
			Run("send ResultUI UpdateClear");
			Assert.Equal(tier, Social.achievements.Keys.LastOrDefault());
		}
		for (int i = 1; i < 20; i++) {
			db.IncClear();
		}
		// Nineteen stages at 3 bolts give 57, and three bolts on stage 3 make 60 at the result.
		foreach (int id in Enumerable.Range(1, 20).Where(id => id != 3)) {
			db.UpdateStage(new Stage { Id = id, Bolt = 3, Lock = 0 });
		}
		Social.achievements.Clear();
		Run("send ResultUI GetBolt", "send ResultUI GetBolt", "send ResultUI GetBolt", "send ResultUI Result");
		// That result unlocks exactly these two achievements, in this order.
		Assert.Equal(new[] { "e_12_からくりマイスター", "e_7_たつじんロボ" }, Social.achievements.Keys);
	}

	[Fact]
	public void AfterTheResultPlayAgainNextOrStageSelect()
	{
		Host.Boot("stage_5");
		Run("send ResultUI Result", "press ButtonPlayAgain");
		Assert.Equal("stage_5", Application.loadedLevelName);
		Run("send ResultUI Result", "press ButtonGotoNext");
		Assert.Equal("stage_6", Application.loadedLevelName);
		Run("send ResultUI Result", "press ButtonGotoStageSelect");
		Assert.Equal("stage_select", Application.loadedLevelName);

		Host.Boot("stage_20");
		// On the last stage, Next is disabled and GotoNextStage loads nothing.
		Run("send ResultUI Result", "send ResultUI GotoNextStage");
		Assert.False(Enabled("ButtonGotoNext"));
		Assert.Equal("stage_20", Application.loadedLevelName);
		Run("press ButtonGotoStageSelect");
		// The first stage select after clearing stage 20 goes to Ending; after a new boot the same
		// press goes to stage_select.
		Assert.Equal("Ending", Application.loadedLevelName);
		Host.Boot("stage_20");
		Run("send ResultUI Result", "press ButtonGotoStageSelect");
		Assert.Equal("stage_select", Application.loadedLevelName);
	}

	[Fact]
	public void ComingBackFromTheBackgroundPausesAndRechecksTheUser()
	{
		Host.Boot("stage_3");
		Run("background");
		// Going to the background alone neither pauses the game nor sets the user id.
		Assert.Equal(1, Time.timeScale);
		Assert.Null(UserIdManager.user_id);
		Run("foreground", "tap RightWindMachine/Switcher");
		// Coming back pauses the game, so the tap starts nothing, and the user check sets the id.
		Assert.Equal(0, Time.timeScale);
		Assert.False(Find("RightWindMachine").GetComponent<AudioSource>().isPlaying);
		Assert.NotNull(UserIdManager.user_id);
	}

	[Fact]
	public void EachSceneShowsItsAdsAndTitleButtonsHideTheBanner()
	{
		Host.Boot("title");
		// The title shows a banner and a popup. Opening the option or exit panel hides both, and
		// closing the option panel brings back only the banner.
		Assert.Equal(new[] { "banner 2", "popup 1" }, Ads());
		Run("press ButtonOption");
		Assert.Empty(Ads());
		Run("press ButtonOptionExit");
		Assert.Equal(new[] { "banner 2" }, Ads());
		Run("press ButtonExit");
		Assert.Empty(Ads());
		Run("press ButtonExitNo", "press ButtonStart");
		// Each scene shows its own ads, and the stages place the icon in different corners.
		Assert.Equal(new[] { "banner 3" }, Ads());
		Host.Load("stage_3");
		Assert.Equal(new[] { "icon 1 BOTTOM_RIGHT" }, Ads());
		Host.Load("stage_4");
		Assert.Equal(new[] { "icon 1 TOP_LEFT" }, Ads());
		Host.Load("Ending");
		Assert.Equal(new[] { "banner 6" }, Ads());
	}
}
