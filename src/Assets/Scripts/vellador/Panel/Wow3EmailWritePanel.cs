/*
 * Compose panel for world-war mail. Three entry points open it: show, showServerInfo and
 * showWrite. Each sets the recipient, message type, labels and length limit it needs. OnSubmit
 * checks the input, strips line breaks and sends WorldWar_sendMsg. _uid, _type and email persist
 * between openings, so an entry point that does not set them keeps the previous values.
 */
using UnityEngine;
using System;
using LitJson;
using CellAsset;
using ProtoBuf;
public class Wow3EmailWritePanel : BaseMonoBehaviour
{
	JsonData info;
	private GameObject closeBtn;
	private GameObject sendBtn;
	private GameObject contactBtn;
	private UILabel titleTxt;
	private UILabel sendTxt;
	private UILabel contactTxt;
	private UILabel nameTxt;
	private UILabel lastTxt;
	private UIInput inputTxt;
	private UILabel addresseeTxt;
	bool _closebool;
	WorldWarData.AllianceMemberInfo _info;


	public Wow3EmailContactsPanel ContactsPanel;
	bool email;//判断从邮箱进来还是从联盟页面进来
	private string _uid=string.Empty;
	private int _type = 1;//1个人邮件2联盟3对邮箱邮件
	void Awake()
	{
		InitPanel();
	}
	void InitPanel(){
		lastTxt=transform.FindChild("lastTxt").GetComponent<UILabel>();
		closeBtn = transform.FindChild("closeBtn").gameObject;
		sendBtn = transform.FindChild("sendBtn").gameObject;
		contactBtn = transform.FindChild("contactBtn").gameObject;
		titleTxt = transform.FindChild("titleTxt").GetComponent<UILabel>();
		sendTxt = transform.FindChild("sendBtn/Label").GetComponent<UILabel>();
		contactTxt = transform.FindChild("contactBtn/Label").GetComponent<UILabel>();
		nameTxt = transform.FindChild("nameTxt").GetComponent<UILabel>();
		inputTxt = transform.FindChild("inputTxt").GetComponent<UIInput>();
		addresseeTxt = transform.FindChild("BG/Label").GetComponent<UILabel>();

		contactTxt.text=Manager.Language.GetString("Wow3EmailWritePanel.contactTxt",string.Empty);
		inputTxt.label.text=Manager.Language.GetString("Wow3EmailWritePanel.inputTxt",string.Empty);
		addresseeTxt.text=Manager.Language.GetString("Wow3EmailWritePanel.addresseeTxt",string.Empty);
		lastTxt.text=string.Empty;
		UIEventListener.Get(closeBtn).onClick = onClick;
		UIEventListener.Get(sendBtn).onClick = onClick;
		UIEventListener.Get(contactBtn).onClick = onClick;
	}
	/// <summary>
	/// Rejects empty text first, then an empty recipient, each with a tip. Literal backslash-r and
	/// backslash-n sequences and real CR and LF characters are all removed, so "hi\r\nthere" is
	/// sent as "hithere".
	/// </summary>
	public void OnSubmit(){
		//判断不能为空
		if(string.IsNullOrEmpty(inputTxt.value)){
			Tip.show(Manager.Language.GetString("Wow3EmailBoxPanel.OnSubmit.tip",string.Empty),20);
			return;
		}
		//判断UID是否为空
		if(_uid==string.Empty){
			Tip.show(Manager.Language.GetString("Wow3EmailBoxPanel.OnSubmit.tip2",string.Empty),20);
			return;
		}
		string str = inputTxt.value;
		str = str.Replace("\\r", string.Empty);
		str = str.Replace("\r", string.Empty);
		str = str.Replace("\\n", string.Empty);
		str = str.Replace("\n", string.Empty);

		info = new JsonData ();
		info["type"] = _type;
		info ["text"]= str+string.Empty;
		// When _uid equals the localized union mailbox label, no "to" field is sent.
		if (_uid!=Manager.Language.GetString("Wow3UnionPanel.emailTxt",string.Empty))
		{
			info ["to"] = _uid;
		}
		Socket.Send(CMD.WorldWar_sendMsg,info);
		// The panel hides right after sending, without waiting for the reply. If showWrite set
		// email, the mail panel is shown again.
		gameObject.SetActive(false);
		if(email){
			main.show2Wow3EmailPanel();
		}
		Tip.show(Manager.Language.GetString("Wow3EmailWritePanel.email.Tip",string.Empty),20);
	}
	void onClick(GameObject go)
	{
		SoundUtils.PlaySFX(SoundUtils.effect.click);
		if (go == closeBtn)
		{
			// Both branches hide the panel; the true branch also clears _closebool, which show
			// sets.
			if(_closebool){
				gameObject.SetActive(false);
				_closebool = false;
			}
			else
			{
				gameObject.SetActive(false);
			}
		}
		else if (go == sendBtn)
		{
			OnSubmit();
		}else if(go==contactBtn){
			// The contacts panel is loaded once and given this panel as writePanel before its
			// first show.
			if(ContactsPanel == null)
			{
				ContactsPanel = ToolKit.loadPrefab<Wow3EmailContactsPanel>("panles/Wow3EmailContactsPanel",transform,"Wow3EmailContactsPanel");
				ContactsPanel.writePanel = this;
				
			}
			ContactsPanel.show();
		}
	}
	
