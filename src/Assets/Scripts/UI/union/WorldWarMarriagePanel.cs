/*
 * Marriage panel showing the player's spouse, the marriage count and the list of marriage entries.
 * On enable it registers for the marriage list reply and marry notices, then requests the list.
 * Each notice re-requests the whole list, and each reply is stored through
 * Data.knight.initMarryInfo before show rebuilds the header and rows. The apply button opens
 * WorldWarMarryPanel only when the player's marry state is 0 and the bag holds at least one
 * ring_forever.
 */
using UnityEngine;
using LitJson;

public class WorldWarMarriagePanel : BaseMonoBehaviour
{
	GameObject AppBtn;
	UILabel descriptionTxt;
	UILabel nameTxt1,nameTxt2,numberTxt;
	UILabel nameTxt;
	WorldWarMarriageScrollView list;
	WorldWarBuyringPanel buyringPanel;
	WorldWarMarryPanel marryPanel;
	WorldWarMarriageItem marriageItem;

	void Awake ()
	{
		InitPanel ();
	}

	void InitPanel()
	{
		AppBtn = transform.FindChild("AppBtn").gameObject;
		descriptionTxt = transform.FindChild ("descriptionTxt").GetComponent<UILabel>();
		nameTxt1 = transform.FindChild ("sprite/nameTxt1").GetComponent<UILabel> ();
		nameTxt2 = transform.FindChild ("sprite/nameTxt2").GetComponent<UILabel> ();
		numberTxt = transform.FindChild ("Sprite/numberTxt").GetComponent<UILabel> ();
		nameTxt = transform.FindChild ("Sprite/nameTxt").GetComponent<UILabel> ();
		nameTxt1.text = Manager.Language.GetString ("WorldWarMarriagePanel.nameTxt1");
		nameTxt2.text = Manager.Language.GetString ("WorldWarMarriagePanel.nameTxt2");
		UIEventListener.Get(AppBtn).onClick=onMouseClick;
		buyringPanel = transform.FindChild ("buyringPanel").GetComponent<WorldWarBuyringPanel>();
		marryPanel = transform.FindChild ("marryPanel").GetComponent<WorldWarMarryPanel>();
		marriageItem = transform.FindChild ("ScrollView/memberItem").GetComponent<WorldWarMarriageItem>();
		list = transform.FindChild ("ScrollView").GetComponent<WorldWarMarriageScrollView> ();
		// The in-scene memberItem is hidden so that only rows added by the scroll view are
		// visible.
		marriageItem.gameObject.SetActive (false);
	}

	void onMouseClick(GameObject go)
	{
		SoundUtils.PlaySFX(SoundUtils.effect.click);
		if(go == AppBtn)
		{
			// A non-zero marry state blocks applying, and this is checked before the ring count.
			if(Data.knight.marryData.state != 0)
			{
				Tip.show (Manager.Language.GetString ("WorldWarMarriagePanel.AppBtn.tip.1"),20);
				return;
			}
			if(Data.bag.getItemCount("ring_forever") > 0)
			{
				marryPanel.gameObject.SetActive(true);
			}
			else 
			{
				Tip.show (Manager.Language.GetString ("WorldWarMarriagePanel.AppBtn.tip.2"),20);
			}
		}
	}
	public void OnEnable()
	{
		// Callbacks are registered only when Socket is present. OnDisable uses the same test, so
		// adding and removing stay paired.
		if(Socket)
		{
			Socket.addCallBack(CMD.Union_marriage,OnMarriage);
			Socket.addCallBack (CMD.Union_marrynotify,OnPropose);
			Socket.Send (CMD.Union_marriage);
		}
	}

	public void OnDisable()
	{
		if(Socket)
		{
			Socket.removeCallBack(CMD.Union_marriage,OnMarriage);
			Socket.removeCallBack (CMD.Union_marrynotify,OnPropose);
		}
	}

	/// <summary>
	/// The notice's content is not read, and the full list is requested again.
	/// </summary>
	void OnPropose(JsonData msg)
	{
		Socket.Send (CMD.Union_marriage);
	}

	void OnCancel(JsonData msg)
	{
		Socket.Send (CMD.Union_marriage);
	}

	void OnMatch(JsonData msg)
	{
		Socket.Send (CMD.Union_marriage);
	}
	
	void OnMarry(JsonData msg)
	{
		// This reads the entry id and the change type and updates only the matching row through
		// list.marryItem, with no full refresh.
		int id = (int)msg["data"]["id"];
		int type = (int)msg["data"]["type"];
		list.marryItem (id,type);
	}
	
	void OnMarriage(JsonData msg)
	{
		Data.knight.initMarryInfo(msg["data"]);
		show ();
	}

	public void show()
	{	
		nameTxt.text = string.IsNullOrEmpty(Data.knight.marryData.spouse) ? Manager.Language.GetString("WorldWarMarriagePanel.nameTxt") : Data.knight.marryData.spouse;
		// NGUI color tags make the bonus green and reset to white. For example, knight.num 3, max
		// 5 and bonus 2 give "3/(5[00FF00]+2[FFFFFF])".
		numberTxt.text = Data.knight.num + "/(" + Data.knight.marryData.max + "[00FF00]+" + Data.knight.marryData.num + "[FFFFFF])";
		// The wow_mary_add_max setting value fills the second slot of the description, after the
		// current bonus count.
		setting_info info = (setting_info)Cache.SettingInfo["wow_mary_add_max"];
		descriptionTxt.text = string.Format(Manager.Language.GetString("WorldWarMarriagePanel.descriptionTxt"),Data.knight.marryData.num,info.value);
		// Rows are cleared and rebuilt in mList order on every list reply.
		list.removeItems ();
		for(int i = 0;i < Data.knight.marryData.mList.Count;i++)
		{
			list.addItem(Data.knight.marryData.mList[i]);
		}
		list.Reposition ();
	}
}
