/*
 * Sets up a panel with close and delete buttons and a set of labels in three groups, all looked up
 * by fixed child paths when the component wakes. Awake calls InitPanel, which fills every field
 * from this transform's hierarchy and sends both buttons to one click handler. The handler plays a
 * click sound, then either hides the whole panel or writes the delete button to the Unity log.
 */
using UnityEngine;

public class WorldWarDetdefendPanel : BaseMonoBehaviour
{	



	//===============按钮==============//
	private GameObject closeBtn;
	private GameObject deleteBtn;

	//===============标签==============//
	//预警信息
	private UILabel titleTxt;
	private UILabel coordinateTxt;
	private UILabel enemyTxt;
	private UILabel promptTxt;
	//资源
	private UILabel quantityTxt;
	private UILabel timeTxt;
	private UILabel quantity1;
	private UILabel quantity2;
	private UILabel quantity3;
	//战报
	private UILabel nameTxt1;  //我的名字
	private UILabel nameTxt2;   //敌军名字
	private UILabel coordinateTxt1;  //我的坐标
	private UILabel damageTxt;
	private UILabel informationTxt1;
	private UILabel informationTxt2;
	private UILabel informationTxt3;
	private UILabel informationTxt4;
	private UILabel informationTxt5;
	private UILabel coordinateTxt12;  //敌军坐标
	private UILabel damageTxt2;
	private UILabel informationTxt12;
	private UILabel informationTxt22;
	private UILabel informationTxt32;
	private UILabel informationTxt42;
	private UILabel informationTxt52;
	//===========方法===========//

	void Awake()
	{

		// Awake runs once per component instance, so the lookups and listener wiring are not
		// repeated when the panel is hidden and shown again.
		InitPanel();
	}
	//初始化
	private void InitPanel()
	{
		//---------按钮-----------//
		closeBtn = transform.FindChild("closeBtn").gameObject;
		// FindChild returns null when no child matches the name or path, so a renamed or missing
		// child makes this access throw and leaves every later field null and both buttons
		// unwired.
		deleteBtn = transform.FindChild("deleteBtn").gameObject;
		//---------标签------------//
		titleTxt = transform.FindChild("titleTxt").GetComponent<UILabel>();
		coordinateTxt = transform.FindChild("coordinateTxt").GetComponent<UILabel>();
		enemyTxt = transform.FindChild("enemyTxt").GetComponent<UILabel>();
		promptTxt = transform.FindChild("promptTxt").GetComponent<UILabel>();
		//资源
		quantityTxt = transform.FindChild("Resources/quantityTxt").GetComponent<UILabel>();
		timeTxt = transform.FindChild("Resources/timeTxt").GetComponent<UILabel>();
		quantity1 = transform.FindChild("Resources/quantity1").GetComponent<UILabel>();
		quantity2 = transform.FindChild("Resources/quantity2").GetComponent<UILabel>();
		quantity3 = transform.FindChild("Resources/quantity3").GetComponent<UILabel>();
		//战报
		nameTxt1 = transform.FindChild("Warreport/nameTxt1").GetComponent<UILabel>();
		nameTxt2 = transform.FindChild("Warreport/nameTxt2").GetComponent<UILabel>();
		coordinateTxt1 = transform.FindChild("Warreport/nameTxt1/coordinateTxt1").GetComponent<UILabel>();
		damageTxt = transform.FindChild("Warreport/nameTxt1/damageTxt").GetComponent<UILabel>();
		informationTxt1 = transform.FindChild("Warreport/nameTxt1/informationTxt1").GetComponent<UILabel>();
		informationTxt2 = transform.FindChild("Warreport/nameTxt1/informationTxt2").GetComponent<UILabel>();
		informationTxt3 = transform.FindChild("Warreport/nameTxt1/informationTxt3").GetComponent<UILabel>();
		informationTxt4 = transform.FindChild("Warreport/nameTxt1/informationTxt4").GetComponent<UILabel>();
		informationTxt5 = transform.FindChild("Warreport/nameTxt1/informationTxt5").GetComponent<UILabel>();
		// The nameTxt2 block repeats the child names of the nameTxt1 block, so only the path
		// prefix picks the block; fields ending in 2 belong to nameTxt2, for example
		// informationTxt12 is its informationTxt1.
		coordinateTxt12 = transform.FindChild("Warreport/nameTxt2/coordinateTxt1").GetComponent<UILabel>();
		damageTxt2 = transform.FindChild("Warreport/nameTxt2/damageTxt").GetComponent<UILabel>();
		informationTxt12 = transform.FindChild("Warreport/nameTxt2/informationTxt1").GetComponent<UILabel>();
		informationTxt22 = transform.FindChild("Warreport/nameTxt2/informationTxt2").GetComponent<UILabel>();
		informationTxt32 = transform.FindChild("Warreport/nameTxt2/informationTxt3").GetComponent<UILabel>();
		informationTxt42 = transform.FindChild("Warreport/nameTxt2/informationTxt4").GetComponent<UILabel>();
		informationTxt52 = transform.FindChild("Warreport/nameTxt2/informationTxt5").GetComponent<UILabel>();
		

		//---------按钮回调函数-----------//
		UIEventListener.Get(closeBtn).onClick = onMouseClick;
		// Assigning with = replaces any onClick handler already on this button's listener instead
		// of adding to it.
		UIEventListener.Get(deleteBtn).onClick = onMouseClick;
	}
	//按钮点击事件
	private void onMouseClick(GameObject go)
	{
		// The sound plays before the branch, so an object that matches neither button still makes
		// a click.
		SoundUtils.PlaySFX(SoundUtils.effect.click);
		if(go == closeBtn)
		{
			// Deactivating the GameObject runs OnDisable; the cached fields stay set and Awake
			// does not run again when the panel is reactivated.
			gameObject.SetActive(false);
		}else if(go == deleteBtn)
		{
			Debug.Log(deleteBtn);
		}
	}
	public void OnEnable()
	{

	}
	//脚本禁用时，调用该方法
	public void OnDisable()
	{

	}

}
