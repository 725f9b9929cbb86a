/*
 * Sets up a panel whose header labels sit at the root and whose detail labels (name, time, two
 * text fields and seven numbered information labels) sit under a child named Sprite. Awake
 * resolves all of them once through InitPanel and sends the close and delete buttons to a shared
 * handler. That handler plays a click sound, then hides the panel or writes the delete button to
 * the Unity log.
 */
using UnityEngine;

public class WorldWarDetenemyPanel : BaseMonoBehaviour
{	
	



	//===============按钮==============//
	private GameObject closeBtn;
	private GameObject deleteBtn;

	//===============标签==============//
	//侦查
	private UILabel titleTxt;
	private UILabel coordinateTxt;
	private UILabel coordinateTxt1;
	private UILabel nameTxt;
	private UILabel timeTxt;
	private UILabel troopinTxt;
	private UILabel ResourcesinTxt;
	private UILabel informationTxt1;
	private UILabel informationTxt2;
	private UILabel informationTxt3;
	private UILabel informationTxt4;
	private UILabel informationTxt5;
	private UILabel informationTxt6;
	private UILabel informationTxt7;
	//===========方法===========//

	void Awake()
	{

		InitPanel();
	}
	//初始化
	private void InitPanel()
	{
		//---------按钮-----------//
		closeBtn = transform.FindChild("closeBtn").gameObject;
		deleteBtn = transform.FindChild("deleteBtn").gameObject;
		//---------标签------------//
		titleTxt = transform.FindChild("titleTxt").GetComponent<UILabel>();
		coordinateTxt = transform.FindChild("coordinateTxt").GetComponent<UILabel>();
		// coordinateTxt and coordinateTxt1 are separate labels: the first is read at the root and
		// the second under Sprite.
		coordinateTxt1 = transform.FindChild("Sprite/coordinateTxt1").GetComponent<UILabel>();
		nameTxt = transform.FindChild("Sprite/nameTxt").GetComponent<UILabel>();
		timeTxt = transform.FindChild("Sprite/timeTxt").GetComponent<UILabel>();
		troopinTxt = transform.FindChild("Sprite/troopinTxt").GetComponent<UILabel>();
		ResourcesinTxt = transform.FindChild("Sprite/ResourcesinTxt").GetComponent<UILabel>();
		// informationTxt1 to informationTxt7 need seven children with exactly these names under
		// Sprite; a missing one throws and stops InitPanel before the buttons are wired.
		informationTxt1 = transform.FindChild("Sprite/informationTxt1").GetComponent<UILabel>();
		informationTxt2 = transform.FindChild("Sprite/informationTxt2").GetComponent<UILabel>();
		informationTxt3 = transform.FindChild("Sprite/informationTxt3").GetComponent<UILabel>();
		informationTxt4 = transform.FindChild("Sprite/informationTxt4").GetComponent<UILabel>();
		informationTxt5 = transform.FindChild("Sprite/informationTxt5").GetComponent<UILabel>();
		informationTxt6 = transform.FindChild("Sprite/informationTxt6").GetComponent<UILabel>();
		informationTxt7 = transform.FindChild("Sprite/informationTxt7").GetComponent<UILabel>();

		//---------按钮回调函数-----------//
		UIEventListener.Get(closeBtn).onClick = onMouseClick;
		// Both buttons share one handler, which tells them apart by comparing the clicked
		// GameObject with the cached references.
		UIEventListener.Get(deleteBtn).onClick = onMouseClick;
	}
	//按钮点击事件
	private void onMouseClick(GameObject go)
	{
		SoundUtils.PlaySFX(SoundUtils.effect.click);
		if(go == closeBtn)
		{
			// Deactivating the panel runs OnDisable; Awake does not run again when it is shown.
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
