/*
 * A magnet with an on/off switch that pulls 2D rigidbodies in its trigger toward its centre.
 * ToggleSwitch flips sw and plays audio source 0 when switching on and 1 when switching off. While
 * on, bodies entering get SetMagnetics(true) and receive an inverse-square force on every physics
 * step. While off, bodies still inside get SetMagnetics(false) on each step.
 */
using UnityEngine;

public class TopDownMagnet : MonoBehaviour {
	// Constant-定義
	private const int STATE_ON = 1;
	private const int STATE_OFF = 0;
	private const int FORCE_CONST = 125;

	public float force = 10f;
	public float fixDistance = 11f;
	private bool sw;
	private AudioSource[] audioComp;
	
	void Start () {
		sw = false;
		audioComp = GetComponents<AudioSource>();
	}

	void Update () {
	
	}

	public void ToggleSwitch(){
		if(sw == true){
			sw = false;
			audioComp[1].Play();
		}else if(sw == false){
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
				Vector3 forceUnitVector = (transform.position - col.transform.position).normalized;
				// The magnitude is force*125/d². With the default force of 10 and d = 5: 1250/25 =
				// 50, pointing at the magnet.
				Vector3 forceVector = (force * FORCE_CONST) * forceUnitVector / (distance*distance);      
				col.gameObject.rigidbody2D.AddForce(forceVector);
		}else if(sw == false){
			col.SendMessage("SetMagnetics", false);
		}
	}
}
