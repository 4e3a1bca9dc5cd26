// Stand-in for the ad SDK's manager: it shows no ads, it keeps and prints what would be shown.
using System.Collections.Generic;
using UnityEngine;

public class OmotenashiManager : MonoBehaviour
{
	public enum AdPos { TOP_LEFT, TOP_RIGHT, BOTTOM_LEFT, BOTTOM_RIGHT }

	public List<string> shown = new List<string>();

	void Awake()
	{
		DontDestroyOnLoad(gameObject);
	}

	private void Show(string ad)
	{
		shown.Add(ad);
		Debug.Log("Ad: " + ad);
	}

	public void ShowAd(int id) { Show("banner " + id); }
	public void ShowIcon(int id, AdPos pos) { Show("icon " + id + " " + pos); }
	public void ShowPopUp(int id) { Show("popup " + id); }

	public void HideAd()
	{
		shown.Clear();
		Debug.Log("Ad: hidden");
	}
}
