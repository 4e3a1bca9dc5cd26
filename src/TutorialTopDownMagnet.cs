/*
 * A tutorial magnet for stage 6. It has the same toggle, sounds and SetMagnetics messages as
 * TopDownMagnet, with a force that changes at fixDistance. Start locks the child Switcher.
 * Tutorial freezes time and unlocks it, passing deltaTime. Each switch-on calls UICallback, which
 * restores time and asks the controller to close tutorial 6.
 */
using UnityEngine;

public class TutorialTopDownMagnet : MonoBehaviour {
	// Constant-定義
	private const int STATE_ON = 1;
	private const int STATE_OFF = 0;
	private const int FORCE_CONST = 100;
	public GameObject tutorial_controller;
	public float force = 10f;
	public float fixDistance = 11f;
	private bool sw;
	private AudioSource[] audioComp;
	private GameObject switcher;
	
	void Start () {
		sw = false;
		audioComp = GetComponents<AudioSource>();
		this.switcher = this.gameObject.transform.FindChild("Switcher").gameObject; 
		this.switcher.SendMessage("TutorialLock");
	}
	
	void Update () {
		
	}
	
	public void ToggleSwitch(){
		if(sw == true){
			sw = false;
			audioComp[1].Play();
		}else if(sw == false){
			this.UICallback();
			sw = true;
			audioComp[0].Play();
		}
	}
	
	void OnTriggerEnter2D(Collider2D col){
		if (sw == true){
			col.SendMessage("SetMagnetics", true);
		}	
	}
	
	void OnTriggerStay2D(Collider2D col){
		if (sw == true){
			float distance = Vector3.Distance(transform.position, col.transform.position);
			// Beyond fixDistance the magnitude is force*3.5/d², inside it is force*0.1/d². With
			// force 10: d = 12 gives 35/144 ≈ 0.24, and d = 5 gives 1/25 = 0.04.
			if(distance > fixDistance){				
				Vector3 forceUnitVector = (transform.position - col.transform.position).normalized;
				Vector3 forceVector = (force * 3.5f) * forceUnitVector / (distance*distance);      
				col.gameObject.rigidbody2D.AddForce(forceVector);
			}else {
				Vector3 forceUnitVector = (transform.position - col.transform.position).normalized;
				Vector3 forceVector = (force * 0.1f) * forceUnitVector / (distance*distance);      
				col.gameObject.rigidbody2D.AddForce(forceVector);
			}
		}else if(sw == false){
			col.SendMessage("SetMagnetics", false);
		}
	}

	public void Tutorial(){
		float t = Time.deltaTime;
		Time.timeScale = 0;
		this.switcher.SendMessage("TutorialUnLock", t);
	}
	
	public void UICallback(){
		// Restores normal time before closing the overlay, since Tutorial set timeScale to 0.
		Time.timeScale = 1;
		this.tutorial_controller.SendMessage("CloseTutorial", 6);
	}
}
