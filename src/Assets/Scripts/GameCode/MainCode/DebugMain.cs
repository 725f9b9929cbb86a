using UnityEngine;

public class DebugMain : BaseMonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void BackToInit()
	{
		GlobalTools.GotoStage("DownLoad");
	}

	public void ClearUserInfo()
	{

	}
}
