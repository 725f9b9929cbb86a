/*
 * Sets up a panel with a return button and four buttons laid out in ScrollView/btnGrid1, each with
 * a Label child whose UILabel is cached. Awake calls InitPanel once to resolve every path and send
 * all five buttons to one handler. The handler plays a click sound, hides the panel for the return
 * button, and writes the clicked button to the Unity log for the other four.
 */
using UnityEngine;

public class WorldWarGenPanel : BaseMonoBehaviour
{	



	//===============按钮==============//
	private GameObject returnBtn;
	private GameObject mailBtn1;
	private GameObject mailBtn2;
	private GameObject mailBtn3;
	private GameObject mailBtn4;
	//===============标签==============//
	private UILabel Label1;
	private UILabel Label2;
	private UILabel Label3;
	private UILabel Label4;
	private UILabel returnTxt; 
	//===========方法===========//

	void Awake()
	{
		InitPanel();
	}
	//初始化
	private void InitPanel()
	{
		//---------按钮-----------//
		returnBtn = transform.FindChild("returnBtn").gameObject;
		// The four buttons sit under ScrollView/btnGrid1, so renaming or re-parenting the grid
		// breaks every one of these lookups.
		mailBtn1 = transform.FindChild("ScrollView/btnGrid1/mailBtn1").gameObject;
		mailBtn2 = transform.FindChild("ScrollView/btnGrid1/mailBtn2").gameObject;
		mailBtn3 = transform.FindChild("ScrollView/btnGrid1/mailBtn3").gameObject;
		mailBtn4 = transform.FindChild("ScrollView/btnGrid1/mailBtn4").gameObject;
		//---------标签------------//
		Label1 = transform.FindChild("ScrollView/btnGrid1/mailBtn1/Label").GetComponent<UILabel>();
		Label2 = transform.FindChild("ScrollView/btnGrid1/mailBtn2/Label").GetComponent<UILabel>();
		Label3 = transform.FindChild("ScrollView/btnGrid1/mailBtn3/Label").GetComponent<UILabel>();
		Label4 = transform.FindChild("ScrollView/btnGrid1/mailBtn4/Label").GetComponent<UILabel>();
		returnTxt = transform.FindChild("returnBtn/returnTxt").GetComponent<UILabel>();
		//---------按钮回调函数-----------//
		UIEventListener.Get(returnBtn).onClick = onMouseClick;
		UIEventListener.Get(mailBtn1).onClick = onMouseClick;
		UIEventListener.Get(mailBtn2).onClick = onMouseClick;
		UIEventListener.Get(mailBtn3).onClick = onMouseClick;
		UIEventListener.Get(mailBtn4).onClick = onMouseClick;
	}
	//按钮点击事件
	private void onMouseClick(GameObject go)
	{
		// The sound plays for every object routed here, before any branch is chosen.
		SoundUtils.PlaySFX(SoundUtils.effect.click);
		if(go == returnBtn)
		{
			// Hiding keeps the cached fields, and Awake does not run again when the panel is
			// reactivated.
			this.gameObject.SetActive(false);
		}else if(go == mailBtn1)
		{
			// Each of the four buttons only writes its own GameObject to the console.
			UnityEngine.Debug.Log(mailBtn1);
		}else if(go == mailBtn2)
		{
			UnityEngine.Debug.Log(mailBtn2);
		}else if(go == mailBtn3)
		{
			UnityEngine.Debug.Log(mailBtn3);
		}else if(go == mailBtn4)
		{
			UnityEngine.Debug.Log(mailBtn4);
		}
	}
}
