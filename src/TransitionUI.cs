/*
 * Slides two shutter images with iTween. Close brings them in to x 0.13 and -0.33 with
 * easeOutExpo. Open moves them out to -2.14 and 1.95 with easeOutQuad. Both take 0.5 s after a 0.1
 * s delay, and neither sets a completion callback.
 */
using UnityEngine;

public class TransitionUI : MonoBehaviour {
	public GameObject img_shutter_left;
	public GameObject img_shutter_right;	

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void Close()
	{
		iTween.MoveTo(img_shutter_left, iTween.Hash(
			"x", 0.13,
			"easeType", "easeOutExpo",
			"loopType", "none",
			"time", 0.5,
			"delay", 0.1
			));
		
		iTween.MoveTo(img_shutter_right, iTween.Hash(
			"x", -0.33,
			"easeType", "easeOutExpo",
			"loopType", "none",
			"time", 0.5,
			"delay", 0.1
			));
	}

	public void Open()
	{
		iTween.MoveTo(img_shutter_left, iTween.Hash(
			"x", -2.14,
			"easeType", "easeOutQuad",
			"loopType", "none",
			"time", 0.5,
			"delay", 0.1
			));
		
		iTween.MoveTo(img_shutter_right, iTween.Hash(
			"x", 1.95,
			"easeType", "easeOutQuad",
			"loopType", "none",
			"time", 0.5,
			"delay", 0.1
			));
	}
}
