using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Does Unity's part: loads scenes, sends the engine's messages, runs frames and turns typed
/// commands into what a finger, a key or another object of the scene would deliver.
/// </summary>
public static class Host
{
	private static readonly Type[] engineBases = { typeof(UnityEngine.Object), typeof(Component), typeof(Behaviour), typeof(MonoBehaviour) };

	/// <summary>Starts the game afresh on the given scene, with the persistent managers.</summary>
	public static void Boot(string scene)
	{
		foreach (GameObject o in GameObject.all.ToArray()) {
			UnityEngine.Object.Destroy(o);
		}
		Time.timeScale = 1;
		AudioListener.volume = 1;
		Social.localUser = new LocalUser();
		Social.achievements.Clear();
		Social.scores.Clear();
		AndroidJavaClass.answers.Clear();
		Load(scene);
	}

	/// <summary>Drops all but the DontDestroyOnLoad objects and builds the scene.</summary>
	public static void Load(string scene)
	{
		Application.levelToLoad = null;
		bool first = GameObject.all.Count == 0;
		foreach (GameObject o in GameObject.all.Where(o => !o.dontDestroyOnLoad && o.transform.parent == null).ToArray()) {
			UnityEngine.Object.Destroy(o);
		}
		Application.loadedLevelName = scene;
		int before = GameObject.all.Count;
		Scenes.Build(scene, first);
		GameObject[] created = GameObject.all.Skip(before).ToArray();
		Broadcast(created, "Awake");
		Broadcast(created, "Start");
		Broadcast(GameObject.all.ToArray(), "OnLevelWasLoaded");
	}

	private static void Broadcast(IEnumerable<GameObject> objects, string message, object value = null)
	{
		foreach (GameObject o in objects.ToArray()) {
			if (o && o.activeInHierarchy) {
				o.SendMessage(message, value, SendMessageOptions.DontRequireReceiver);
			}
		}
	}

	/// <summary>One frame: Update on every active object, then the level LoadLevel asked for.</summary>
	public static void Frame()
	{
		try {
			Broadcast(GameObject.all, "Update");
		} finally {
			Input.touches.Clear();
			Input.keysDown.Clear();
			Input.keysUp.Clear();
		}
		if (Application.levelToLoad != null) {
			Load(Application.levelToLoad);
		}
	}

	private static GameObject Named(string name)
	{
		GameObject o = GameObject.Find(name);
		if (o == null) {
			Console.WriteLine("No active object named " + name);
		}
		return o;
	}

	private static void Touch(GameObject o, TouchPhase phase)
	{
		Input.touches.Add(new UnityEngine.Touch { phase = phase, position = o.transform.position });
	}

	/// <summary>Runs one typed command and the frame after it.</summary>
	public static void Run(string line)
	{
		string[] words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		string command = words.Length > 0 ? words[0] : "";
		bool named = words.Length > 1 && new[] { "press", "tap", "send", "trigger", "show" }.Contains(command);
		GameObject target = named ? Named(words[1]) : null;
		int frames = 1;
		if (named && target == null) {
			return;
		}
		if (command == "press" && target != null) {
			UIButton button = target.GetComponent<UIButton>();
			if (button != null && !button.isEnabled) {
				Console.WriteLine(words[1] + " is disabled");
				return;
			}
			UICamera.selectedObject = UICamera.hoveredObject = target;
			Touch(target, TouchPhase.Ended);
			target.SendMessage("OnClick", null, SendMessageOptions.DontRequireReceiver);
		} else if (command == "tap" && target != null) {
			Touch(target, TouchPhase.Began);
			Frame();
			Touch(target, TouchPhase.Ended);
		} else if (command == "key" && words.Length == 2 && words[1] == "escape") {
			Input.keysDown.Add(KeyCode.Escape);
		} else if (command == "frames" && words.Length == 2 && int.TryParse(words[1], out frames)) {
		} else if (command == "background" || command == "foreground") {
			Broadcast(GameObject.all, "OnApplicationPause", command == "background");
		} else if (command == "send" && (words.Length == 3 || words.Length == 4)) {
			target.SendMessage(words[2], words.Length == 4 ? Argument(words[3]) : null);
		} else if (command == "trigger" && target != null) {
			Trigger(target);
		} else if (command == "show" && target != null) {
			Show(target);
		} else {
			Console.WriteLine("Unknown command: " + line);
			return;
		}
		for (int i = 0; i < frames; i++) {
			Frame();
		}
	}

	private static object Argument(string word)
	{
		int i;
		float f;
		if (int.TryParse(word, out i)) {
			return i;
		}
		return float.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out f) ? (object)f : word;
	}

	/// <summary>A body beside the target enters and stays in its trigger for one frame.</summary>
	public static Rigidbody2D Trigger(GameObject target)
	{
		GameObject body = new GameObject("Body");
		body.transform.position = target.transform.position + new Vector3(1, 0, 0);
		Rigidbody2D rigidbody = body.AddComponent<Rigidbody2D>();
		Collider2D col = body.AddComponent<Collider2D>();
		target.SendMessage("OnTriggerEnter2D", col, SendMessageOptions.DontRequireReceiver);
		target.SendMessage("OnTriggerStay2D", col, SendMessageOptions.DontRequireReceiver);
		Console.WriteLine("Body velocity " + rigidbody.velocity + ", angular velocity " + rigidbody.angularVelocity.ToString("F2"));
		UnityEngine.Object.Destroy(body);
		return rigidbody;
	}

	private static void Show(GameObject target)
	{
		Console.WriteLine(target.name + ": tag " + target.tag + ", position " + target.transform.position);
		foreach (Component c in target.GetComponents<Component>().Skip(1)) {
			IEnumerable<string> values = c.GetType().GetMembers(BindingFlags.Public | BindingFlags.Instance)
				.Where(m => (m is FieldInfo || m is PropertyInfo) && (!engineBases.Contains(m.DeclaringType) || m.Name == "enabled"))
				.Select(m => m.Name + " = " + Text(m is FieldInfo ? ((FieldInfo)m).GetValue(c) : ((PropertyInfo)m).GetValue(c)));
			Console.WriteLine("  " + c.GetType().Name + ": " + string.Join(", ", values));
		}
	}

	private static string Text(object value)
	{
		if (value is UnityEngine.Object) {
			return (UnityEngine.Object)value ? ((UnityEngine.Object)value).name : "null";
		}
		if (value is System.Collections.IEnumerable && !(value is string)) {
			return "[" + string.Join(", ", ((System.Collections.IEnumerable)value).Cast<object>().Select(Text)) + "]";
		}
		return value == null ? "null" : value.ToString();
	}
}
