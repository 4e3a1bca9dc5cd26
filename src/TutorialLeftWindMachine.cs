/*
 * A wind machine for the stage 4 tutorial. Awake works out the blow direction from the z rotation
 * and locks the child Switcher. Tutorial freezes time and unlocks the switcher. Each switch-on
 * calls UICallback, which restores time and asks the controller to close tutorial 4. While
 * running, bodies in the trigger get an impulse scaled by 1/distance, plus a torque.
 */
using UnityEngine;

public class TutorialLeftWindMachine : MonoBehaviour {
	public GameObject tutorial_controller;
	private bool sw = false;
	public bool playerEnter;
	public float torque = 50f;
	private Vector3 forceDirection = new Vector3(0, 0, 0);
	private AudioSource audio;
	private GameObject switcher;
	public float weekForce = .5f;
	public float force = 10f;
	
	void Awake () {
		this.sw = false;
		
		float angle = transform.localEulerAngles.z * Mathf.Deg2Rad;
		// Not normalised: unrotated gives (-1, 1), up and to the left, and 90° gives (1, 1).
		this.forceDirection.x = (1* Mathf.Cos(angle)) - (1 * Mathf.Sin(angle));
		this.forceDirection.x *= -1;
		this.forceDirection.y = (1 * Mathf.Sin(angle)) + (1 * Mathf.Cos(angle));
		this.audio = GetComponent<AudioSource>();
		this.switcher = this.gameObject.transform.FindChild("Switcher").gameObject; 
		this.switcher.SendMessage("TutorialLock");
	}
	
	void Update () {
		
	}

	public void ToggleSwitch(){
		// 切り替え
		if(this.sw == true){
			// 停止
			this.sw = false;
			playerEnter = false;
			this.audio.Stop();
			
		}else if(this.sw == false){
			this.UICallback();
			// 開始
			this.sw = true;
			this.audio.Play();
			
		}
	}
	
	void OnTriggerStay2D(Collider2D col){
		if(this.sw == true){
			// Impulse = force*direction/d. Unrotated, with force 10 and d = 2, it is (-5, 5), and
			// the torque is -(-5)*50*0.1 = 25.
			Vector3 forceVector = (this.force * this.forceDirection) / Vector3.Distance(transform.position, col.transform.position);
			col.gameObject.rigidbody2D.AddForce(forceVector, ForceMode2D.Impulse);
			col.gameObject.rigidbody2D.AddTorque((-1*forceVector.x*this.torque*0.1f));
		}
	}

	public void Tutorial(){
		float t = Time.deltaTime;
		// deltaTime is captured before the freeze and passed to the switcher with TutorialUnLock.
		Time.timeScale = 0;
		Debug.Log(t);
		this.switcher.SendMessage("TutorialUnLock", t);
	}

	public void UICallback(){
		Time.timeScale = 1;
		this.tutorial_controller.SendMessage("CloseTutorial", 4);
	}
}
