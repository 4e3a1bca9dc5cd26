using UnityEngine;

/// <summary>
/// Builds the stage-select grid of 20 buttons from a prefab. For each button it loads the stage
/// from the database, disables the button if the stage is locked and shows its bolt count. Escape
/// returns to the title, and resuming re-runs the database user check.
/// </summary>
public class StageUI : MonoBehaviour {
	public GameObject prefab_button_stage;
	private GameObject[] button_stage = new GameObject[20];
	public GameObject panel;
	public GameObject complete;

	private UIButton ui_button;

	public AudioSource button_se_1;
	private DataBaseV2 mydb;

	private Stage[] stage = new Stage[20];

	// Use this for initialization
	void Start () {

		mydb = new DataBaseV2 ();

		// A time scale of 0 is reset to 1 so this scene runs.
		if(Time.timeScale == 0f){
			Time.timeScale = 1.0f;
		}
			
		//ステージ分のUIボタン生成
		for(int k = 0;k <4; ++k){
			for(int l = 0; l < 5; ++l){			
				button_stage[k*5 +l] = Instantiate(prefab_button_stage) as GameObject;
				button_stage[k*5 +l].transform.parent = panel.transform;
				// The grid is 4 rows of 5, with odd rows shifted 0.2 to the right. For k=2 and
				// l=3, the index is 13, the id and button name are "14", and the position is (0.5,
				// -0.35).
				button_stage[k*5 +l].transform.position = new Vector3(-0.9f+ (k%2)*0.2f + l*0.4f,0.45f-k*0.4f,0);
				button_stage[k*5 +l].transform.localScale = new Vector3(1f,1f,1f);
				button_stage[k*5 +l].name = (k*5 +l+1).ToString();
				stage[k*5 +l] = mydb.GetStage("id",(k*5 +l+1).ToString());
				ui_button = button_stage[k*5 +l].GetComponent<UIButton>();
				ui_button.normalSprite = "ui_select_"+(k*5 +l+1).ToString();
				ui_button.hoverSprite = "ui_select_pushed_"+(k*5 +l+1).ToString();
				ui_button.pressedSprite = "ui_select_pushed_"+(k*5 +l+1).ToString();
				// Only Lock == 1 disables the button. Any other value enables it.
				if(stage[k*5 +l].Lock == 1){
					ui_button.isEnabled = false;
				}else{
					ui_button.isEnabled = true;
				}
				//獲得ボルトの枚数を表示
				button_stage[k*5 +l].GetComponent<ButtonStage>().NejiNum(stage[k*5 +l].Bolt);
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetKey(KeyCode.Escape)){
			PressButtonBack();
		}
	}

	/**
	 * アプリケーションがポーズ状態にセットされた
	 */
	void OnApplicationPause(bool pauseStatus){
		if (pauseStatus == false) {
			StartCoroutine(mydb.CheckUserMaster());
		}
	}

	/**
	 * タイトル画面へ戻る
	 */
	public void PressButtonBack(){
		Application.LoadLevel ("title");
	}
}
