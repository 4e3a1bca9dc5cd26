/*
 * Counts the bolts picked up during a stage and, when Result runs, shows the result panel, saves
 * the stage to the database and reports achievements and a leaderboard score. GetBolt raises
 * num_screw, Result reads it, and UpdateDatabase stores it and sets clear. Start must run before
 * Result, because Start creates db. PlayAgain and GotoStageSelect first call CheckGameClear, which
 * loads the Ending scene instead the first time the last stage is cleared.
 */
using UnityEngine;
using System;

public class ResultUI : MonoBehaviour {
	/// <summary>
	/// Bolt count for this play. GetBolt raises it, and Result turns it into sprite names and the
	/// stored Bolt value, so sprites named "ui_comment_N" must exist for each count reached.
	/// </summary>
	private int num_screw;
	public UISprite got_neji_num;
	public UISprite result_comment;
	public UISprite result_screw1;
	public UISprite result_screw2;
	public UISprite result_screw3;
	public UISprite light;
	public UIButton button_goto_next_ui;
	public GameObject button_play_again;
	public GameObject button_goto_next;
	public GameObject button_goto_stage_select;
	private GameObject pauseUI;	
	public AudioSource button_se_1;
	public UIAtlas ui_atlas;

	private GameServiceManager gameServiceManager;
	private DataBaseV2 db;

	/// <summary>
	/// Only UpdateDatabase sets this, after writing a stage scene's result. CheckGameClear needs
	/// it, so the ending cannot start before the result is saved.
	/// </summary>
	private bool clear;
	public GameObject endingSwticher;

	/// <summary>
	/// Prefix used both to detect stage scenes and to parse the number, e.g. "stage_7".Substring(6)
	/// gives "7".
	/// </summary>
	private string stageFirstName = "stage_";


	void Awake(){
		// Looked up in Awake so OnApplicationPause can use it. Find returns null when no active
		// object has this name.
		pauseUI = GameObject.Find ("PauseUI");
	}
	// Use this for initialization
	void Start () {
		result_comment.enabled = false;
		result_screw1.active = false;
		result_screw2.active = false;
		result_screw3.active = false;
		light.active = false;
		clear = false;

		button_play_again.active = false;
		button_goto_next.active = false;
		button_goto_stage_select.active = false;

		gameServiceManager = GameObject.Find ("GameServiceManager").GetComponent<GameServiceManager>();

		// Only searched for when nothing was set in the inspector and the scene name contains
		// "20".
		if (endingSwticher == null && Application.loadedLevelName.Contains("20")) {
			endingSwticher = GameObject.Find("EndingSwitcher");
		}

		// for database control set 
		db = new DataBaseV2 ();

	}

	void Update () {

	}

	public void Result (){
		result_comment.enabled = true;
		result_screw1.active = true;
		result_screw2.active = true;
		result_screw3.active = true;

		button_play_again.active = true;
		button_goto_next.active = true;
		//ステージ20はUIボタンNEXT禁止
		if (Application.loadedLevelName == "stage_20") {
			button_goto_next_ui.isEnabled = false;
		}
		button_goto_stage_select.active = true;

		// The comment sprite is scaled by its size relative to ui_comment_0. If ui_comment_0 were
		// 200 wide and ui_comment_3 were 300 wide, the x scale would be 1.5.
		string num_str = num_screw.ToString ();
		result_comment.spriteName = "ui_comment_" + num_str;
		float width0 = ui_atlas.GetSprite ("ui_comment_0").width;
		float height0 = ui_atlas.GetSprite ("ui_comment_0").height;
		float width = ui_atlas.GetSprite ("ui_comment_"+ num_str).width;
		float height = ui_atlas.GetSprite ("ui_comment_"+ num_str).height;
		result_comment.transform.localScale = new Vector3 (width/width0, height/height0,1f);

		// ボルトUIの設定
		if (num_screw > 0) {
			result_screw1.spriteName = "neji_UI";
		}
		if (num_screw > 1) {
			result_screw2.spriteName = "neji_UI";
		}
		if (num_screw > 2) {
			result_screw3.spriteName = "neji_UI";
			light.active = true;
		}

		this.UpdateDatabase ();
	}

	/**
	 * データベースのステージ情報を更新する
	 */
	public void UpdateDatabase()
	{
		// IndexOf matches the prefix anywhere in the name. int.Parse throws if the text after the
		// prefix is not a number.
		if (Application.loadedLevelName.IndexOf (stageFirstName) >= 0) {
			Stage clearedStage = new Stage ();
			string stageName = Application.loadedLevelName;
			int nowStageID = int.Parse (stageName.Substring (stageFirstName.Length));
			clearedStage.Id = nowStageID;
			clearedStage.Name = stageName;
			clearedStage.Bolt = num_screw;
			// Lock 0 saves this stage as unlocked.
			clearedStage.Lock = 0;
			db.UpdateStage (clearedStage);

			//キャンペーン中は クリア数を計上し続ける
			UpdateClear ();

			switch (nowStageID) {
			case 1:
				gameServiceManager.Complete (AchievmentEnum.e_2_はじめてのお迎え);
				break;
			case 11:
				gameServiceManager.Complete (AchievmentEnum.e_3_ギミックマスター);
				break;
			case 20:
				gameServiceManager.Complete (AchievmentEnum.e_4_英雄コロリ);
				break;
			default:

				break;
			}

			// 獲得ボルト数に応じて実績の解除
			int totalBolt = db.GetAllBoltCount ();
			// The else-if chain completes only one tier per call: exactly 60 gives e_7, 40–59
			// gives e_6, 20–39 gives e_5, and below 20 gives nothing. For example, 45 completes
			// e_6 but not e_5.
			if (totalBolt == 60) {
				// 6_0　たつじんロボ
				gameServiceManager.Complete(AchievmentEnum.e_7_たつじんロボ);
			} else if (totalBolt > 39) {
				// 4_0　じゅくれんロボ
				gameServiceManager.Complete(AchievmentEnum.e_6_じゅくれんロボ);
			} else if (totalBolt > 19) {
				// 2_0　みならいロボ
				gameServiceManager.Complete(AchievmentEnum.e_5_みならいロボ);
			}

			// リーダーボード
			// 集めたネジの数
			gameServiceManager.SendScore(LeaderBoardEnum.e_0_集めたネジの数, totalBolt);
			clear = true;
		}
	}

