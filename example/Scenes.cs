using System.Linq;
using UnityEngine;

/// <summary>
/// Builds each scene as its scene file would: the objects the scripts find by name or tag, with
/// their components and public fields, and blank placeholder sprites.
/// </summary>
public static class Scenes
{
	private static readonly int[] tutorialStages = { 1, 2, 4, 6, 11 };

	public static void Build(string scene, bool first)
	{
		if (first) {
			Managers();
		}
		Make("MainCamera", tag: "MainCamera").AddComponent<Camera>();
		int stage;
		if (scene == "title") {
			Title();
		} else if (scene == "stage_select") {
			StageSelect();
		} else if (scene.StartsWith("stage_") && int.TryParse(scene.Substring(6), out stage)) {
			Stage(stage);
		}
	}

	private static GameObject Make(string name, float x = 0, float y = 0, GameObject parent = null, string tag = "Untagged")
	{
		GameObject o = new GameObject(name);
		o.tag = tag;
		o.transform.position = new Vector3(x, y, 0);
		if (parent != null) {
			o.transform.parent = parent.transform;
		}
		return o;
	}

	private static UIButton Button(string name, GameObject parent, params EventDelegate.Callback[] clicks)
	{
		UIButton button = Make(name, parent: parent).AddComponent<UIButton>();
		foreach (EventDelegate.Callback click in clicks) {
			button.onClick.Add(new EventDelegate(click));
		}
		return button;
	}

	private static UISprite Sprite(string name, GameObject parent, string spriteName)
	{
		UISprite sprite = Make(name, parent: parent).AddComponent<UISprite>();
		sprite.spriteName = spriteName;
		return sprite;
	}

	private static Collider2D Box(GameObject o, float size)
	{
		Collider2D box = o.AddComponent<Collider2D>();
		box.size = new Vector2(size, size);
		return box;
	}

	/// <summary>A panel that slides in with its first tween and out with its second.</summary>
	private static TweenPosition[] Plate(string name, EventDelegate.Callback slidIn, EventDelegate.Callback slidOut)
	{
		GameObject plate = Make(name, 0, -4);
		TweenPosition[] tweens = { plate.AddComponent<TweenPosition>(), plate.AddComponent<TweenPosition>() };
		tweens[0].from = tweens[1].to = new Vector3(0, -4, 0);
		tweens[0].to = tweens[1].from = new Vector3(0, 0, 0);
		if (slidIn != null) {
			tweens[0].onFinished.Add(new EventDelegate(slidIn));
		}
		tweens[1].onFinished.Add(new EventDelegate(slidOut));
		return tweens;
	}

	private static void Managers()
	{
		Make("GameServiceManager").AddComponent<GameServiceManager>();
		Make("OtoiawaseManager").AddComponent<OtoiawaseManager>();
		Make("ShowAdManager").AddComponent<ShowAdManager>().irregularIconPos = OmotenashiManager.AdPos.TOP_LEFT;
		Make("SilentCheckManager").AddComponent<SilentCheckManager>();
		Make("OmotenashiManager").AddComponent<OmotenashiManager>();
	}

