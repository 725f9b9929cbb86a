/*
 * Sets up a panel with four buttons and a set of labels found by child path in Awake, and sends
 * every button to one handler. Each branch of the handler is empty, so a click only plays the
 * click sound. WorldWarDiplomacyPanel calls show when asked for type 2.
 */
using UnityEngine;

public class WorldWarDipPanel : BaseMonoBehaviour
{	



	//===============按钮==============//
	private GameObject modifyBtn;  //修   正
	private GameObject sendBtn;
	private GameObject littleBtn1;
	private GameObject littleBtn2;

	//===============标签==============//
	//外交
	private UILabel modifyTxt;
	private UILabel sendTxt;
	private UILabel titleTxt;  //设置外交成员
	private UILabel nameTxt;
	private UILabel promptTxt;
	private UILabel promptTxt1;
	//===========方法===========//

	void Awake()
	{

		InitPanel();
	}
	//初始化
	private void InitPanel()
	{
		//---------按钮-----------//
		modifyBtn = transform.FindChild("modifyBtn").gameObject;
		sendBtn = transform.FindChild("sendBtn").gameObject;
		littleBtn1 = transform.FindChild("littleBtn1").gameObject;
		littleBtn2 = transform.FindChild("littleBtn2").gameObject;
		//---------标签------------//
		modifyTxt = transform.FindChild("modifyBtn/modifyTxt").GetComponent<UILabel>();
		sendTxt = transform.FindChild("sendBtn/sendTxt").GetComponent<UILabel>();
		titleTxt = transform.FindChild("titleTxt").GetComponent<UILabel>();
		sendTxt = transform.FindChild("sendBtn/sendTxt").GetComponent<UILabel>();
		nameTxt = transform.FindChild("nameTxt").GetComponent<UILabel>();
		promptTxt = transform.FindChild("promptTxt").GetComponent<UILabel>();
		// promptTxt1 is a child also named promptTxt nested under the promptTxt object, not the
		// same label as promptTxt.
		promptTxt1 = transform.FindChild("promptTxt/promptTxt").GetComponent<UILabel>();



		//---------按钮回调函数-----------//
		UIEventListener.Get(modifyBtn).onClick = onMouseClick;
		UIEventListener.Get(sendBtn).onClick = onMouseClick;
		UIEventListener.Get(littleBtn1).onClick = onMouseClick;
		UIEventListener.Get(littleBtn2).onClick = onMouseClick;
	}
	//按钮点击事件
	private void onMouseClick(GameObject go)
	{
		SoundUtils.PlaySFX(SoundUtils.effect.click);
		if(go == modifyBtn)
		{

		}else if(go == sendBtn)
		{

		}else if(go == littleBtn1)
		{

		}else if(go == littleBtn2)
		{

		}
	}


	public void OnEnable()
	{

	}
	//脚本禁用时，调用该方法
	public void OnDisable()
	{

	}


	/// <summary>
	/// The body is empty, so a call from WorldWarDiplomacyPanel changes nothing here, and that
	/// includes this panel's active state.
	/// </summary>
	public void show()
	{
		
	}
}
