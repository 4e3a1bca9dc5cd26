using UnityEngine;

/// <summary>
/// Passes a tap to its parent as ToggleSwitch while the state is play and no result has been shown.
/// In tutorial mode, taps are ignored until the time counter passes 0.8, except in stage_11.
/// </summary>
public class SpringSwitcher : MonoBehaviour {
	// クルクル状態を調節する
	private const float tutorialTime = 0.8f;


	private PauseUI.State state;

	private bool tutorial;
	private bool tutorialLock;

	private float currentTime;
	private float fixedTime;

	private bool enable = true;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		if (tutorialLock == false && tutorial == true) {
			// The counter grows by fixedTime each frame, not by real time. With fixedTime 0.1 it
			// passes 0.8 after about eight or nine frames.
			currentTime += fixedTime;
		}
	}

	public void ForcedOff () {
	}


	public void ChangeState (PauseUI.State s){
		state = s;

		if (s == PauseUI.State.result) {
			// Once the result is shown, taps stay disabled, because nothing sets enable back to
			// true.
			enable = false;
		}
	}

	public void OnTapDown() {
		if (state == PauseUI.State.play&&enable) {
			if(tutorial == false){
				gameObject.transform.parent.SendMessage ("ToggleSwitch");
			}else if(tutorial == true && currentTime > tutorialTime){
				gameObject.transform.parent.SendMessage ("ToggleSwitch");
			}else if(Application.loadedLevelName == "stage_11"){
				gameObject.transform.parent.SendMessage ("ToggleSwitch");
			}
		}
	}

	public void OnTapUp ()
	{
	}

	public void TutorialLock(){
		Debug.Log ("locked");
		tutorial = true;
		tutorialLock = true;
	}

	public void TutorialUnLock (float time) {
		tutorialLock = false;
		fixedTime = time;
		Debug.Log (time);
	}

	public bool isOn(){
		return false;
	}
}