	private static void Title()
	{
		GameObject.Find("MainCamera").AddComponent<TitleCamera>();
		Make("NGUICamera").AddComponent<UICamera>();
		GameObject root = Make("TitleUI");
		TitleUI ui = root.AddComponent<TitleUI>();
		ui.main_camera = GameObject.Find("MainCamera");
		ui.audioSource = root.AddComponent<AudioSource>();

		TweenPosition[] exit = Plate("ExitPlate", ui.ExitTweenDelegate, ui.ExitNoTweenDelegate);
		TweenPosition[] option = Plate("OptionPlate", null, ui.OptionExitTweenDelegate);
		TweenPosition[] otoiawase = Plate("OtoiawasePlate", null, ui.OtoiawaseExitTweenDelegate);
		ui.exit_plate = exit[0].gameObject;
		ui.option_plate = option[0].gameObject;
		ui.otoiawase_plate = otoiawase[0].gameObject;

		ui.button_start_ui = Button("ButtonStart", root, ui.PressButtonStart);
		ui.button_option_ui = Button("ButtonOption", root, ui.PressButtonOption, option[0].Play);
		ui.button_exit_ui = Button("ButtonExit", root, ui.PressButtonExit, exit[0].Play);
		ui.logo_dortedor_ui = Button("LogoLeft", root);
		ui.logo_chogetsuku_ui = Button("LogoRight", root);
		ui.button_start = ui.button_start_ui.gameObject;
		ui.button_option = ui.button_option_ui.gameObject;
		ui.button_exit = ui.button_exit_ui.gameObject;
		ui.button_signin = Button("ButtonSignIn", root, ui.GoogleLogOn).gameObject;
		ui.button_signin.SetActive(false);
		Button("ButtonExitYes", ui.exit_plate, ui.PressButtonExitYes);
		Button("ButtonExitNo", ui.exit_plate, ui.PressButtonExitNo, exit[1].Play);

		ui.button_option_exit_ui = Button("ButtonOptionExit", ui.option_plate, ui.PressButtonOptionExit, option[1].Play);
		ui.button_option_exit = ui.button_option_exit_ui.gameObject;
		ui.button_sound_on = Button("ButtonSoundOn", ui.option_plate, ui.SoundOn).gameObject;
		ui.button_sound_off = Button("ButtonSoundOff", ui.option_plate, ui.SoundOff).gameObject;
		ui.button_achievement = Button("ButtonAchievement", ui.option_plate, ui.ShowAchievement).gameObject;
		ui.button_leaderboard = Button("ButtonLeaderboard", ui.option_plate, ui.ShowLeaderBoard).gameObject;
		ui.button_policy = Button("ButtonPolicy", ui.option_plate, ui.ShowPolicy).gameObject;
		ui.button_copyright = Button("ButtonCopyright", ui.option_plate, ui.ShowCopyright).gameObject;
		ui.button_otoiawase = Button("ButtonOtoiawase", ui.option_plate, ui.OtoiawaseOpen, otoiawase[0].Play).gameObject;
		Button("ButtonOtoiawaseSend", ui.otoiawase_plate, ui.ShowOtoiawase);
		Button("ButtonOtoiawaseClose", ui.otoiawase_plate, ui.OtoiawaseClose, otoiawase[1].Play);

		ui.copyright = Make("Copyright", parent: ui.option_plate);
		ui.img_shutter_left = Make("ShutterLeft", -2.04f);
		ui.img_shutter_right = Make("ShutterRight", 1.85f);
		ui.userIdLabel = Make("UserIdLabel");
		ui.userIdLabel.AddComponent<UILabel>().text = "ID ";
		ui.versionLabel = Make("VersionLabel");
		ui.versionLabel.AddComponent<UILabel>().text = "Ver. ";
	}

	private static void StageSelect()
	{
		GameObject root = Make("StageUI");
		StageUI ui = root.AddComponent<StageUI>();
		ui.button_se_1 = root.AddComponent<AudioSource>();
		ui.panel = Make("Panel", parent: root);
		ui.complete = Make("Complete", parent: root);
		// The prefab is an asset, not part of the scene: it sits under an inactive holder.
		GameObject assets = Make("Prefabs");
		assets.SetActive(false);
		ui.prefab_button_stage = Make("ButtonStage", parent: assets);
		ui.prefab_button_stage.AddComponent<UIButton>();
		ui.prefab_button_stage.AddComponent<ButtonStage>();
		Sprite("Neji", ui.prefab_button_stage, "ui_select_neji_0");
	}

