using UnityEngine;

/// <summary>
/// Title camera with no behaviour of its own.
/// </summary>
public class TitleCamera : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}

	// Update is called once per frame
	void Update () {
	}
}
