using UnityEngine;

/// <summary>
/// Holds one stage's stored values: id, name, collected bolt count and lock state. IsLock treats
/// only the value 1 as locked.
/// </summary>
public class Stage {
	private int stageId;
	//ステージ名
	private string name;
	//入手しているボルトの現在数
	private  int bolt;
	//ロック解除の情報
	private int lockState;
	private int tutorial;
	// Use this for initialization
	public Stage () {
		this.name =null;
	}



	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
	
	public bool IsLock(){
		if (lockState == 1) {
			return true;
		} else {
			return false;
		}
	}

	public string Name {
		get {
			return this.name;
		}
		set {
			name = value;
		}
	}

	public int Id{
		get {
			return this.stageId;
		}
		set {
			this.stageId = value;
		}
	}

	public int Bolt {
		get {
			return this.bolt;
		}
		set {
			this.bolt = value;
		}
	}
		
	public int Lock {
		get {
			return this.lockState;
		}
		set {
			this.lockState = value;
		}
	}

	//現在のボルトの所持更新
	private void UpdateStageStatus(Stage st)
	{
	}
}
