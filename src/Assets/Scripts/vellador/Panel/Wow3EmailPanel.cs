/*
 * Runs a three-tab mail screen for the world-war mode. Clicking a tab, enabling the panel, or
 * getting a reply to a send asks the server for a message list of type 1, 2 or 3. The reply then
 * refills the scroll list or, when the list is empty, shows a hint figure with text for that type.
 * The three socket handlers are registered in OnEnable and removed in OnDisable, so replies only
 * reach the panel while it is active. The current tab is read from the highlight objects of tabs 1
 * and 2. The compose panel is created as a child on first use and then reused.
 */
using UnityEngine;
using LitJson;
using CellAsset;
using ProtoBuf;

public class Wow3EmailPanel : BaseMonoBehaviour
{
	private GameObject closeBtn;
	private GameObject writeBtn;
	private GameObject tabBtn1;
	private GameObject tabBtn2;
	private GameObject tabBtn3;
	private GameObject relationBtn;
	public Wow3EmailScrollView list;
	public Wow3EmailBoxPanel wow3EmailBoxPanel;
	private GameObject girl;
	private GameObject addBtn;
	private GameObject highbtn1;
	private GameObject highbtn2;
	private UILabel tabgrayTxt1;
	private UILabel tabhighTxt1;
	private UILabel tabgrayTxt2;
	private UILabel tabhighTxt2;
	private UILabel tabgrayTxt3;
	private UILabel tabhighTxt3;
	private UILabel titleTxt;
	private UILabel writeTxt;
	private UILabel tipTxt1;
	private UILabel tipTxt2;
	private UILabel relationTxt;
	private Wow3EmailWritePanel _Wow3EmailWritePanel;
	private TipSign emailTip1;
	private TipSign emailTip2;
	private TipSign emailTip3;
	/// <summary>
	/// Every child is looked up by a fixed path, so renaming a node in the prefab gives a null
	/// reference here. Each tab's gray and highlight labels get the same language key, so both
	/// states read alike. All seven buttons share one click handler.
	/// </summary>
	void Awake()
	{
		
		closeBtn = transform.FindChild("closeBtn").gameObject;
		writeBtn = transform.FindChild("writeBtn").gameObject;
		tabBtn1 = transform.FindChild("btnGrid/tabBtn1").gameObject;
		tabBtn2 = transform.FindChild("btnGrid/tabBtn2").gameObject;
		tabBtn3 = transform.FindChild("btnGrid/tabBtn3").gameObject;
		relationBtn = transform.FindChild("relationBtn").gameObject;
		girl = transform.FindChild("girl").gameObject;
		addBtn = transform.FindChild("addBtn").gameObject;
		highbtn1 = transform.FindChild("btnGrid/tabBtn1/Animation/highLight").gameObject;
		highbtn2 = transform.FindChild("btnGrid/tabBtn2/Animation/highLight").gameObject;
		titleTxt =transform.FindChild("bg/titleTxt").GetComponent<UILabel>();
		writeTxt =  transform.FindChild("writeBtn/writeTxt").GetComponent<UILabel>();
		tabgrayTxt1=transform.FindChild("btnGrid/tabBtn1/Animation/gray/Label").GetComponent<UILabel>();
		tabhighTxt1=transform.FindChild("btnGrid/tabBtn1/Animation/highLight/Label").GetComponent<UILabel>();
		tabgrayTxt2=transform.FindChild("btnGrid/tabBtn2/Animation/gray/Label").GetComponent<UILabel>();
		tabhighTxt2=transform.FindChild("btnGrid/tabBtn2/Animation/highLight/Label").GetComponent<UILabel>();
		tabgrayTxt3=transform.FindChild("btnGrid/tabBtn3/Animation/gray/Label").GetComponent<UILabel>();
		tabhighTxt3=transform.FindChild("btnGrid/tabBtn3/Animation/highLight/Label").GetComponent<UILabel>();
		tabhighTxt3=transform.FindChild("btnGrid/tabBtn3/Animation/highLight/Label").GetComponent<UILabel>();
		tipTxt1=transform.FindChild("girl/tipTxt1").GetComponent<UILabel>();
		tipTxt2=transform.FindChild("girl/tipTxt2").GetComponent<UILabel>();
		relationTxt=relationBtn.transform.FindChild("relationTxt").GetComponent<UILabel>();
		emailTip1 = tabBtn1.transform.FindChild ("tipNum").GetComponent<TipSign> ();
		emailTip2 = tabBtn2.transform.FindChild ("tipNum").GetComponent<TipSign> ();
		emailTip3 = tabBtn3.transform.FindChild ("tipNum").GetComponent<TipSign> ();

		titleTxt.text= Manager.Language.GetString("Wow3EmailPanel.titleTxt",string.Empty);
		writeTxt.text= Manager.Language.GetString("Wow3EmailPanel.writeTxt",string.Empty);
		tabgrayTxt1.text=Manager.Language.GetString("Wow3EmailPanel.tabgrayTxt1",string.Empty);
		tabhighTxt1.text=Manager.Language.GetString("Wow3EmailPanel.tabgrayTxt1",string.Empty);
		tabgrayTxt2.text=Manager.Language.GetString("Wow3EmailPanel.tabgrayTxt2",string.Empty);
		tabhighTxt2.text=Manager.Language.GetString("Wow3EmailPanel.tabgrayTxt2",string.Empty);
		tabgrayTxt3.text=Manager.Language.GetString("Wow3EmailPanel.tabgrayTxt3",string.Empty);
		tabhighTxt3.text=Manager.Language.GetString("Wow3EmailPanel.tabgrayTxt3",string.Empty);
		relationTxt.text=Manager.Language.GetString("Wow3EmailPanel.relationTxt",string.Empty);

		UIEventListener.Get (closeBtn).onClick = onClick;
		UIEventListener.Get (writeBtn).onClick = onClick;
		UIEventListener.Get (tabBtn1).onClick = onClick;
		UIEventListener.Get (tabBtn2).onClick = onClick;
		UIEventListener.Get (tabBtn3).onClick = onClick;
		UIEventListener.Get (relationBtn).onClick = onClick;
		UIEventListener.Get (addBtn).onClick = onClick;
	}

