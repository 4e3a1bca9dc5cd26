using UnityEngine;

/// <summary>
/// Forwards taps to the parent's ToggleSwitch, only while the game is in play.
/// </summary>
public class Switcher : MonoBehaviour {
	private PauseUI.State state;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/**
	 * ポーズ状況を変更する
	 */
	public void ChangeState (PauseUI.State s){
		state = s;
	}

	/**
	 * タッチされたとき
	 */
	public void OnTapDown() {
		if (state == PauseUI.State.play) {
			gameObject.transform.parent.SendMessage ("ToggleSwitch");
			Debug.Log ("Toggle" + gameObject.transform.parent.name);
		}
	}
}
