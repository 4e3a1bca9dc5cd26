/*
 * Runs the title screen. On Start it finds the scene's music, game-service and otoiawase objects,
 * starts the BGM, fills the user id and version labels, caches each plate's TweenPosition
 * components, and sets the sign-in and sound buttons from the current state. A private State field
 * records which panel is open. Button handlers and the Escape key move between states and disable
 * the main buttons while a plate is up. Escape first sets exit_playing and starts a plate tween,
 * and the *TweenDelegate methods settle the state afterwards, so a second Escape during that
 * window hits the default case and is ignored. Close and Open slide two shutter images with
 * iTween.
 */
using UnityEngine;

public class TitleUI : MonoBehaviour {
	/// <summary>
	/// exit_playing marks a plate tween in progress; while it is set, the state checks in the
	/// button handlers fail, so they only toggle buttons and sound.
	/// </summary>
	public enum State {
		title,
		option,
		otoiawase,
		exit,
		copyright,
		exit_playing
	}

	public GameObject main_camera;
	public UIButton button_start_ui;
	public UIButton button_option_ui;
	public UIButton button_exit_ui;
	public UIButton button_option_exit_ui;
	public UIButton logo_dortedor_ui;
	public UIButton logo_chogetsuku_ui;
	public GameObject button_start;
	public GameObject button_option;
	public GameObject button_exit;
	public GameObject button_signin;
	public GameObject button_option_exit;
	public GameObject button_sound_on;
	public GameObject button_sound_off;
	public GameObject button_achievement;
	public GameObject button_policy;
	public GameObject button_leaderboard;
	public GameObject button_otoiawase;
	public GameObject button_copyright;
	public GameObject copyright;
	public GameObject exit_plate;
	public GameObject option_plate;
	public GameObject otoiawase_plate;
	public GameObject img_shutter_left;
	public GameObject img_shutter_right;
	public GameObject userIdLabel;
	public GameObject versionLabel; 
	private GameServiceManager service;
	private OtoiawaseManager otoiawaseManager;
	public AudioSource audioSource;
	/// <summary>
	/// Update plays index 0 of exitTweens to show the exit plate and index 1 of each array to hide
	/// a plate, so every plate needs its TweenPosition components in that order.
	/// </summary>
	private TweenPosition[] exitTweens;
	private TweenPosition[] optionTweens;
	private TweenPosition[] otoiawaseTweens;
	private DataBaseV2 mydb;
	public string version;
	public string userId;

	/// <summary>
	/// Never set in Start, so it begins as title, the enum's first value.
	/// </summary>
	private State state;
	private GameObject musicSingleton;

	void Start () {
		// 音設定はオフデフォルト
		button_sound_on.SetActive(false);
		copyright.SetActive(false);

		// シングルトンオブジェクトを取得
		musicSingleton = GameObject.Find("MusicSingleton");

		// GameServiceManagerを取得
		service = GameObject.Find("GameServiceManager").GetComponent<GameServiceManager>();

		// OtoiawaseManagerを取得
		otoiawaseManager = GameObject.Find("OtoiawaseManager").GetComponent<OtoiawaseManager>();

		// DataBase情報
		mydb = new DataBaseV2();

		if (musicSingleton != null){
			musicSingleton.SendMessage ("PlayBGM01");
		}

		// タイトル画面 UserId Version表示
		UILabel userIdUILabel = userIdLabel.GetComponent<UILabel>();
		UILabel versionUILabel = versionLabel.GetComponent<UILabel>();

		version = BundleVersion.version;
		userId = UserIdManager.user_id;
		// Pads the id to 9 digits and splits it into groups of three: "12345" becomes "000012345",
		// then "000 012345", then "000 012 345". Ids of 9 or more characters get no padding.
		string zeroPadding = string.Empty;
		if (userId != string.Empty && userId != null){
			for(int i=0; i < 9-userId.Length; ++i){
				zeroPadding += "0";
			}
			userId = zeroPadding + userId;
			userId = userId.Insert(3, " ");
			userId = userId.Insert(7, " ");
			// Appended with +=, so whatever text the label already has stays in front as a prefix.
			userIdUILabel.text += userId;
		}else{
			userIdUILabel.text = string.Empty;
		}
		// Also appended, after the label's existing text.
		versionUILabel.text += version;

		exitTweens = exit_plate.GetComponents<TweenPosition>();
		optionTweens = option_plate.GetComponents<TweenPosition>();
		otoiawaseTweens = otoiawase_plate.GetComponents<TweenPosition>();

		// GooglePlay端末の場合のみサインインボタンを表示
		if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.WindowsEditor){
			this.button_signin.SetActive(true);
		}
		// iOSはゲームセンター表示
		if(Application.platform == RuntimePlatform.IPhonePlayer){
			SingletonBase<GameServiceManager>.instance.LogOn(null);
		}

		// 既にサインイン済み場合はサインインボタンを非表示
		if(service.is_signed_in){
			UIButton button_signin_ui = button_signin.GetComponent<UIButton>();
			button_signin_ui.isEnabled = false;
		}

