/// <summary>
/// Shows one VIP welfare page at a time, with levels 1 to 3 browsed by the left and right buttons.
/// Awake binds every button to one shared click handler and collects four reward slots. show then
/// fills the title, description, gift sprite and slots from the vip record, its pay_info and the
/// player's card entry for that level. It keeps the record in nowInfo so that clicks can step from
/// it or claim it.
/// </summary>
public class RechargeWelfarePanel : BaseMonoBehaviour
{
	public UnityEngine.GameObject returnBtn;

	public UnityEngine.GameObject leftBtn;

	public UnityEngine.GameObject rightBtn;

	public UISprite giftSp;

	public UIButton getBtn;

	public UIScrollView scrollView;

	private System.Collections.Generic.List<ItemBox> itemList;

	/// <summary>
	/// VIP record now on display; it is set by show and read by onClick, so show must run before
	/// any click.
	/// </summary>
	private vip nowInfo;

	public UILabel gotTxt;

	public UILabel descTxt;

	public UILabel giftTxt;

	public UILabel titleTxt;

	private UILabel descTxt1;

	public RechargeWelfarePanel()
	{
	}

	public void Awake()
	{
		this.descTxt1 = base.transform.FindChild("cardWelfareSp/bg/receiveBtn/descTxt").GetComponent<UILabel>();
		this.descTxt1.text = Manager.Language.GetString("BtnGet", string.Empty);
		this.gotTxt.text = Manager.Language.GetString("BtnGeted", string.Empty);
		UIEventListener.Get(this.returnBtn).onClick = new UIEventListener.VoidDelegate(this.onClick);
		UIEventListener.Get(this.getBtn.gameObject).onClick = new UIEventListener.VoidDelegate(this.onClick);
		UIEventListener.Get(this.leftBtn).onClick = new UIEventListener.VoidDelegate(this.onClick);
		UIEventListener.Get(this.rightBtn).onClick = new UIEventListener.VoidDelegate(this.onClick);
		this.itemList = new System.Collections.Generic.List<ItemBox>();
		// Slots are found by the names ItemBox1 to ItemBox4, while show indexes this list from
		// zero.
		for (int i = 1; i <= 4; i++)
		{
			this.itemList.Add(base.transform.FindChild("cardWelfareSp/bg/Grid/ItemBox" + i).GetComponent<ItemBox>());
		}
	}

	public void OnEnable()
	{
		if (Socket != null)
		{
			this.showInfo();
		}
	}

	public void showInfo()
	{
		bool flag = false;
		// Opens on the first card whose gift flag is 1, looked up by that card's id; if no card
		// has it, level 1 is shown.
		for (int i = 0; i < Data.activity.rechargeInfo.cards.Length; i++)
		{
			if (Data.activity.rechargeInfo.cards[i].gift == 1)
			{
				vip show = (vip)Cache.VipList[Data.activity.rechargeInfo.cards[i].id];
				this.show(show);
				flag = true;
				break;
			}
		}
		if (!flag)
		{
			vip show2 = (vip)Cache.VipList[1];
			this.show(show2);
		}
	}

	public void OnDisable()
	{
	}

	private void onClick(UnityEngine.GameObject go)
	{
		SoundUtils.PlaySFX(SoundUtils.effect.click);
		if (go == this.getBtn.gameObject)
		{
			LitJson.JsonData jsonData = new LitJson.JsonData();
			jsonData["id"] = this.nowInfo.level;
			Socket.Send(CMD.Vip_gift, jsonData, null);
		}
		else if (this.returnBtn == go)
		{
			base.gameObject.SetActive(false);
		}
		else if (this.leftBtn == go)
		{
			// Levels clamp to 1..3: at level 1 the left button reshows level 1, and at level 3 the
			// right button reshows level 3.
			vip show = (vip)Cache.VipList[UnityEngine.Mathf.Max(this.nowInfo.level - 1, 1)];
			this.show(show);
		}
		else if (this.rightBtn == go)
		{
			vip show2 = (vip)Cache.VipList[UnityEngine.Mathf.Min(this.nowInfo.level + 1, 3)];
			this.show(show2);
		}
	}

	public void show(vip vipInfo)
	{
		this.nowInfo = vipInfo;
		pay_info pay_info = (pay_info)Cache.PayInfo[vipInfo.level];
		ActivityData.VipCard vipCard = (ActivityData.VipCard)Data.activity.rechargeInfo.cardList[this.nowInfo.level];
		// With no card entry for this level the get button is still shown; otherwise it shows only
		// when gift is 1, and gotTxt takes the opposite state.
		if (vipCard != null)
		{
			this.getBtn.gameObject.SetActive(vipCard.gift == 1);
		}
		else
		{
			this.getBtn.gameObject.SetActive(true);
		}
		this.gotTxt.gameObject.SetActive(!this.getBtn.gameObject.activeSelf);
		string xs = "D9B300";
		if (vipInfo.level == 1)
		{
			xs = "00CACA";
		}
		else if (vipInfo.level == 2)
		{
			xs = "AE00AE";
		}
		this.titleTxt.text = string.Format(Manager.Language.GetString("RechargeWelfarePanel.titleTxt", string.Empty), xs, pay_info.name);
		this.descTxt.text = System.Text.RegularExpressions.Regex.Unescape(vipInfo.desc);
		if (vipInfo.level == 1)
		{
			this.giftSp.spriteName = "package4";
		}
		else if (vipInfo.level == 2)
		{
			this.giftSp.spriteName = "package3";
		}
		else if (vipInfo.level == 3)
		{
			this.giftSp.spriteName = "package1";
		}
		this.giftTxt.text = string.Format(Manager.Language.GetString("RechargeWelfarePanel.giftTxt", string.Empty), pay_info.name);
		// All slots are hidden first so that a level with fewer rewards leaves no stale items;
		// with two rewards, for example, only the first two slots show.
		for (int i = 0; i < this.itemList.Count; i++)
		{
			this.itemList[i].gameObject.SetActive(false);
		}
		System.Collections.Generic.List<ItemInfo> list = ResInfo.str2itemList(vipInfo.special_offer);
		for (int j = 0; j < list.Count; j++)
		{
			this.itemList[j].gameObject.SetActive(true);
			this.itemList[j].show(list[j], true);
		}
		this.scrollView.ResetPosition();
	}
}
