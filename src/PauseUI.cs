using UnityEngine;

/// <summary>
/// Stage pause: stops time and tells every switch the new state. Once a tutorial has locked it,
/// Pause does nothing, since the tutorial has already stopped time and waits for a tap.
/// </summary>
public class PauseUI : MonoBehaviour {
	public enum State {
		play,
		pause,
		result
	}

	private State state = State.play;
	private bool tutorialLock = false;

	public void Pause () {
		if (tutorialLock) {
			return;
		}
		state = State.pause;
		Time.timeScale = 0;
		foreach (GameObject switcher in GameObject.FindGameObjectsWithTag ("Switcher")) {
			switcher.SendMessage ("ChangeState", state);
		}
	}

	public void TutorialLock () {
		tutorialLock = true;
	}
}
