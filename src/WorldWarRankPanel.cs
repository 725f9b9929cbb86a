/*
 * Runs a ranking panel with four bottom tabs and two rank sub-panels. Awake caches each tab, its
 * tip badge and its selection marker, then binds the close button and the four tabs to OnClick. A
 * tab click calls show with its number, 1 to 4. show records that number and highlights the
 * matching marker through showSelect, so the marker list order must match the tab numbering.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;

public class WorldWarRankPanel : BaseMonoBehaviour {

	private UILabel title;
	private UILabel myRankTxt;
	private GameObject closeBtn;
	private GameObject bottomItem1;
	private GameObject bottomItem2;
	private GameObject bottomItem3;
	private GameObject bottomItem4;
	
	private TipSign tipNum1;
	private TipSign tipNum2;
	private TipSign tipNum3;
	private TipSign tipNum4;
	
	private GameObject selectSign1;
	private GameObject selectSign2;
	private GameObject selectSign3;
	private GameObject selectSign4;
	
	private List<GameObject> selectList;
	
	private WorldWarRankRankPanel groupRankPanel;
	private WorldWarRankRankPanel myRankPanel;
	
	/// <summary>
	/// Holds the tab number last passed to show, and starts at tab 1.
	/// </summary>
	private int _type = 1;
	private bool initAwake = false;

	private void Awake () {
		
		if(initAwake){
			return;
		}
		
		title = transform.Find("title").GetComponent<UILabel>();
		myRankTxt = transform.Find("myRankTxt").GetComponent<UILabel>();
		closeBtn = transform.Find("closeBtn").gameObject;
		bottomItem1 = transform.Find("ScrollView2/bottomGrid/bottomItem1").gameObject;
		bottomItem2 = transform.Find("ScrollView2/bottomGrid/bottomItem2").gameObject;
		bottomItem3 = transform.Find("ScrollView2/bottomGrid/bottomItem3").gameObject;
		bottomItem4 = transform.Find("ScrollView2/bottomGrid/bottomItem4").gameObject;
		
		tipNum1 = transform.Find("ScrollView2/bottomGrid/bottomItem1/tipNum").GetComponent<TipSign>();
		tipNum2 = transform.Find("ScrollView2/bottomGrid/bottomItem2/tipNum").GetComponent<TipSign>();
		tipNum3 = transform.Find("ScrollView2/bottomGrid/bottomItem3/tipNum").GetComponent<TipSign>();
		tipNum4 = transform.Find("ScrollView2/bottomGrid/bottomItem4/tipNum").GetComponent<TipSign>();
		
		selectSign1 = transform.Find("ScrollView2/bottomGrid/bottomItem1/selectSign").gameObject;
		selectSign2 = transform.Find("ScrollView2/bottomGrid/bottomItem2/selectSign").gameObject;
		selectSign3 = transform.Find("ScrollView2/bottomGrid/bottomItem3/selectSign").gameObject;
		selectSign4 = transform.Find("ScrollView2/bottomGrid/bottomItem4/selectSign").gameObject;
		
		// The list position is the tab number minus one, so show(1) maps to selectSign1 at index
		// 0.
		selectList = new List<GameObject>{
			selectSign1,
			selectSign2,
			selectSign3,
			selectSign4
		};
		
		groupRankPanel = transform.Find("groupRankPanel").GetComponent<WorldWarRankRankPanel>();
		myRankPanel = transform.Find("myRankPanel").GetComponent<WorldWarRankRankPanel>();
		UIEventListener.Get(closeBtn).onClick = OnClick;
		UIEventListener.Get(bottomItem1).onClick = OnClick;
		UIEventListener.Get(bottomItem2).onClick = OnClick;
		UIEventListener.Get(bottomItem3).onClick = OnClick;
		UIEventListener.Get(bottomItem4).onClick = OnClick;

	}

    private void OnClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        if (go == closeBtn){
    		// Closing only deactivates the panel, so its cached references and current tab survive
    		// the next show.
    		gameObject.SetActive(false);
    	}else if (go == bottomItem1){
			show(1);
		}else if (go == bottomItem2){
			show(2);
		}else if (go == bottomItem3){
			show(3);
		}else if (go == bottomItem4){
			show(4);
		}
    }
	private void OnEnable () {
        if (Socket)
        {
        }
    }

    private void OnDisable () {

        if (Socket)
        {
        }
    }


	
	/// <summary>
	/// type must be between 1 and 4. Any other value makes the selectList indexer throw
	/// ArgumentOutOfRangeException. For example, show(3) reads selectList[2], which is selectSign3.
	/// </summary>
	public void show(int type){
		if(!initAwake){
			Awake();
		}
		gameObject.SetActive(true);
		_type = type;
		showSelect(selectList[type - 1]);
		switch(type){
			case 1:
				break;
			case 2:
				break;
			case 3:
				break;
			case 4:
				break;
		}
	}
	
	/// <summary>
	/// Compares references and activates only the matching marker, hiding the others. If select is
	/// not in the list, every marker ends up hidden.
	/// </summary>
	private void showSelect(GameObject select){
		for(int i=0; i<selectList.Count; i++){
			if(selectList[i] == select){
				selectList[i].SetActive(true);
			}else{
				selectList[i].SetActive(false);
			}
		}
	}
}