	public void OnEnable()
	{
		// Handlers are added before onshow sends its request, so the reply to that first request
		// already has a receiver.
		if (Socket)
		{
			Socket.addCallBack(CMD.WorldWar_getmsgList,onGetmsgList);
			Socket.addCallBack(CMD.WorldWar_fetchMsgRes,onFetchMsgRes);
			Socket.addCallBack(CMD.WorldWar_sendMsg,onSendMsg);
			onshow();
		}
	}
	
	public void OnDisable()
	{
		// Removes exactly the three handlers OnEnable added, so a hidden panel ignores list and
		// send replies.
		if (Socket)
		{
			Socket.removeCallBack(CMD.WorldWar_getmsgList,onGetmsgList);
			Socket.removeCallBack(CMD.WorldWar_fetchMsgRes,onFetchMsgRes);
			Socket.removeCallBack(CMD.WorldWar_sendMsg,onSendMsg);
		}
	}
	
	/// <summary>
	/// One handler serves all buttons by comparing the clicked object with each cached button.
	/// </summary>
	void onClick(GameObject go)
	{
		SoundUtils.PlaySFX(SoundUtils.effect.click);
		if (closeBtn == go)
		{
			gameObject.SetActive(false);
			main.showWorldWarPanel();
		}
		else if (writeBtn == go)
		{
			// The compose panel is loaded from its prefab path under this transform only once,
			// then reused on later clicks.
			if (_Wow3EmailWritePanel == null)
			{
				_Wow3EmailWritePanel = ToolKit.loadPrefab<Wow3EmailWritePanel>("panles/Wow3EmailWritePanel",transform,"Wow3EmailWritePanel");
			}
			_Wow3EmailWritePanel.showWrite();
		}
		else if (tabBtn1 == go)
		{
			// Clears this tab's badge count to 0, then asks for the list whose type equals the tab
			// number; the answer is handled by onGetmsgList.
			emailTip1.show(0,true);
			JsonData data = new JsonData();
			data["type"] = 1;
			Socket.Send(CMD.WorldWar_getmsgList,data);
		}
		else if (tabBtn2 == go)
		{
			emailTip2.show(0,true);
			JsonData data = new JsonData();
			data["type"] = 2;
			Socket.Send(CMD.WorldWar_getmsgList,data);
		}
		else if (tabBtn3 == go)
		{
			emailTip3.show(0,true);
			JsonData data = new JsonData();
			data["type"] = 3;
			Socket.Send(CMD.WorldWar_getmsgList,data);
		}else if(relationBtn==go){
			main.showWow3FirendPanel();
		}else if(addBtn==go){
			// This panel is hidden before the union apply panel opens, just as closeBtn hides it
			// before the world-war panel returns.
			gameObject.SetActive(false);
			main.showWow3UnionApplyPanel();
		}

	}
	/// <summary>
	/// Builds the list from the server reply. The empty-state figure, add button and both hints are
	/// hidden first, so a previous tab's hint cannot linger. The type comes back inside the reply's
	/// data. The entries are stored in Data.worldWar, and the list is rebuilt from that stored
	/// copy.
	/// </summary>
	void onGetmsgList(JsonData msg)
	{
		girl.gameObject.SetActive(false);
		addBtn.gameObject.SetActive(false);
		tipTxt1.gameObject.SetActive(false);
		tipTxt2.gameObject.SetActive(false);


		int type=(int)msg["data"]["type"];
		Data.worldWar.initMailGetmsgList(msg["data"]);
		// Old rows are removed before adding, so the view holds only this reply's entries.
		list.removeItems();
		for (int i = 0; i < Data.worldWar.mailgetmsgList.Count; i++)
		{
			WorldWarData.MailGetmsgInfo info = Data.worldWar.mailgetmsgList[i];
			list.addItem(info,type);
		}
		list.Reposition();

		// Empty-state text depends on the type. For type 2 with an empty alliance_id, the join
		// hint and addBtn are shown, and addBtn leads to the union apply panel. With an alliance
		// set, only the other hint appears.
		if(Data.worldWar.mailgetmsgList.Count==0){
			girl.gameObject.SetActive(true);
			switch(type){
			case 1:
				tipTxt1.gameObject.SetActive(true);
				tipTxt2.gameObject.SetActive(true);
				tipTxt1.text=Manager.Language.GetString("Wow3EmailPanel.tipTxt1",string.Empty);
				tipTxt2.text=Manager.Language.GetString("Wow3EmailPanel.tipTxt2",string.Empty);
			break;
			case 2:
				tipTxt1.gameObject.SetActive(true);
			if(string.IsNullOrEmpty(Data.worldWar.alliance_id)){
				tipTxt1.text=Manager.Language.GetString("Wow3EmailPanel.tipTxt1.1",string.Empty);
				addBtn.gameObject.SetActive(true);
				}
				else
				{
				tipTxt1.text=Manager.Language.GetString("Wow3EmailPanel.tipTxt1.2",string.Empty);
				}
			break;
			case 3:
				tipTxt1.gameObject.SetActive(true);
				tipTxt2.gameObject.SetActive(false);
				tipTxt1.text=Manager.Language.GetString("Wow3EmailPanel.tipTxt1.3",string.Empty);
			break;
			}
			girl.gameObject.SetActive(true);
		}
	}
	void onGetMsgReply(JsonData msg)
	{
	}
	void onFetchMsgRes(JsonData msg)
	{
		
	}
	
	
	/// <summary>
	/// After the server answers a send, re-requests the list for whichever of tabs 1 or 2 is
	/// highlighted, then hides the mail box panel. If neither highlight is active, no request is
	/// sent.
	/// </summary>
	void onSendMsg(JsonData msg)
	{
		JsonData data = new JsonData ();
		if(highbtn1!=null && highbtn1.activeSelf){
			data["type"] = 1;
			Socket.Send(CMD.WorldWar_getmsgList,data);
		}else if(highbtn2!=null && highbtn2.activeSelf){
			data["type"] = 2;
			Socket.Send(CMD.WorldWar_getmsgList,data);
		}
		wow3EmailBoxPanel.gameObject.SetActive (false);

	}
	/// <summary>
	/// Refreshes the list, then sets the three tab badges to the given counts, e.g. show(2,0,5)
	/// shows 2, 0 and 5.
	/// </summary>
	public void show(int msg1,int msg2,int msg3){
		onshow ();
		emailTip1.show (msg1,true);
		emailTip2.show (msg2,true);
		emailTip3.show (msg3,true);
	}
	/// <summary>
	/// Chooses the request type from the highlight state. Tab 1 is checked first, so if both
	/// highlights were active, type 1 would be sent.
	/// </summary>
	public void onshow(){
		JsonData data = new JsonData ();
		if(highbtn1!=null && highbtn1.activeSelf){
			data["type"] = 1;
			Socket.Send(CMD.WorldWar_getmsgList,data);
		}else if(highbtn2!=null && highbtn2.activeSelf){
			data["type"] = 2;
			Socket.Send(CMD.WorldWar_getmsgList,data);
		}
	}
}
