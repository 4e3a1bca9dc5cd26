using UnityEngine;

/// <summary>
/// Picks which ad to show for each scene. On every level load it sorts the scene name into a
/// SceneType, finds the NGUI camera, and LoadSceneAd hides the current ad and asks
/// OmotenashiManager for a banner, popup or icon. Update watches for button releases on the NGUI
/// camera and passes the button name to ButtonPressedAd, which hides or shows the title banner
/// again.
/// </summary>
public class ShowAdManager : SingletonBase<ShowAdManager> {

	private enum AdType{
		def = 0,
		banner,
		popup,
		icon
	}

	private enum SceneType{
		/// <summary>
		/// Starting at 1 makes title 2, stage_select 3, stage 4, opening 5 and ending 6. These
		/// values are the show ids passed for banners, so the title banner uses id 2.
		/// </summary>
		def = 1,
		title ,
		stage_select ,
		stage,

		opening,
		ending
	}

	//シーンチェンジにより シーンをまたいで表示・非表示を行なうためのフラグ管理
	private string nowScene = string.Empty;
	private SceneType nowSceneType = SceneType.def;

	//ステージにより表示位置を変更するアイコンの処理
	public OmotenashiManager.AdPos defaultIconPos = OmotenashiManager.AdPos.BOTTOM_RIGHT;
	public OmotenashiManager.AdPos irregularIconPos;
	/// <summary>
	/// Stages whose icon uses irregularIconPos. Matching is exact against "stage_"+id, so "stage_4"
	/// matches and "stage_14" does not.
	/// </summary>
	private string[] irregularIds = new string[]{"4", "10", "16", "17"};
	private bool irregularStageFlag = false;

	private UICamera uiCamera;



	// Use this for initialization
	void Start () {
	}

	private void LoadSceneAd(){
		// Every listed scene type hides the current ad first. def matches no case, so whatever is
		// showing stays.
		switch (nowSceneType) {
		case SceneType.title:
			HideAd();
			ShowAd (AdType.banner, (int)nowSceneType);
			ShowAd (AdType.popup, 1);
			break;
		case SceneType.stage_select:
			HideAd();
			ShowAd (AdType.banner, (int)nowSceneType);
			break;
		case SceneType.stage:
			HideAd();
			ShowAd (AdType.icon, 1);
			break;

		case SceneType.opening:
			HideAd();
			ShowAd (AdType.banner, (int)nowSceneType);
			break;
		case SceneType.ending:
			HideAd();
			ShowAd (AdType.banner, (int)nowSceneType);
			break;
		}
	}

	private void ButtonPressedAd(string buttonName){
		switch (nowSceneType) {
		case SceneType.title:
			// Only the title scene reacts: Option and Exit hide the banner, and ExitNo and
			// OptionExit show it again.
			switch(buttonName){
			case "ButtonOption":
				HideAd ();
				break;
			case "ButtonExit":
				 HideAd ();
				break;
			case "ButtonExitNo":
				 ShowAd (AdType.banner, (int)nowSceneType);
				break;
			case "ButtonOptionExit":
				 ShowAd (AdType.banner, (int)nowSceneType);
				break;
			}
			break;
		}
	}

	// Update is called once per frame
	public void Update () {
		if (uiCamera != null) {
			for (int i=0; i<Input.touchCount; i++) {
				if (Input.GetTouch(i).phase == TouchPhase.Ended || Input.GetTouch(i).phase == TouchPhase.Canceled) {
					// A release counts as a press only when it ends on the same object that was
					// selected.
					if (UICamera.selectedObject != null && UICamera.selectedObject == UICamera.hoveredObject) {
						//押されたオブジェクトをもとに、広告処理
						ButtonPressedAd(UICamera.selectedObject.name);
					}
				}
			}

			// The mouse path runs only in the editors and desktop players. Both down and up are
			// checked, but only the up event acts.
			if (Application.platform == RuntimePlatform.WindowsEditor ||
			    Application.platform == RuntimePlatform.OSXEditor ||
			    Application.platform == RuntimePlatform.OSXPlayer   ||
			    Application.platform == RuntimePlatform.WindowsPlayer) {

				if (Input.GetMouseButtonDown(0) || Input.GetMouseButtonUp(0)) {
					
					bool up = Input.GetMouseButtonUp(0);
					
					if (up && UICamera.selectedObject != null && UICamera.selectedObject == UICamera.hoveredObject) {
						//押されたオブジェクトをもとに、広告処理
						ButtonPressedAd(UICamera.selectedObject.name);
					}
				}
			}
		}
	}

	// Called whenever a new level is loaded
	void OnLevelWasLoaded(){
		string scene = Application.loadedLevelName;
		// ステージの初期化
		uiCamera = null;
		irregularStageFlag = false;

		// The later checks can override this one, and a name that matches none of them keeps the
		// previous type. Contains is case-sensitive.
		if (scene.Contains("stage")) {
			if(scene != "stage_select"){
				nowSceneType = SceneType.stage;

				// 特殊配置用カメラの呼び出しをするステージを探し、広告表記枠の位置を変更する
				foreach(string id in irregularIds){
					if(scene == "stage_" + id){
						irregularStageFlag = true;
					}
				}
			}else if(scene == "stage_select"){
				nowSceneType = SceneType.stage_select;
			}
		}
		if (scene.Contains("title")) {
			nowSceneType = SceneType.title;
		}
		if (scene.Contains("Opening")) {
			nowSceneType = SceneType.opening;
		}
		if (scene.Contains("Ending")) {
			nowSceneType = SceneType.ending;
		}
		// NGUIカメラの設定
		GameObject uiCameraObject = GameObject.Find ("NGUICamera");
		if(uiCameraObject != null){
			uiCamera = uiCameraObject.GetComponent<UICamera>();
		}

		// 最終設定
		nowScene = scene;
		LoadSceneAd ();
	}

	private void ShowAd(AdType ad, int showId=1){
		
		switch (ad) {
		case AdType.banner:
			SingletonBase<OmotenashiManager>.instance.ShowAd (showId);
			break;
		case AdType.icon:
			if(irregularStageFlag){
				SingletonBase<OmotenashiManager>.instance.ShowIcon (showId, irregularIconPos);
			}else{
				SingletonBase<OmotenashiManager>.instance.ShowIcon (showId, defaultIconPos);
			}
			break;
		case AdType.popup:
			SingletonBase<OmotenashiManager>.instance.ShowPopUp (showId);
			break;
		}
	}
	private void HideAd(){
		SingletonBase<OmotenashiManager>.instance.HideAd ();
	}


	private int GetShowID(AdType ad, int id=0){
		// For example, banner (1)×100 + title (2)×10 + 0 gives 120.
		return ((int)ad * 100) + ((int)nowSceneType * 10) +id;
	}
}
