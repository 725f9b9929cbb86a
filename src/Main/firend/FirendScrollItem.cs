/*
 * Displays one row of a friend list. A FirendInfo row uses showType to choose which action buttons
 * are visible. A BlessInfo row shows an incoming blessing with the get button. Clicks send the
 * matching friend command with the row's uid. Most actions also remove the row from the owning
 * list, or move it, right away without waiting for a reply. The list field must be set before
 * clicks arrive; FirendScrollView.addItem sets it after show.
 */
using System;
using UnityEngine;
using LitJson;

public class FirendScrollItem : BaseMonoBehaviour
{
	public enum showType
	{
		addFirend = 0,
		Firend = 1,
		getBless = 2,
		agreeFirend = 3,
		delFirend = 4,
		princess = 5,
		black = 6
	}
	public UIButton fightBtn;
	public UIButton blessBtn;
	public UIButton agreeBtn;
	public UIButton getBtn;
	public UIButton addBtn;
	public UIButton delBtn;
	public UIButton selectBtn;
    public UISprite vip;
	public HeroBox hero;
	public UILabel nameTxt;
	public UILabel descTxt;
	public UILabel fightTxt;
	public UILabel vipTxt;
	public UILabel timeTxt;
	public DynamicScrollView list;
    public string uid;

    public string role_name;
    public FirendData.FirendInfo _info;
	/// <summary>
	/// Static, so every row shares the blessing reward read once from settings on the first
	/// BlessInfo row.
	/// </summary>
	private static setting_info recInfo;
	private static ResInfo recRes;
	private showType _type;
	
	private UILabel fightBtnTxt;
	private UILabel agreeBtnTxt;
	private UILabel getBtnTxt;
	private UILabel addBtnTxt;
	private UILabel delBtnTxt;
	private UILabel selectBtnTxt;

	private void InitPanel(){
		fightBtnTxt = fightBtn.transform.FindChild("Label").GetComponent<UILabel>();
		agreeBtnTxt = agreeBtn.transform.FindChild("Label").GetComponent<UILabel>();
		getBtnTxt = getBtn.transform.FindChild("Label").GetComponent<UILabel>();
		addBtnTxt = addBtn.transform.FindChild("Label").GetComponent<UILabel>();
		delBtnTxt = delBtn.transform.FindChild("Label").GetComponent<UILabel>();
		selectBtnTxt = selectBtn.transform.FindChild("Label").GetComponent<UILabel>();
		InitDefaultUIlabel();
	}

	private void InitDefaultUIlabel(){
		fightBtnTxt.text = Manager.Language.GetString("FirendScrollItem.fightBtnTxt");
		agreeBtnTxt.text = Manager.Language.GetString("FirendScrollItem.agreeBtnTxt");
		getBtnTxt.text = Manager.Language.GetString("FirendScrollItem.getBtnTxt");
		addBtnTxt.text = Manager.Language.GetString("FirendScrollItem.addBtnTxt");
		delBtnTxt.text = Manager.Language.GetString("FirendScrollItem.delBtnTxt");
		selectBtnTxt.text = Manager.Language.GetString("FirendScrollItem.selectBtnTxt");
	}
	
	public void Awake()
	{
		InitPanel();
		// selectBtn gets no handler here; FirendPrincessPanel.show attaches its own.
		UIEventListener.Get(hero.gameObject).onClick = onClick;
		UIEventListener.Get(fightBtn.gameObject).onClick = onClick;
		UIEventListener.Get(blessBtn.gameObject).onClick = onClick;
		UIEventListener.Get(agreeBtn.gameObject).onClick = onClick;
		UIEventListener.Get(getBtn.gameObject).onClick = onClick;
		UIEventListener.Get(addBtn.gameObject).onClick = onClick;
		UIEventListener.Get(delBtn.gameObject).onClick = onClick;
	}
	
	private void onClick(GameObject go)
	{
		SoundUtils.PlaySFX(SoundUtils.effect.click);
		if (go == fightBtn.gameObject)
		{
			JsonData d = new JsonData();
			d["uid"] = uid;
			Socket.Send(CMD.Friend_fight, d);
		}
		else if (go == blessBtn.gameObject)
		{
			JsonData d = new JsonData();
			d["uid"] = uid;
			// The bless button sends Friend_bless with type 1 and the get button sends it with
			// type 2.
			d["type"] = 1;
			Socket.Send(CMD.Friend_bless, d);
			// The row is disabled, moved to the end and its uid added to blessOutList locally,
			// before any reply arrives.
			blessBtn.isEnabled = false;
            list.moveToLast(gameObject);
            if(_info != null)
            {
                Data.firend.blessOutList.Add(_info.uid);
            }
		}
		else if (go == agreeBtn.gameObject)
		{
			JsonData d = new JsonData();
			d["uid"] = uid;
			Socket.Send(CMD.Friend_agree, d);
		}
		else if (go == getBtn.gameObject)
		{
			JsonData d = new JsonData();
			d["uid"] = uid;
			d["type"] = 2;
			Socket.Send(CMD.Friend_bless, d);
			list.removeItem(gameObject);
		}
		else if (go == addBtn.gameObject)
		{
			JsonData d = new JsonData();
			d["uid"] = uid;
			Socket.Send(CMD.Friend_addFriend, d);
			list.removeItem(gameObject);
		}
		else if (go == delBtn.gameObject)
		{
			// delBtn serves both the delete and blacklist rows, and _type picks which command is
			// sent.
			if (_type == showType.delFirend)
			{
				JsonData d = new JsonData();
				d["uid"] = uid;
				Socket.Send(CMD.Friend_delFriend, d);
                list.removeItem(gameObject);
			}
			else if (_type == showType.black)
			{
				JsonData d = new JsonData();
				d["uid"] = uid;
				Socket.Send(CMD.Friend_delBlack, d);
                list.removeItem(gameObject);
			}
		}
		else if (go == selectBtn.gameObject)
		{
			Data.league.feiName = this.role_name;
		}
		else if (go == hero.gameObject)
		{
			main.showPlayerInfoPanel(uid);
		}
	}
	
