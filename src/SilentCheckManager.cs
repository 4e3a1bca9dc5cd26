using UnityEngine;

/// <summary>
/// On Android, asks a Java plugin for the ringer mode on the first Update and on every resume. It
/// limits the result to 1–3 and mutes AudioListener unless the mode is normal. In normal mode it
/// restores the volume from the saved sound option, and IsSilence reports the stored mode.
/// </summary>
public class SilentCheckManager : SingletonBase<SilentCheckManager> {

	//サイレントモード検知
	private enum SoundMode
	{
		SILENT      = 1,
		VIBRATE     = 2,
		NORMAL      = 3,
	}

	private SoundMode mode = SoundMode.NORMAL;

	private bool init = false;

	void Start () {
	}

	void Update () {
		//読み込み進行中はチェックしない
		if(!init && SingletonBase<SilentCheckManager>.instance){
			init = true;
			SilentModeCheck ();
		}
	}

	/**  
	 * 起動時とサイレントモードをチェック
	 */
	void OnApplicationPause(bool pause)
	{
		if(!pause){
			SilentModeCheck();
		}
	}

	/** 
	 * サイレントモードを判別します。
	 */
	void SilentModeCheck(){
		int result = (int)SoundMode.NORMAL;
		// クラスにアクセスする
		AndroidJavaClass jcSilent = new AndroidJavaClass("co.jp.dortedor.karakuri.silentcheck.SilentCheck");
		AndroidJavaClass jcUnity = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
		AndroidJavaObject ajoActivity = jcUnity.GetStatic<AndroidJavaObject> ("currentActivity");

		result = jcSilent.CallStatic<int> ("CheckSilentMode", ajoActivity);

		Debug.Log ("now mode -> " + mode.ToString());
		// Out-of-range results such as 0 or 4 are treated as NORMAL (3).
		if(result > (int)SoundMode.NORMAL || result < (int)SoundMode.SILENT){
			result = (int)SoundMode.NORMAL;
		}

		SilentCheckManager.instance.mode = (SoundMode)result;

		if (result != (int)SoundMode.NORMAL) {
			// 消音設定
			AudioListener.volume = 0.0f;
		} else if (result == (int)SoundMode.NORMAL) {
			// オプションの状態を確認し、設定を調節する
			SetVolume ();
		}
	}

	/**
	 * サイレントモード設定
	 * true:サイレントモード中
	 * 
	 */
	public bool IsSilence(){
		if (SilentCheckManager.instance.mode != SoundMode.NORMAL) {
			return true;
		} else {
			return false;
		}
	}

	/**
	 * サイレントモード解除時に、オプションのデータをもとに音量を調節する
	 */
	public void SetVolume(){
		DataBaseV2 mydb = new DataBaseV2 ();
		// Volume is raised to 1 only when the sound option is 1. Otherwise the current volume is
		// left as it is.
		if (mydb.GetSound () == 1) {
			AudioListener.volume = 1.0f;
		}
	}
}
