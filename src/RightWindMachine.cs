/*
 * A fan that, once switched on by ToggleSwitch, pushes every rigidbody staying in its trigger
 * along a fixed direction taken from its z rotation, with a push that weakens with distance. Its
 * sound plays while it is on.
 */
using UnityEngine;

public class RightWindMachine : MonoBehaviour {
	public float torque = 50f; // 回転させるトルク
	private bool sw; //遷移
	public float weekForce = 0.5f;	// 扇風機の壁の向こう側へ通り抜ける力
	private Vector3 forceDirection = new Vector3 (0, 0, 0);
	// 現在この扇風機が向いている方向に進む力がはたらく
	public float force = 10f;

	public bool playerEnter;
	private AudioSource audio;

	// Use this for initialization
	void Awake () {
		sw = false;

		//自分の向きや位置を基に、扇風機が向いている方向を計算して小石に加える力の方向ベクトルを求める
		float angle = transform.localEulerAngles.z * Mathf.Deg2Rad;
		// Rotates (1,1) by the z angle: 0° gives (1,1) and 90° gives (-1,1).
		forceDirection.x = 1*Mathf.Cos(angle) - 1*Mathf.Sin(angle);
		forceDirection.y = 1*Mathf.Sin(angle) + 1*Mathf.Cos(angle);

		audio = GetComponent<AudioSource> ();
	}

	void Update () {	
	}

	/**
	 * コインか扇風機に当たったとき
	 */
	public void ToggleSwitch()
	{
		if (sw) {
			sw = false;
			playerEnter = false;
			audio.Stop ();
		} else if (!sw) {
			sw = true;
			audio.Play ();
		}
	}

	private void OnTriggerStay2D (Collider2D col)
	{
		if (sw){
			//距離により力の大きさを変化させる
			Vector3 force = this.force* forceDirection / Vector3.Distance(transform.position, col.transform.position);
			col.gameObject.rigidbody2D.AddForce(force, ForceMode2D.Impulse);
			col.gameObject.rigidbody2D.AddTorque(-1*force.x*torque*0.1f);
		} 
	}
}
