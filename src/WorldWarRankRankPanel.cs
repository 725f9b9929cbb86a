/*
 * Caches its ScrollView1 child on the first Awake or show, guarded by initAwake.
 */
using UnityEngine;
using LitJson;

public class WorldWarRankRankPanel : BaseMonoBehaviour {

	private WorldWarRankScrollView scrollView;
	
	private bool initAwake = false;

	private void Awake () {
		
		if(initAwake){
			return;
		}
		
		scrollView = transform.Find("ScrollView1").GetComponent<WorldWarRankScrollView>();
		
		initAwake = true;
	}

	private void OnEnable () {

	}
	
	private void OnDisable () {
		
	}
	
	/// <summary>
	/// Only makes sure the lookup has run. It does not activate the panel.
	/// </summary>
	public void show(){
		if(!initAwake){
			Awake();
		}
	}

}
