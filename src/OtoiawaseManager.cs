using UnityEngine;

/// <summary>
/// Opens the contact page.
/// </summary>
public class OtoiawaseManager : SingletonBase<OtoiawaseManager> {

	public void OpenOtoiawase () {
		Application.OpenURL (ServerUrlManager.OtoiawaseUrl);
	}
}
