using UnityEngine;

/// <summary>
/// A stage select button; StageUI names it by its stage id.
/// </summary>
public class ButtonStage : MonoBehaviour {

	// 獲得ボルトの枚数を表示する
	public void NejiNum (int num) {
		transform.FindChild ("Neji").GetComponent<UISprite> ().spriteName = "ui_select_neji_" + num.ToString ();
	}

	// NGUI sends OnClick on a tap.
	void OnClick () {
		Application.LoadLevel ("stage_" + gameObject.name);
	}
}
