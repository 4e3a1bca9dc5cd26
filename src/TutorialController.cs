/*
 * Shows and hides a stage's tutorial overlay, chosen by scene name. Awake finds the finger icon,
 * the tutorial messages and the pause UI. Start hides them and resets copied_default to white. It
 * then opens tutorial 1 or 11 at once, or, for stages 2, 4 and 6, keeps the tutorial object that
 * is sent Tutorial when something enters this trigger. OpenTutorial locks the pause UI, dims
 * copied_default, shows the overlay and moves the target sprites to custom_material. CloseTutorial
 * reverses this for the stage number that the tutorial objects send back.
 */
using UnityEngine;
using System.Collections.Generic;

public class TutorialController : MonoBehaviour {
	GameObject finger_icon;
	GameObject[] tutorial_messages;
	GameObject tutorialObj;
	static Dictionary<string, int> kv;
    static Dictionary<string, int> kw;
	GameObject pauseUI;
	string current_scene;
	int count;
	GameObject[] tutorial_targets;
	SpriteRenderer tutorial_target_1;
	SpriteRenderer tutorial_target_2;

	public Material copied_default;
	public Material custom_material;

	void Awake () {
		current_scene = Application.loadedLevelName;

		if(this.finger_icon == null){
			this.finger_icon = GameObject.Find("FingerIcon");
		}

		if(this.tutorial_messages == null){
			this.tutorial_messages = GameObject.FindGameObjectsWithTag("TutorialMessage");
		}

		if(this.pauseUI == null){
			this.pauseUI = GameObject.Find("PauseUI");
		}
	}
	
	void Start () {
		if(this.finger_icon != null){
			this.finger_icon.active = false;
		}
		for (int i = 0; i < this.tutorial_messages.Length; i++) {
			this.tutorial_messages[i].active = false;
		}
		// copied_default is a material asset, so every renderer that uses it shares this colour.
		// OpenTutorial darkens it to (0.55, 0.50, 0.45) and CloseTutorial restores white.
		this.copied_default.color = new Color(1,1,1);

		switch(current_scene){
		case "stage_1":
			// ステージ１ではストーリー初期にチュートリアル
			OpenTutorial(1);
			break;
		case "stage_2":
			this.tutorialObj = GameObject.Find("TutorialSpring");
			break;
		case "stage_4":
			this.tutorialObj = GameObject.Find("TutorialWindMachine");
			break;
		case "stage_6":
			this.tutorialObj = GameObject.Find("TutorialMagnet");
			break;
		case "stage_11":
			// ステージ11ではチュートリアル初期にチュートリアル
			OpenTutorial(11);
			break;
		}
	}
	
	void Update () {
	
	}

	void OnTriggerEnter2D(Collider2D col){
		if(this.tutorialObj != null){
			// Sent on every trigger entry; the receiving object decides what to do with repeats.
			this.tutorialObj.SendMessage("Tutorial");
		}
		switch(current_scene){
		case "stage_2":
			OpenTutorial(2);
			break;
		case "stage_4":
			OpenTutorial(4);
			break;
		case "stage_6":
			OpenTutorial(6);
			break;
		}
	}

	public void OpenTutorial(int stg){
		this.pauseUI.SendMessage("TutorialLock");
		this.copied_default.color = new Color(0.55f, 0.50f, 0.45f);
		if(this.finger_icon != null){
			this.finger_icon.active = true;
		}
		for (int i = 0; i < this.tutorial_messages.Length; i++) {
			this.tutorial_messages[i].active = true;
		}
		if(stg == 1){
			// Stage 1 targets are found by the names "Player" and "hime" and cached;
			// CloseTutorial(1) reuses those cached renderers, so it must come after
			// OpenTutorial(1).
			this.tutorial_target_1 = GameObject.Find("Player").GetComponent<SpriteRenderer>();
			this.tutorial_target_1.material = this.custom_material;
			this.tutorial_target_2 = GameObject.Find("hime").GetComponent<SpriteRenderer>();
			this.tutorial_target_2.material = this.custom_material;
		}else if(stg == 2 || stg == 4 || stg == 6 || stg == 11){
			// Other stages find their targets by tag again on both open and close, so the tagged
			// set must stay the same in between.
			this.tutorial_targets = GameObject.FindGameObjectsWithTag("TutorialObject");
			foreach (GameObject o in tutorial_targets) {
				SpriteRenderer object_sp = o.GetComponent<SpriteRenderer>();
				object_sp.material = this.custom_material;
			}
		}
	}
	
	public void CloseTutorial(int stg){
		this.copied_default.color = new Color(1, 1, 1);
		if(this.finger_icon != null){
			this.finger_icon.active = false;
		}
		for (int i = 0; i < this.tutorial_messages.Length; i++) {
			this.tutorial_messages[i].active = false;
		}
		if(stg == 1){
			this.tutorial_target_1.material = this.copied_default;
			this.tutorial_target_2.material = this.copied_default;
		}else if(stg == 2 || stg == 4 || stg == 6 || stg == 11){
			this.tutorial_targets = GameObject.FindGameObjectsWithTag("TutorialObject");
			foreach (GameObject o in tutorial_targets) {
				SpriteRenderer object_sp = o.GetComponent<SpriteRenderer>();
				object_sp.material = this.copied_default;
			}
		}
	}
}
