// Stand-in for NGUI, the UI toolkit the screens are built with: only the members the game's
// scripts and the host call. Nothing is drawn; sprites and labels keep their names and text.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>A method the scene wires to a button's click or a tween's end.</summary>
public class EventDelegate
{
	public delegate void Callback();
	private readonly Callback callback;

	public EventDelegate(Callback call) { callback = call; }

	public static void Execute(List<EventDelegate> list)
	{
		foreach (EventDelegate d in list.ToArray()) {
			d.callback();
		}
	}
}

public class UISprite : MonoBehaviour
{
	public string spriteName;
}

public class UILabel : MonoBehaviour
{
	public string text = "";
}

public class UIButton : MonoBehaviour
{
	public bool isEnabled = true;
	public string normalSprite;
	public string hoverSprite;
	public string pressedSprite;
	public List<EventDelegate> onClick = new List<EventDelegate>();

	// A disabled button's collider is off, so the UI camera (the host) sends it no OnClick.
	void OnClick()
	{
		EventDelegate.Execute(onClick);
	}
}

public class UISpriteData
{
	public string name;
	public int width;
	public int height;
}

public class UIAtlas : MonoBehaviour
{
	public List<UISpriteData> spriteList = new List<UISpriteData>();

	public UISpriteData GetSprite(string name)
	{
		return spriteList.FirstOrDefault(s => s.name == name);
	}
}

/// <summary>The UI camera: the object a touch started on and the one it is over now.</summary>
public class UICamera : MonoBehaviour
{
	public static GameObject selectedObject;
	public static GameObject hoveredObject;
}

/// <summary>Slides its object from one position to another; here the slide ends at once.</summary>
public class TweenPosition : MonoBehaviour
{
	public Vector3 from;
	public Vector3 to;
	public List<EventDelegate> onFinished = new List<EventDelegate>();

	public void ResetToBeginning()
	{
		transform.position = from;
	}

	public void Play()
	{
		transform.position = to;
		EventDelegate.Execute(onFinished);
	}
}
