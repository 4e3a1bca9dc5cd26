using UnityEngine;

/// <summary>
/// Base of the managers that live through every scene: instance is the live T, and its object
/// is kept when a new scene loads.
/// </summary>
public class SingletonBase<T> : MonoBehaviour where T : MonoBehaviour {

	public static T instance {
		get {
			return (T)FindObjectOfType (typeof(T));
		}
	}

	void Awake () {
		DontDestroyOnLoad (gameObject);
	}
}