		// 音量が最大でない場合, 音量OFFボタンを表示
		if (AudioListener.volume < 1f){
			// SoundOff also stores the off setting through mydb.SetSound.
			SoundOff ();
		}
	}
	
	/// <summary>
	/// Starts a log-on only when not signed in, and disables the button in both branches. If the
	/// service still reports not signed in on the next frame, UpdateButtonSignIn enables the button
	/// again.
	/// </summary>
	public void GoogleLogOn(){
		UIButton button_signin_ui = button_signin.GetComponent<UIButton>();
		if(!service.is_signed_in){
			service.LogOn(null);
			button_signin_ui.isEnabled = false;
		}else if(service.is_signed_in){
			button_signin_ui.isEnabled = false;
		}
	}

	// サインインボタンを表示する.
	public void UpdateButtonSignIn() {
		UIButton button_signin_ui = button_signin.GetComponent<UIButton>();
		// Unity's object truth test; if there is no UIButton, the method does nothing.
		if (button_signin_ui) {
			button_signin_ui.isEnabled = !service.is_signed_in;
		}
	}
	
	void Update () {
		// Android/WIN戻るボタン
		if (Input.GetKeyDown (KeyCode.Escape)){
			switch (state){
			case State.title:
				// The state changes before PressButtonExit runs, so that method's title check
				// fails and it only disables buttons and plays the sound. ExitTweenDelegate later
				// sets exit.
				StateChange(State.exit_playing);
				PressButtonExit();
				exitTweens[0].ResetToBeginning();
				exitTweens[0].Play();
				break;
			case State.exit:
				StateChange(State.exit_playing);
				PressButtonExitNo();
				exitTweens[1].ResetToBeginning();
				exitTweens[1].Play();
				break;
			case State.otoiawase:
				StateChange(State.exit_playing);
				OtoiawaseClose();
				otoiawaseTweens[1].ResetToBeginning();
				otoiawaseTweens[1].Play();
				break;
			case State.option:
				StateChange(State.exit_playing);
				PressButtonOptionExit();
				optionTweens[1].ResetToBeginning();
				optionTweens[1].Play();
				break;
			case State.copyright:
				StateChange(State.option);
				HideCopyright();
				break;
			default:
				break;
			}
		}

		// ゲームセンターの認証状態に応じてサインイン認証ボタンを表示する
		UpdateButtonSignIn();
	}

	void OnApplicationPause(bool pauseStatus){
		// Runs only on resume (pauseStatus false); the database check is started as a coroutine on
		// this behaviour. Pausing does nothing.
		if(pauseStatus == false){
			StartCoroutine(mydb.CheckUserMaster());
		}else{
			return;
		}
	}

	public void ExitTweenDelegate(){
		// Each delegate acts only while the state is still exit_playing, so a callback that
		// arrives after the state has moved on is ignored. This one follows the exit plate
		// opening; the others follow a plate closing.
		if (state == State.exit_playing){
			StateChange(State.exit);
		}
	}

	public void ExitNoTweenDelegate(){
		if (state == State.exit_playing){
			StateChange(State.title);
		}
	}
	
	public void OptionExitTweenDelegate(){
		if (state == State.exit_playing){
			StateChange(State.title);
		}
	}

	public void OtoiawaseExitTweenDelegate(){
		if (state == State.exit_playing){
			StateChange(State.option);
		}
	}

	public void PressButtonStart(){
		// Plays the click sound, then loads the stage_select scene.
		audioSource.Play();
		Application.LoadLevel("stage_select");
	}

	public void PressButtonOption(){
		// The state moves only from title. The five main buttons are disabled regardless, so they
		// cannot be pressed while the plate covers them.
		if (state == State.title){
			StateChange(State.option);
		}
		
		audioSource.Play();
		button_start_ui.isEnabled = false;
		button_option_ui.isEnabled = false;
		button_exit_ui.isEnabled = false;
		logo_dortedor_ui.isEnabled = false;
		logo_chogetsuku_ui.isEnabled = false;
	}
	
	public void PressButtonOptionExit(){
		// Mirrors PressButtonOption: the state returns to title only from option, and the five
		// main buttons are enabled again.
		if (state == State.option){
			StateChange(State.title);
		}
		
		audioSource.Play();
		button_start_ui.isEnabled = true;
		button_option_ui.isEnabled = true;
		button_exit_ui.isEnabled = true;
		logo_dortedor_ui.isEnabled = true;
		logo_chogetsuku_ui.isEnabled = true;
	}
	
	public void SoundOn(){
		audioSource.Play();
		button_sound_on.SetActive ( false );
		button_sound_off.SetActive ( true );
		// イヤホンを接続中なら, ボリュームを上げれない
		if (SingletonBase<SilentCheckManager>.instance.IsSilence() == false){
			AudioListener.volume = 1;	
		}
		mydb.SetSound(true);
	}
	
	public void SoundOff(){
		// Plays no click sound and mutes all audio through AudioListener, then saves the off
		// setting.
		button_sound_on.SetActive ( true );
		button_sound_off.SetActive ( false );
		AudioListener.volume = 0;
		mydb.SetSound(false);
	}

	public void ShowCopyright(){
		Application.OpenURL(ServerUrlManager.CopyRightUrl);
	}

	public void HideCopyright(){
		copyright.SetActive (false);
		// Re-enables the option plate's exit button.
		button_option_exit_ui.isEnabled = true;
	}

	public void ShowPolicy(){
		audioSource.Play();
		Application.OpenURL(ServerUrlManager.KiyakuUrl);
	}

	public void ShowAchievement(){
		audioSource.Play();
		// Not signed in: logs on and passes ShowAchievements as the callback. Signed in: shows
		// them directly. The GoogleLogOn call that follows disables the sign-in button, and if the
		// service still reports not signed in it calls LogOn(null) again.
		if(!service.is_signed_in){
			service.LogOn(service.ShowAchievements);
		}else if(service.is_signed_in){
			service.ShowAchievements();
		}
		GoogleLogOn();
	}

	public void ShowLeaderBoard(){
		audioSource.Play();
		// Same pattern as ShowAchievement, using the leaderboard view.
		if(!service.is_signed_in){
			service.LogOn(service.ShowLeaderBoards);
		}else if(service.is_signed_in){
			service.ShowLeaderBoards();
		}
		GoogleLogOn();
	}
	
	public void ShowOtoiawase(){
		this.otoiawaseManager.OpenOtoiawase ();
	}
	
	public void PressButtonExit(){
		// The state moves to exit only from title. The main buttons are disabled even when Escape
		// has already set exit_playing.
		if (state == State.title){
			StateChange(State.exit);
		}
		
		audioSource.Play();
		button_start_ui.isEnabled = false;
		button_option_ui.isEnabled = false;
		button_exit_ui.isEnabled = false;
		logo_dortedor_ui.isEnabled = false;
		logo_chogetsuku_ui.isEnabled = false;
	}
	
	public void PressButtonExitNo(){
		// The state returns to title only from exit, and the five main buttons are enabled again.
		if (state == State.exit){
			StateChange(State.title);
		}
		audioSource.Play();
		button_start_ui.isEnabled = true;
		button_option_ui.isEnabled = true;
		button_exit_ui.isEnabled = true;
		logo_dortedor_ui.isEnabled = true;
		logo_chogetsuku_ui.isEnabled = true;
	}
	
	public void PressButtonExitYes(){
		Application.Quit();
	}
	
	public void OtoiawaseOpen(){
		// Hides every option-plate button, including both sound buttons, while the otoiawase plate
		// is open.
		if (state == State.option){
			StateChange(State.otoiawase);
		}
		button_achievement.SetActive(false);
		button_leaderboard.SetActive(false);
		button_policy.SetActive(false);
		button_otoiawase.SetActive(false);
		button_sound_on.SetActive(false);
		button_sound_off.SetActive(false);
		button_copyright.SetActive(false);
	}
	
	public void OtoiawaseClose(){
		if (state == State.otoiawase){
			StateChange(State.option);
		}
		button_achievement.SetActive(true);
		button_leaderboard.SetActive(true);
		button_policy.SetActive(true);
		button_otoiawase.SetActive(true);
		// Rebuilds the sound buttons from the stored setting instead of their earlier state. A
		// stored 1 means on and shows the off button; any other value is treated as off.
		bool soundOn = mydb.GetSound() == 1;
		button_sound_on.SetActive(!soundOn);
		button_sound_off.SetActive(soundOn);
		button_copyright.SetActive(true);
	}
	
	public void GotoExit(){
		
	}

	// 現在の選択状態をきり替える
	private void StateChange(State st)
	{
		// All state changes go through here.
		this.state = st;
	}

	public void Close(string next_function)
	{
		// Both shutters move over 0.5 s after a 0.1 s delay.
		iTween.MoveTo(img_shutter_left, iTween.Hash(
			"x", 0.16,
			"easeType", "easeOutExpo",
			"loopType", "none",
			"time", 0.5,
			"delay", 0.1
			));
		
		// Only the right shutter has a completion callback. For example, Close("Foo") sends Foo to
		// this GameObject about 0.6 s later.
		iTween.MoveTo(img_shutter_right, iTween.Hash(
			"x", -0.35,
			"easeType", "easeOutExpo",
			"loopType", "none",
			"time", 0.5,
			"delay", 0.1,
			"oncomplete", next_function,
			"oncompletetarget", this.gameObject
			));
	}
	
	public void Open()
	{
		// Moves both shutters out to x -2.04 and 1.85 with the same timing as Close, with no
		// callback.
		iTween.MoveTo(img_shutter_left, iTween.Hash(
			"x", -2.04,
			"easeType", "easeOutExpo",
			"loopType", "none",
			"time", 0.5,
			"delay", 0.1
			));
		
		iTween.MoveTo(img_shutter_right, iTween.Hash(
			"x", 1.85,
			"easeType", "easeOutExpo",
			"loopType", "none",
			"time", 0.5,
			"delay", 0.1
			));
	}
}
