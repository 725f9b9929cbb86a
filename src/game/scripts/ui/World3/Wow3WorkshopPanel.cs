/*
 * Rune workshop panel with four slots. OnEnable registers the server callbacks and requests tech
 * data. onTech stores that data and then requests the workshop, whose reply sets the unlocked slot
 * count and fills every slot item. Make, pick and speed-up replies update the slot named by their
 * 1-based slot number, and the make and speed-up replies also refresh the four resource counts.
 * Holding a resource icon shows a tooltip with its name and description. OnDisable unregisters the
 * callbacks and resets the slot transforms to fixed poses.
 */
using UnityEngine;
using System.Collections.Generic;
public class Wow3WorkshopPanel : BaseMonoBehaviour {
    public UIButton btnClose;
	public GameObject mizunotama;
	public GameObject hinotama;
	public GameObject kinotama;
	public GameObject wow_rune_accelerate;
	public UILabel[] hasTxts;
	public List<Wow3WorkshopItem> items;

	/// <summary>
	/// Workshop slot limit from the reply. Any slot item whose 1-based number exceeds it gets true
	/// as the second argument of show.
	/// </summary>
	private int maxNum;
	public UILabel		texTxt ;
	public UILabel		tabTxt ;
	public UILabel  	bubbleTxt ;

    // Use this for initialization
    public void Awake() {
		 texTxt.text=Manager.Language.GetString("Wow3WorkshopPanel.texTxt");
		 tabTxt.text=Manager.Language.GetString("Wow3WorkshopPanel.tabTxt");
		 bubbleTxt.text=Manager.Language.GetString("Wow3WorkshopPanel.bubbleTxt");

		UIEventListener.Get(btnClose.gameObject).onClick = OnClicked;

		UIEventListener.Get(mizunotama).onPress = OnPressed;
		UIEventListener.Get(hinotama).onPress = OnPressed;
		UIEventListener.Get(kinotama).onPress = OnPressed;
		UIEventListener.Get(wow_rune_accelerate).onPress = OnPressed;
    }

	private void OnPressed(GameObject go, bool state)
	{
		if(state)
		{
			// The pressed object's name is used as the key into Cache.ItemList, so each icon
			// GameObject must be named after its item.
			item_info str = (item_info)Cache.ItemList[go.name];
		
			string desc = str.name + "\n"+str.desc;
			UITooltip.Show(desc);
		}
		else
		{
			UITooltip.Hide();
		}
	}

	private void OnClicked(GameObject go)
	{
		if (btnClose.gameObject == go) {
			main.hideWorkShopPanel();
			main.showWorldWarPanel();
		}
	}

	private void OnEnable()
	{
		if (Socket) {
			Socket.addCallBack(CMD.WorldWar_workshop, InitWorkShop);
			Socket.addCallBack(CMD.WorldWar_makeRune, OnMakeRune);
			Socket.addCallBack(CMD.WorldWar_pickRune, OnPickEnd);
			Socket.addCallBack(CMD.WorldWar_speedRune, OnSpeed);
			Socket.addCallBack(CMD.WorldWar_tech, onTech);
		}
		// The callbacks are registered first so this reply is handled. onTech then sends the
		// workshop request, which makes the two replies arrive in that order.
		Socket.Send(CMD.WorldWar_tech);
	}

	void onTech(object msg) {
		Data.worldWar.initScienceList((msg as LitJson.JsonData)["data"]);

		Socket.Send(CMD.WorldWar_workshop);
	}

	void OnSpeed(object msg) {
		Tip.show(Manager.Language.GetString("Wow3WorkshopPanel.onSpeed"), 20);
		// Server slot numbers start at 1, so slot 1 maps to items[0], and a slot above items.Count
		// would fall outside the list.
		int slot = (int)(msg as LitJson.JsonData)["data"]["slot"];
		int complete = (int)(msg as LitJson.JsonData)["data"]["done"];
		int expire = (int)(msg as LitJson.JsonData)["data"]["expire"];

		items[slot-1].OnSpeed(expire, complete);
		OnRefreh();
	}

	void OnPickEnd(object msg) {
		int slot = (int)(msg as LitJson.JsonData)["data"]["slot"];
		// A picked slot is cleared with null info and false, whatever maxNum is.
		items[slot-1].show(null, false, slot);
	}

