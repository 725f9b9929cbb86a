/// <summary>
/// Shows one seven-day task row: its title, up to five reward icons, a progress count and one
/// action button. show stores the task record and the player's progress entry, and checkButton
/// picks the button first from the task's menu and then from its state. onClick claims the reward,
/// opens the task's menu panel, or switches to the recharge panel.
/// </summary>
public class SevenDaysItem : BaseMonoBehaviour
{
	public UILabel titleTxt;

	public UILabel countGreenTxt;

	public UnityEngine.GameObject getBtn;

	public UnityEngine.GameObject goToBtn;

	public UnityEngine.GameObject rechargeBtn;

	public UnityEngine.GameObject receivedTxt;

	public UnityEngine.Transform grid;

	private act_seven_new _asInfo;

	private ActivityData.ActCrazy7List _acInfo;

	public SevenDaysItem()
	{
	}

	public void Awake()
	{
		UIEventListener.Get(this.getBtn).onClick = new UIEventListener.VoidDelegate(this.onClick);
		UIEventListener.Get(this.goToBtn).onClick = new UIEventListener.VoidDelegate(this.onClick);
		UIEventListener.Get(this.rechargeBtn).onClick = new UIEventListener.VoidDelegate(this.onClick);
	}

	public void onClick(UnityEngine.GameObject go)
	{
		SoundUtils.PlaySFX(SoundUtils.effect.click);
		if (go == this.getBtn)
		{
			LitJson.JsonData jsonData = new LitJson.JsonData();
			jsonData["id"] = this._asInfo.id;
			Socket.Send(CMD.ActCrazy7_reward, jsonData, null);
			// Progress is marked as claimed locally as soon as the request is sent, so the row
			// turns to the received look without waiting for a server reply.
			this._acInfo.state = 2;
			this.getBtn.SetActive(false);
			this.getBtn.GetComponent<UIButton>().isEnabled = false;
			this.receivedTxt.SetActive(true);
			// Claimed rows are renamed to 3000 plus the task id, so id 5 becomes "3005", before
			// the scroll view two levels up repositions its children.
			this.gameObject.name = (3000 + this._asInfo.id).ToString();
			this.transform.parent.parent.GetComponent<SevenDaysScrollView>().Reposition();
		}
		else if (go == this.goToBtn)
		{
			menus menus = (menus)Cache.MenusList[this._asInfo.menu];
			// Below the menu's required role level, only a tip naming that level is shown and no
			// panel opens.
			if (Data.role.level < menus.level)
			{
				Tip.show(Manager.Language.GetString(string.Format(Manager.Language.GetString("SevenDaysItem.goToBtn.tip", string.Empty), menus.level), string.Empty), 20);
			}
			else
			{
				if (!string.IsNullOrEmpty(this._asInfo.menu))
				{
					// The seven-day panel stays open when the target is the chat panel; for any
					// other named menu it is hidden first.
					if (this._asInfo.menu != IndexPanel.Menu.ChatPanel.ToString())
					{
						BaseMonoBehaviour.main.hideSevenDaysPanel();
					}
				}
				BaseMonoBehaviour.main.indexPanel.showPanelByMenu(this._asInfo.menu);
			}
		}
		else if (go == this.rechargeBtn)
		{
			BaseMonoBehaviour.main.hideSevenDaysPanel();
			BaseMonoBehaviour.main.showRechargePanel();
		}
	}

	public void show(act_seven_new as_info, ActivityData.ActCrazy7List ac_info)
	{
		this._asInfo = as_info;
		this._acInfo = ac_info;
		this.titleTxt.text = as_info.title;
		for (int i = 0; i < this.grid.childCount; i++)
		{
			this.grid.GetChild(i).gameObject.SetActive(false);
		}
		System.Collections.Generic.List<ItemInfo> list = new System.Collections.Generic.List<ItemInfo>();
		list = ResInfo.str2itemList(as_info.reward);
		// At most five rewards are shown, in children named box0 to box4, with their icons scaled
		// to 0.6.
		for (int j = 0; j < UnityEngine.Mathf.Min(5, list.Count); j++)
		{
			ItemBox component = this.grid.FindChild("box" + j).GetComponent<ItemBox>();
			component.show(list[j], true);
			component.icon.transform.localScale = new UnityEngine.Vector3(0.6f, 0.6f);
			component.gameObject.SetActive(true);
		}
		// The progress text reads like "(3/5)", built from num and max.
		this.countGreenTxt.text = string.Concat(new object[]
		{
			"(",
			ac_info.num,
			"/",
			ac_info.max,
			")"
		});
		this.checkButton();
	}

	public void checkButton()
	{
		UnityEngine.GameObject gameObject;
		// The base button depends on the menu: "RechargePanel" gives the recharge button, an empty
		// menu gives a visible but disabled get button, and any other menu gives the go-to button.
		if (this._asInfo.menu == "RechargePanel")
		{
			this.getBtn.SetActive(false);
			this.getBtn.GetComponent<UIButton>().isEnabled = false;
			this.goToBtn.SetActive(false);
			this.goToBtn.GetComponent<UIButton>().isEnabled = false;
			this.rechargeBtn.SetActive(true);
			this.rechargeBtn.GetComponent<UIButton>().isEnabled = true;
			gameObject = this.rechargeBtn;
		}
		else if (string.IsNullOrEmpty(this._asInfo.menu))
		{
			this.getBtn.SetActive(true);
			this.getBtn.GetComponent<UIButton>().isEnabled = false;
			this.goToBtn.SetActive(false);
			this.goToBtn.GetComponent<UIButton>().isEnabled = false;
			this.rechargeBtn.SetActive(false);
			this.rechargeBtn.GetComponent<UIButton>().isEnabled = false;
			gameObject = this.getBtn;
		}
		else
		{
			this.getBtn.SetActive(false);
			this.getBtn.GetComponent<UIButton>().isEnabled = false;
			this.goToBtn.SetActive(true);
			this.goToBtn.GetComponent<UIButton>().isEnabled = true;
			this.rechargeBtn.SetActive(false);
			this.rechargeBtn.GetComponent<UIButton>().isEnabled = false;
			gameObject = this.goToBtn;
		}
		// State 1 swaps the base button for an enabled get button; with an empty menu the get
		// button is first hidden and then shown again, enabled. State 2 hides the base button and
		// shows the received text, and other states keep the base button.
		if (this._acInfo.state == 1)
		{
			gameObject.SetActive(false);
			gameObject.GetComponent<UIButton>().isEnabled = false;
			this.getBtn.SetActive(true);
			this.getBtn.GetComponent<UIButton>().isEnabled = true;
		}
		else if (this._acInfo.state == 2)
		{
			gameObject.SetActive(false);
			gameObject.GetComponent<UIButton>().isEnabled = false;
			this.receivedTxt.SetActive(true);
		}
	}
}