	public void OnEnable()
	{
		if (Socket)
		{
			// OnSendMsg is paired with the removal in OnDisable, so it is only registered while
			// the panel is visible.
			Socket.addCallBack(CMD.WorldWar_sendMsg, OnSendMsg);
		}
	}
	
	public void OnDisable()
	{
		if (Socket)
		{
			Socket.removeCallBack(CMD.WorldWar_sendMsg, OnSendMsg);
		}
	}
	
	
	public void OnSendMsg(JsonData msg)
	{
	}

	public void showServerInfo(string name,string uid,int type){
		_type = type;
		gameObject.SetActive(true);
	 // The name is compared with the label plus "2" by string concatenation. If the label is "X",
	 // a name "X2" is shown as "X" and the contact button is hidden.
	 if(name ==Manager.Language.GetString("Wow3UnionPanel.emailTxt",string.Empty) + 2){
	       name =Manager.Language.GetString("Wow3UnionPanel.emailTxt",string.Empty);
			contactBtn.gameObject.SetActive(false);
		}else{
	    	contactBtn.gameObject.SetActive(true);
		}
		//邮箱比其他文本多
		if(_type==2){
			// For type 2 the limit comes from the wow_mail_word_num setting via Convert.ToInt16. A
			// non-numeric value or one above 32767 throws here. Other types use a fixed limit of
			// 30.
			string text = ((setting_info) Cache.SettingInfo["wow_mail_word_num"]).value;
			lastTxt.text=string.Format(Manager.Language.GetString("Wow3EmailWritePanel.lastTxt.1",string.Empty),text);
			inputTxt.characterLimit=System.Convert.ToInt16(text);
		}else{
		lastTxt.text=Manager.Language.GetString("Wow3EmailWritePanel.lastTxt.2",string.Empty);
			inputTxt.characterLimit=30;
		}
		inputTxt.value = string.Empty;
		_uid = uid;
		nameTxt.text =name;
		titleTxt.text = Manager.Language.GetString("Wow3EmailPanel.writeTxt",string.Empty);
		sendTxt.text = Manager.Language.GetString("Wow3EmailWritePanel.sendTxt",string.Empty);
	}

	/// <summary>
	/// Opens as type 1 with a fixed recipient. The contact button is hidden, and closebool is kept
	/// for the close handler.
	/// </summary>
	public void show(string name, string uid, bool closebool)
	{
		_type = 1;
		_closebool = closebool;
		gameObject.SetActive(true);
		inputTxt.value = string.Empty;
		_uid = uid;
		nameTxt.text = name;
		titleTxt.text = Manager.Language.GetString("Wow3EmailWritePanel.titleTxt",string.Empty);
		sendTxt.text = Manager.Language.GetString("Wow3EmailWritePanel.sendTxt1",string.Empty);
		contactBtn.gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Sets email, so a later send reopens the mail panel. _uid and _type are not reset, so on a
	/// first open _uid is empty and OnSubmit refuses until another entry point sets it.
	/// </summary>
	public void showWrite()
	{
		email = true;
		gameObject.SetActive(true);
		inputTxt.value = string.Empty;
		titleTxt.text = Manager.Language.GetString("Wow3EmailPanel.writeTxt",string.Empty);
		sendTxt.text = Manager.Language.GetString("Wow3EmailWritePanel.sendTxt",string.Empty);
		contactBtn.gameObject.SetActive(true);
	}
}