	void OnMakeRune(object msg) {
		int slot = (int)(msg as LitJson.JsonData)["data"]["slot"];
		int type = (int)(msg as LitJson.JsonData)["data"]["type"];
		int expire = (int)(msg as LitJson.JsonData)["data"]["expire"];

		items[slot-1].OnRefresh(type, expire);
		OnRefreh();
	}

	private void OnDisable()
	{
		if (Socket) {
			Socket.removeCallBack(CMD.WorldWar_workshop, InitWorkShop);
			Socket.removeCallBack(CMD.WorldWar_makeRune, OnMakeRune);
			Socket.removeCallBack(CMD.WorldWar_pickRune, OnPickEnd);
			Socket.removeCallBack(CMD.WorldWar_speedRune, OnSpeed);
			Socket.removeCallBack(CMD.WorldWar_tech, onTech);
		}

		// Restores each slot's position, rotation, number offset and completion scale. Left slots
		// (0 and 2) are rotated 111 degrees and right slots (1 and 3) -111, and index 3 is read,
		// so items needs four entries.
		if (items != null) {
			if (items[0]) {
				items[0].transform.localPosition=new Vector3(-360,-85,0);
				items[0].transform.localEulerAngles=new Vector3(0,0,111);
				items[0].number.transform.localPosition=new Vector3(-180,35,0);
				items[0].completeGo.transform.localScale=new Vector3(0.1f,0.1f,1);
        	}
			if (items[1]) {
				items[1].transform.localPosition=new Vector3(410,-85,0);
				items[1].transform.localEulerAngles=new Vector3(0,0,-111);
				items[1].number.transform.localPosition=new Vector3(-255,35,0);
				items[1].completeGo.transform.localScale=new Vector3(0.1f,0.1f,1);
        	}
			if (items[2]) {
				items[2].transform.localPosition=new Vector3(-360,-330,0);
				items[2].transform.localEulerAngles=new Vector3(0,0,111);
				items[2].number.transform.localPosition=new Vector3(-180,35,0);
				items[2].completeGo.transform.localScale=new Vector3(0.1f,0.1f,1);
        	}
			if (items[3]) {
				items[3].transform.localPosition=new Vector3(400,-330,0);
				items[3].transform.localEulerAngles=new Vector3(0,0,-111);
				items[3].number.transform.localPosition=new Vector3(-255,35,0);
				items[3].completeGo.transform.localScale=new Vector3(0.1f,0.1f,1);
        	}
		}
	}

	private void InitWorkShop(object msg)
	{
		// max must be stored before ShowItems, which compares every slot number against it.
		maxNum = (int)(msg as LitJson.JsonData)["data"]["max"];

		Data.worldwarrune.InitWorkShop((msg as LitJson.JsonData)["data"]);
		ShowItems();
	}

	private void ShowItems()
	{
		// Each slot item i is matched with the workShopList entry whose slot equals i+1, or gets
		// null if there is none. For example, with maxNum 2, items[2] gets (its entry or null,
		// true, 3).
		for(int i = 0; i < items.Count; i++)
		{
			bool flag = false;
			for(int j = 0; j < Data.worldwarrune.workShopList.Count; j++)
			{
				WorldWarRuneData.WorkShopInfo info = (WorldWarRuneData.WorkShopInfo)Data.worldwarrune.workShopList[j];
				if (info.slot == i+1)
				{
					flag = true;
					items[i].show(info, maxNum < i + 1, i+1);
					break;
				}
			}
			if (!flag) {
				items[i].show(null, maxNum < i + 1, i+1);
			}
		}
	}

	public void show()
	{
		// The counts are refreshed before activation; activating the panel triggers OnEnable and
		// its request chain.
		OnRefreh();

        gameObject.SetActive(true);
	}

	void OnRefreh() {
		hasTxts[0].text = Data.role.mizunotama.ToString();
		hasTxts[1].text = Data.role.hinotama.ToString();
		hasTxts[2].text = Data.role.kinotama.ToString();

		// The fourth count comes from the bag instead of the role data.
		hasTxts[3].text = Data.bag.getItemCount("wow_rune_accelerate").ToString();
	}
}