	public void show(FirendData.FirendInfo info, showType type)
	{
        _info = info;
		_type = type;
		this.role_name = info.role_name;
		this.uid = info.uid;
        // Raises quality to at least 2 on the shared info object itself: 1 becomes 2, and 4 stays
        // 4.
        info.quality = info.quality <= 2 ? 2 : info.quality;
		nameTxt.text = HeroConstants.getHeroName(info.role_name, info.quality);
		fightTxt.text = string.Format(Manager.Language.GetString("FirendScrollItem.fightTxt"), info.cpi);
		vipTxt.text = info.vip + string.Empty;
		hero.show(info.mod + string.Empty, info.quality, false);
		// checkBless runs after uid is set because it looks blessings up by uid.
		checkBless();
        
		// Every action button except selectBtn is hidden first, then the branch for the type turns
		// its own buttons back on.
		fightBtn.gameObject.SetActive(false);
		blessBtn.gameObject.SetActive(false);
		agreeBtn.gameObject.SetActive(false);
		getBtn.gameObject.SetActive(false);
		addBtn.gameObject.SetActive(false);
		delBtn.gameObject.SetActive(false);
		if (type == showType.Firend)
		{
			descTxt.text = "";
			fightBtn.gameObject.SetActive(true);
			blessBtn.gameObject.SetActive(true);
		}
		else if (type == showType.addFirend)
		{
			descTxt.text = "";
			addBtn.gameObject.SetActive(true);
		}
		else if (type == showType.delFirend)
		{
			descTxt.text = "";
			delBtn.gameObject.SetActive(true);
		}
		else if (type == showType.agreeFirend)
		{
			descTxt.text = "";
			agreeBtn.gameObject.SetActive(true);
		}
		else if (type == showType.princess)
		{
			descTxt.text = "";
			selectBtn.gameObject.SetActive(true);
		}
		else if (type == showType.black)
		{
			descTxt.text = "";
			delBtn.gameObject.SetActive(true);
		}
		if (info.online == 1)
		{
			timeTxt.text = Manager.Language.GetString("FirendScrollItem.timeTxt.1");
		}
		else
		{
			DateTime d = StringUtil.ConvertIntDateTime(info.login_time);
			TimeSpan ts1 = new TimeSpan(d.Ticks);
			TimeSpan ts2 = new TimeSpan(StringUtil.ConvertIntDateTime(Data.role.local_time).Ticks);
			// The gap between login_time and local_time is taken as an absolute value. For
			// example, 150 minutes is 2.5 hours, which is at most 24. Convert.ToInt32 rounds half
			// to even, so it prints 2.
			TimeSpan span = ts1.Subtract(ts2).Duration();
			if (span.TotalMinutes < 60)
			{
				timeTxt.text = string.Format(Manager.Language.GetString("FirendScrollItem.timeTxt.2"), Convert.ToInt32(span.TotalMinutes));
			}
			else if (span.TotalHours <= 24)
			{
				timeTxt.text = string.Format(Manager.Language.GetString("FirendScrollItem.timeTxt.3"), Convert.ToInt32(span.TotalHours));
			}
			else
			{
				timeTxt.text = string.Format(Manager.Language.GetString("FirendScrollItem.timeTxt.4"), Convert.ToInt32(span.TotalDays));
			}
		}
	}
	
	public void show(FirendData.BlessInfo info)
	{
		this.uid = info.uid;
		nameTxt.text = HeroConstants.getHeroName(info.role_name, info.quality);
		fightTxt.gameObject.SetActive(false);
		vipTxt.text = info.vip + string.Empty;
		hero.show(info.mod + string.Empty, info.quality, false);
		fightBtn.gameObject.SetActive(false);
		blessBtn.gameObject.SetActive(false);
		agreeBtn.gameObject.SetActive(false);
		getBtn.gameObject.SetActive(false);
		addBtn.gameObject.SetActive(false);
		delBtn.gameObject.SetActive(false);
		// Loaded once for all rows, then parsed into recRes, whose num fills the description.
		if (recInfo == null)
		{
			recInfo = (setting_info)Cache.SettingInfo["friend_bless_recv_res"];
			recRes = ResInfo.str2info(recInfo.value);
		}
        descTxt.text = string.Format(Manager.Language.GetString("FirendScrollItem.descTxt"), recRes.num);
		getBtn.gameObject.SetActive(true);
	}
	
	/// <summary>
	/// 检查是否祝福过
	/// </summary>
	public void checkBless()
	{
		blessBtn.isEnabled = !Data.firend.isBlessed(uid);
	}
}