	/**
	 * 各ステージの死んだ回数を設定する
	 */
	public void UpdateDeath()
	{
		// 死んだ回数をインクリメントする
		db.IncDeath();

		// ロボが死んだ回数をチェックして実績の獲得を行う
		int deathCount = db.GetDeathCount();
		// A count of 20 or more completes e_10, and 10–19 completes e_9.
		if (deathCount >= 20) {
			gameServiceManager.Complete(AchievmentEnum.e_10_不屈のヒーロー);
		} else if (deathCount >= 10) {
			gameServiceManager.Complete(AchievmentEnum.e_9_めげないこころ);
		}
	}

	public void UpdateClear()
	{
		// クリアカウントを更新
		db.IncClear();
		
		// ロボがステージをクリアした数をチェックして実績の獲得を行う
		int clearCount = db.GetClearCount();

		// A count of 50 or more completes e_12, and 30–49 completes e_11.
		if (clearCount >= 50) 
		{
			// 実績を獲得する
			gameServiceManager.Complete(AchievmentEnum.e_12_からくりマイスター);
		} 
		else if (clearCount >= 30) 
		{
			// 実績を獲得する
			gameServiceManager.Complete(AchievmentEnum.e_11_探検家);
		}
	}

	/**
	 * ボルトをゲットしたときに画面上のボルト枚数を増やす
	 */
	public void GetBolt(){
		num_screw++;
		// The third bolt, for example, sets the sprite "ui_stage_neji_3".
		got_neji_num.spriteName = "ui_stage_neji_"+ num_screw.ToString();
	}

	/**
	 * もう一度プレイ(1からステージを始める)
	 */
	public void PlayAgain(){
		button_se_1.Play();

		// ゲームクリアかどうかを判定する
		if (CheckGameClear(Application.loadedLevelName) == false)
		{
			// Reloads the current scene only when CheckGameClear has not already loaded Ending.
			Application.LoadLevel(Application.loadedLevelName);	
		}
	}

	/**
	 * ポーズ状態を解除する
	 */
	void OnApplicationPause(bool pauseStatus){
		// Runs only on resume: it sends "Pause" to PauseUI and re-runs the database user check.
		if (pauseStatus == false) {
			//タッチ端末のバックボタンを押してゲーム部分に戻ってきたとき
			pauseUI.SendMessage ("Pause");
			StartCoroutine(db.CheckUserMaster());
		}
	}

	public void GotoNextStage()
	{
		button_se_1.Play ();
		if (Application.loadedLevelName.IndexOf (stageFirstName) >= 0) {
			string nowStage = Application.loadedLevelName;
			int nowStageID = int.Parse (nowStage.Substring (stageFirstName.Length));
			int nextStageID = nowStageID + 1;
			// "stage_5" becomes "stage_6". The range check means nothing loads from stage_20,
			// since 21 is out of range.
			string nextStage = nowStage.Replace("" + nowStageID, "" + nextStageID);
			if(nextStageID > 0 && nextStageID < 21){
				Application.LoadLevel (nextStage);
			}
		}
	}

	public void GotoStageSelect()
	{
		button_se_1.Play ();

		// ゲームクリアかどうかを判定する
		if (CheckGameClear("stage_select") == false)
		{
			Application.LoadLevel("stage_select");
		}

	}

	/**
	 * ゲームをクリアしたかどうかのチェック
	 * ゲームクリアの場合はエンディングへ遷移する
	 * 
	 * return ゲームをクリアした場合はtrueを返す
	 * 		ゲームをクリアしていない場合はfalseを返す
	 */
	public bool CheckGameClear(string nextScene)
	{
		// The ending runs once: db.GameClear marks the game cleared, so later calls find
		// IsGameClear true, return false and let the caller load its own scene. Returning true
		// here tells the caller to skip its LoadLevel.
		if (Application.loadedLevelName.Contains("20") && clear) 
		{
			//最終ステージをクリアしている
			if(db.IsGameClear() == false)
			{
				//ゲームクリアを判定する
				db.GameClear ();
				if (endingSwticher != null) {
					endingSwticher.SetActive (true);
					endingSwticher.SendMessage ("SetNextScene", nextScene);
				}
				Application.LoadLevel ("Ending");
				return true;
			}
		}
		return false;
	}
}
