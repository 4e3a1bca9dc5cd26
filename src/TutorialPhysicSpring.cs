/*
 * A spring for the stage 2 tutorial, driven by an Animator. ToggleSwitch alternates the
 * spring_up_flag and spring_down_flag parameters and plays audio 0 going up and audio 1 going
 * down; going up also calls UICallback to restore time and close tutorial 2. The push is armed
 * when CallBackAnimation sets sw, and disarmed by CallBackAnimation2 or by the first push. Start
 * locks the child SpringSwitcher; Tutorial freezes time and unlocks it unless the tutorial flag is
 * set.
 */
using UnityEngine;

public class TutorialPhysicSpring : MonoBehaviour {
	// Constant-定義
	private const int STATE_ON = 0;
	private const int STATE_OFF = 1;
	public GameObject tutorial_controller;
	public float springForce = 350f;
	private Vector3 springDirection;
	private bool sw;
	private Animator spring_animator;
	private bool spring_up_flag;
	private AudioSource[] audioComp;
	private GameObject switcher;
	private bool tutorial = false;
	private GameObject uiTutorial;

	void Start () {
		// Direction is (-sin, cos) of the z rotation angle, straight up when unrotated.
		float angle = transform.localEulerAngles.z * Mathf.Deg2Rad;
		springDirection.x = -1 * Mathf.Sin(angle);
		springDirection.y = 1 * Mathf.Cos(angle);

		spring_animator = GetComponent<Animator>();
		audioComp = GetComponents<AudioSource>();
		this.switcher = this.gameObject.transform.FindChild("SpringSwitcher").gameObject; 
		switcher.SendMessage("TutorialLock");
	}
	
	void Update () {
	}

	void ToggleSwitch(){
		if(spring_up_flag == false){
			this.UICallback();
			spring_animator.SetBool("spring_down_flag", false);
			spring_animator.SetBool("spring_up_flag", true);
			spring_up_flag = true;
			audioComp[0].Play();
		}else if(spring_up_flag == true){
			spring_animator.SetBool("spring_up_flag", false);
			spring_animator.SetBool("spring_down_flag", true);
			spring_up_flag = false;
			audioComp[1].Play();
		}
	}
	
	void CallBackAnimation(){
		sw = true;
	}

	void OnTriggerStay2D(Collider2D col){
		if(sw == true){
			// Applied once in the default force mode; with springForce 350, unrotated, that is (0,
			// 350) for one step.
			Vector3 springVector = springForce * springDirection;
			col.gameObject.rigidbody2D.AddForce(springVector);
			// Clearing sw lets only the first OnTriggerStay2D call after arming push a body.
			sw = false;
		}
	}

	public void Tutorial(){
		if(!this.tutorial){
			float t = Time.deltaTime;
			Time.timeScale = 0;
			Debug.Log(t);
			this.switcher.SendMessage("TutorialUnLock", t);
		}
	}

	public void UICallback(){
		Time.timeScale = 1;
		this.tutorial_controller.SendMessage("CloseTutorial", 2);
	}

	public void CallBackAnimation2(){
		sw = false;
	}
	
	public void CallBackAnimation3(){
		spring_animator.SetBool("spring_up_flag", false);
	}
}