	private static void Stage(int stage)
	{
		Make("PauseUI").AddComponent<PauseUI>();
		Make("TouchPad").AddComponent<TouchPad>();
		TransitionUI transition = Make("TransitionUI").AddComponent<TransitionUI>();
		transition.img_shutter_left = Make("ShutterLeft", -2.14f);
		transition.img_shutter_right = Make("ShutterRight", 1.95f);

		GameObject root = Make("ResultUI");
		ResultUI result = root.AddComponent<ResultUI>();
		result.button_se_1 = root.AddComponent<AudioSource>();
		result.ui_atlas = root.AddComponent<UIAtlas>();
		for (int i = 0; i <= 3; i++) {
			result.ui_atlas.spriteList.Add(new UISpriteData { name = "ui_comment_" + i, width = 200 + 40 * i, height = 60 });
		}
		result.got_neji_num = Sprite("GotNejiNum", root, "ui_stage_neji_0");
		result.result_comment = Sprite("ResultComment", root, "ui_comment_0");
		result.result_screw1 = Sprite("ResultScrew1", root, "neji_UI_empty");
		result.result_screw2 = Sprite("ResultScrew2", root, "neji_UI_empty");
		result.result_screw3 = Sprite("ResultScrew3", root, "neji_UI_empty");
		result.light = Sprite("Light", root, "light");
		result.button_play_again = Button("ButtonPlayAgain", root, result.PlayAgain).gameObject;
		result.button_goto_next_ui = Button("ButtonGotoNext", root, result.GotoNextStage);
		result.button_goto_next = result.button_goto_next_ui.gameObject;
		result.button_goto_stage_select = Button("ButtonGotoStageSelect", root, result.GotoStageSelect).gameObject;

		GameObject wind = Make("RightWindMachine", -3);
		wind.AddComponent<RightWindMachine>();
		wind.AddComponent<AudioSource>();
		Box(wind, 2);
		GameObject magnet = Make("TopDownMagnet", 3);
		magnet.AddComponent<TopDownMagnet>();
		magnet.AddComponent<AudioSource>();
		magnet.AddComponent<AudioSource>();
		Box(magnet, 2);
		foreach (GameObject gimmick in new[] { wind, magnet }) {
			GameObject switcher = Make("Switcher", gimmick.transform.position.x, -3, gimmick, "Switcher");
			switcher.AddComponent<Switcher>();
			Box(switcher, 0.5f);
		}
		if (tutorialStages.Contains(stage)) {
			Tutorial(stage);
		}
	}

	private static void Tutorial(int stage)
	{
		GameObject root = Make("TutorialController", 0, -6);
		TutorialController controller = root.AddComponent<TutorialController>();
		Box(root, 1);
		controller.copied_default = new Material { name = "CopiedDefault" };
		controller.custom_material = new Material { name = "TutorialHighlight" };
		Make("FingerIcon");
		Make("TutorialMessage1", tag: "TutorialMessage");
		Make("TutorialMessage2", tag: "TutorialMessage");
		foreach (string target in new[] { "Player", "hime" }) {
			Make(target, 0, 6).AddComponent<SpriteRenderer>().material = controller.copied_default;
		}

		GameObject gimmick = null;
		string switcherName = "Switcher";
		if (stage == 2) {
			gimmick = Make("TutorialSpring", 0, 3, tag: "TutorialObject");
			gimmick.AddComponent<TutorialPhysicSpring>().tutorial_controller = root;
			gimmick.AddComponent<Animator>();
			switcherName = "SpringSwitcher";
		} else if (stage == 4) {
			gimmick = Make("TutorialWindMachine", 0, 3, tag: "TutorialObject");
			gimmick.AddComponent<TutorialLeftWindMachine>().tutorial_controller = root;
		} else if (stage == 6) {
			gimmick = Make("TutorialMagnet", 0, 3, tag: "TutorialObject");
			gimmick.AddComponent<TutorialTopDownMagnet>().tutorial_controller = root;
		}
		if (gimmick == null) {
			return;
		}
		gimmick.AddComponent<AudioSource>();
		gimmick.AddComponent<AudioSource>();
		gimmick.AddComponent<SpriteRenderer>().material = controller.copied_default;
		Box(gimmick, 2);
		GameObject switcher = Make(switcherName, 0, -3, gimmick, "Switcher");
		switcher.AddComponent<SpringSwitcher>();
		Box(switcher, 0.5f);
	}
}
