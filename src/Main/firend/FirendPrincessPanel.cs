/*
 * Lists only the friends in the player's league. The chosen name goes into one of the two name
 * labels of LeagueSetPositionPanel. Enabling the panel registers for Friend_getinfo and sends it;
 * the reply refreshes Data.firend and redraws through show. Picking a row or pressing close hides
 * the panel.
 */
using System.Collections;
using UnityEngine;
using LitJson;

public class FirendPrincessPanel : BaseMonoBehaviour
{
	public GameObject closeBtn;
	public FirendScrollView list;
	public LeagueSetPositionPanel panel;
	/// <summary>
	/// A value of 0 writes nameTxt1 and 1 writes nameTxt2. Any other value writes neither label.
	/// </summary>
	public int selectIndex;

	private UILabel title;
	private UILabel defaultTxt;

	void Awake()
	{
		title = transform.FindChild("bg/Sprite/Label").GetComponent<UILabel>();
		defaultTxt = transform.FindChild("bg/txt").GetComponent<UILabel>();

		title.text = Manager.Language.GetString("FirendPrincessPanel.title");
		defaultTxt.text = Manager.Language.GetString("FirendPrincessPanel.defaultTxt");

		UIEventListener.Get(this.closeBtn).onClick = this.onClick;
		this.list.removeItems();
	}
	private void onClick(GameObject go)
	{
		SoundUtils.PlaySFX(SoundUtils.effect.click);
		if (this.closeBtn == go)
		{
			this.gameObject.SetActive(false);
		}
	}
	public void OnEnable()
	{
		if (Socket)
		{
			Socket.addCallBack(CMD.Friend_getinfo, this.onInfo);
			Socket.Send(CMD.Friend_getinfo, null, null);
		}
	}
	public void OnDisable()
	{
		if (Socket)
		{
			Socket.removeCallBack(CMD.Friend_getinfo, this.onInfo);
		}
	}
	private void onInfo(JsonData msg)
	{
		Data.firend.initData(msg["data"]);
		Data.firend.init();
		this.show();
	}
	public void show()
	{
		this.gameObject.SetActive(true);
		list.removeItems();
		ArrayList arr = Data.firend.friendList;
		ArrayList newArr = new ArrayList();
		// The first pass keeps friends whose league_id equals the role's. The second pass builds a
		// row for each one.
		for(int i=0; i< arr.Count ; i++)
		{
			FirendData.FirendInfo info = (FirendData.FirendInfo)arr[i];
			if(info.league_id == Data.role.league_id)
			{
				newArr.Add(arr[i]);
			}
		}
		for(int i=0; i< newArr.Count ; i++)
		{
			FirendData.FirendInfo info = (FirendData.FirendInfo)newArr[i];
			GameObject obj = this.list.addItem(info, FirendScrollItem.showType.princess);
			FirendScrollItem item = obj.GetComponent<FirendScrollItem>();

			// The button is renamed to the role name, so onItemClick reads the chosen name from
			// go.name.
			item.selectBtn.name = info.role_name;
			UIEventListener.Get(item.selectBtn.gameObject).onClick = this.onItemClick;
		}
		this.list.Reposition();
	}
	private void onItemClick(GameObject go)
	{
		SoundUtils.PlaySFX(SoundUtils.effect.click);
		// A name already in the other slot is refused, so one friend cannot fill both slots. The
		// panel closes either way.
		if(this.panel.nameTxt2.text != go.name && this.selectIndex == 0)
		{
			this.panel.nameTxt1.text = go.name;
		}
		else if(this.panel.nameTxt1.text != go.name && this.selectIndex == 1)
		{
			this.panel.nameTxt2.text = go.name;
		}
		this.gameObject.SetActive(false);
	}
}
