/*
 * Turns screen touches, and on desktop platforms left mouse clicks, into OnTapDown/OnTapUp
 * messages for objects tagged Switcher. Awake caches the switchers once and fills one slot per
 * touch index with -1, meaning no switcher. Each frame, up to 5 touches are mapped to world space
 * at this object's depth and tested against 2D colliders. A switcher that is hit gets OnTapDown on
 * Began and OnTapUp on Ended or Canceled. preTouchList remembers each touch's switcher, so a
 * finger that slides off every collider still releases it.
 */
using UnityEngine;
using System.Collections.Generic;

public class TouchPad : MonoBehaviour {
	private const int MAX_TOUCH_COUNT = 5;
	
	private List<GameObject> switcherList;
	private List<int> preTouchList;
	
	// Use this for initialization
	void Awake () {
		GameObject[] switcherObjects = GameObject.FindGameObjectsWithTag("Switcher");
		
		switcherList = new List<GameObject>(switcherObjects);
		
		preTouchList = new List<int>();
		// One slot per touch index, matching MAX_TOUCH_COUNT; -1 means empty.
		for(int i=0; i < MAX_TOUCH_COUNT; ++i){
			preTouchList.Add(-1);
		}
	}
	
	public void Update () {
		int count = Input.touchCount;
		for(int i = 0; i < count; ++i)
		{
			// Touches past index 4 are ignored because preTouchList has only 5 slots.
			if(i >= MAX_TOUCH_COUNT){
				break;
			}
			// Uses this object's screen-space depth, so ScreenToWorldPoint returns a point in the
			// object's plane.
			Vector3 screenPosition = Camera.main.WorldToScreenPoint(this.gameObject.transform.position);
			Vector3 targetPosition = Camera.main.ScreenToWorldPoint(new Vector3(Input.GetTouch(i).position.x, Input.GetTouch(i).position.y, screenPosition.z));
			
			Collider2D col = Physics2D.OverlapPoint(new Vector2(targetPosition.x, targetPosition.y));

			if(col){
				// The collider returned by this downward ray, not col, is what gets compared with
				// each switcher.
				RaycastHit2D hitData = Physics2D.Raycast(targetPosition, -Vector2.up);
				foreach (GameObject switcher in switcherList) {
					int instanceID = hitData.collider.gameObject.GetInstanceID();
					if(instanceID == switcher.GetInstanceID()){
						if(Input.GetTouch(i).phase == TouchPhase.Began){
							switcher.SendMessage("OnTapDown");
						}else if(Input.GetTouch(i).phase == TouchPhase.Ended || Input.GetTouch(i).phase == TouchPhase.Canceled){
							switcher.SendMessage("OnTapUp");
							instanceID = -1;
						}
					}
					// Written once per switcher, so the value left behind comes from the last
					// pass: the hit object's id, or -1 if that pass matched an ending touch.
					preTouchList[i] = instanceID;
				}
			}else{
				// A moving touch over no collider releases the switcher recorded in its slot and
				// clears the slot.
				if(Input.GetTouch(i).phase == TouchPhase.Moved){
					if(preTouchList[i] != -1){
						foreach (GameObject switcher in switcherList) {
							if(switcher.GetInstanceID() == preTouchList[i]){
								switcher.SendMessage("OnTapUp");
								preTouchList[i] = -1;
								break;
							}
						}
					}
				}
			}
		}

		// The mouse path runs only in the macOS and Windows editors and players.
		if(Application.platform == RuntimePlatform.OSXEditor ||
		   Application.platform == RuntimePlatform.OSXPlayer ||
		   Application.platform == RuntimePlatform.WindowsPlayer ||
		   Application.platform == RuntimePlatform.WindowsEditor){
			if(Input.GetMouseButtonDown(0) || Input.GetMouseButtonUp(0)){
				bool inputFlagOn = Input.GetMouseButtonDown(0);
				bool inputFlagOff = Input.GetMouseButtonUp(0);
				
				Vector3 screenPosition = Camera.main.WorldToScreenPoint(this.gameObject.transform.position);
				Vector3 targetPosition = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPosition.z));
				Vector2 testPosition = new Vector2(targetPosition.x, targetPosition.y);
				Collider2D col = Physics2D.OverlapPoint(testPosition);
				
				if(col){
					RaycastHit2D hitData = Physics2D.Raycast(testPosition, -Vector2.up);
					foreach (GameObject switcher in switcherList) {
						if(hitData.collider.gameObject.GetInstanceID() == switcher.GetInstanceID()){
							if(inputFlagOn){
								switcher.SendMessage("OnTapDown");
							}else if(inputFlagOff){
								switcher.SendMessage("OnTapUp");
							}
						}
						// On release, every switcher other than the one hit also gets OnTapUp.
						if(hitData.collider.gameObject.GetInstanceID() != switcher.GetInstanceID()){
							if(inputFlagOff){
								switcher.SendMessage("OnTapUp");
							}
						}
					}
				}else{
					// A release over no collider sends OnTapUp to every switcher.
					if(inputFlagOff){
						foreach (GameObject switcher in switcherList) {
							switcher.SendMessage("OnTapUp");
						}
					}
				}
			}
		}
	}
}
