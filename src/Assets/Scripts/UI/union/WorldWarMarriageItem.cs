/*
 * One row of the marriage list, showing a proposer on side 1 and an optional partner on side 2,
 * each with head icon, name, level, position badge and online status, plus action buttons. show
 * stores the MarryInfo in _info and sets the buttons from its state and from whether the local
 * player is the proposer (uid) or the partner (target). getIconState and getIconStr branch
 * identically, so the divorceBtn sprite and label always describe the same case. onMouseClick
 * turns presses into socket commands built from _info, and showMarry patches _info after a server
 * notice.
 */
using UnityEngine;
using LitJson;

public class WorldWarMarriageItem : BaseMonoBehaviour
{
	GameObject sprite1;
	GameObject sprite2;
	GameObject divorceBtn;
	GameObject ApplicationBtn;
	GameObject lookIcon1;
	GameObject lookIcon2;
	GameObject smallBtn;
	GameObject cancelBtn;
	UILabel ApplicationTxt;
	UILabel cancelTxt;
	UILabel nameTxt1,heroLv1,statusTxt1;
	UILabel heroLv2,nameTxt2,statusTxt2,NotimeTxt;
	UISprite avatar1;
	UISprite avatar2;
	UILabel divorceBtnTxt;
	public KnightData.MarryInfo _info;
	
	void Awake ()
	{
		sprite1 = transform.FindChild ("Avatar1/posSp").gameObject;
		divorceBtn = transform.FindChild ("divorceBtn").gameObject;
		ApplicationBtn = transform.FindChild ("ApplicationBtn").gameObject;
		lookIcon1 = transform.FindChild ("lookIcon1").gameObject;
		smallBtn = transform.FindChild ("smallBtn").gameObject;
		cancelBtn = transform.FindChild ("cancelBtn").gameObject;
		ApplicationTxt = transform.FindChild ("ApplicationBtn/ApplicationTxt").GetComponent<UILabel>();
		cancelTxt = transform.FindChild ("cancelBtn/cancelTxt").GetComponent<UILabel>();
		nameTxt1 = transform.FindChild ("nameTxt1").GetComponent<UILabel>();
		heroLv1 = transform.FindChild ("heroLv1").GetComponent<UILabel>();
		statusTxt1 = transform.FindChild ("statusTxt1").GetComponent<UILabel>();
		heroLv2 = transform.FindChild("nameTxt2/heroLv2").GetComponent<UILabel>();
		nameTxt2 = transform.FindChild("nameTxt2").GetComponent<UILabel>();
		statusTxt2 = transform.FindChild("nameTxt2/statusTxt2").GetComponent<UILabel>();
		NotimeTxt = transform.FindChild("NotimeTxt").GetComponent<UILabel>();
		avatar1 = transform.FindChild("Avatar1").GetComponent<UISprite>();
		avatar2 = transform.FindChild("nameTxt2/Avatar2").GetComponent<UISprite>();
		sprite2 = transform.FindChild ("nameTxt2/Avatar2/posSp").gameObject;
		lookIcon2 = transform.FindChild ("nameTxt2/lookIcon2").gameObject;
		divorceBtnTxt = transform.Find("divorceBtn/txt").GetComponent<UILabel>();
		cancelTxt = transform.Find("cancelBtn/cancelTxt").GetComponent<UILabel>();
		ApplicationTxt.text = Manager.Language.GetString("WorldWarMarriageItem.ApplicationTxt");
		cancelTxt.text = Manager.Language.GetString("WorldWarMarriageItem.cancelTxt");
		divorceBtnTxt.text = Manager.Language.GetString("WorldWarMarriageItem.divorceBtnTxt");
		UIEventListener.Get(divorceBtn).onClick = onMouseClick;
		UIEventListener.Get(ApplicationBtn).onClick = onMouseClick;
		UIEventListener.Get(lookIcon1).onClick = onMouseClick;
		UIEventListener.Get(lookIcon2).onClick = onMouseClick;
		UIEventListener.Get(smallBtn).onClick = onMouseClick;
		UIEventListener.Get(cancelBtn).onClick = onMouseClick;
	}
	
	/// <summary>
	/// All six buttons share this handler, and the pressed object is compared against each field to
	/// choose the action.
	/// </summary>
	void onMouseClick(GameObject go)
	{
		SoundUtils.PlaySFX(SoundUtils.effect.click);
		if(go == ApplicationBtn)
		{
			JsonData data = new JsonData();
			// The proposal is sent with this row's id, so it targets the entry shown in the row.
			data["id"] = _info.id;
			Socket.Send(CMD.Union_propose,data);
		}
		else if(go == lookIcon1)
		{
			main.showPlayerInfoPanel(_info.uid);
		} 
		else if(go == lookIcon2)
		{
			main.showPlayerInfoPanel(_info.target);
		}
		else if(go == smallBtn)
		{
			// On smallBtn the partner sends Union_cancel, and anyone else, who can only be the
			// proposer because show displays the button only to those two, sends Union_marry with
			// type 2.
			if(_info.target == Data.role.uid)
			{
				Socket.Send(CMD.Union_cancel);
			}
			else 
			{
				JsonData dd = new JsonData();
				dd["type"]=2;
				Socket.Send(CMD.Union_marry,dd);
			}
		}
		else if(go == cancelBtn)
		{
			Socket.Send(CMD.Union_cancel);
		}
		else if(go == divorceBtn)
		{
			// The action follows the sprite that getIconState set. "divorce" asks for confirmation
			// and then sends Union_cancel, and "ring" sends Union_marry with type 1. The sprites
			// "marriage", "waiting" and "lover" do nothing on click.
			if(divorceBtn.GetComponent<UISprite>().spriteName == "divorce")
			{
				Dialog.show(Manager.Language.GetString("DialogDefaultTitle"),Manager.Language.GetString("WorldWarMarriageItem.divorceBtn.Dialog"),(yes) =>
				{
					if(yes)
					{
						Socket.Send(CMD.Union_cancel);
					} 
				});
			}
			else if(divorceBtn.GetComponent<UISprite>().spriteName == "ring")
			{
				JsonData dd = new JsonData();
				dd["type"]=1;
				Socket.Send(CMD.Union_marry,dd);
			}
		}
	}
	
	public void OnEnable()
	{
		
	}

	public void OnDisable ()
	{
		
	}

	public void show(KnightData.MarryInfo info)
	{
		// _info is set first because getIconState and getIconStr read _info.target and not the
		// parameter.
		_info = info;
		Res.showHeadIcon(avatar1,info.mod1,true);
		// Side 2 is shown only when role_name2 is non-empty. Its head icon is not loaded when
		// there is no partner.
		if(!string.IsNullOrEmpty(info.role_name2))
		{
			Res.showHeadIcon(avatar2,info.mod2,true);
		}
		nameTxt2.gameObject.SetActive(!string.IsNullOrEmpty(info.role_name2));
		nameTxt1.text = HeroConstants.getHeroName(info.role_name1,info.quality1);
		nameTxt2.text = HeroConstants.getHeroName(info.role_name2,info.quality2);
		heroLv1.text = info.level1.ToString();
		heroLv2.text = info.level2.ToString();
		// pos1 equal to 4 hides the badge, and 1, 2 and 3 each choose a sprite. Any other value
		// keeps the badge visible with whatever sprite it already had.
		if(info.pos1 != 4)
		{
			sprite1.SetActive(true);
			UISprite sprite = sprite1.GetComponent<UISprite>();
			if(info.pos1 == 1)
			{
				sprite.spriteName = "dtz";
			}
			else if(info.pos1 == 2)
			{
				sprite.spriteName = "ftz";
			}
			else if(info.pos1 == 3)
			{
				sprite.spriteName = "gjqs";
			}
		}
		else
		{
			sprite1.SetActive(false);
		}
		if(info.pos2 != 4)
		{
			sprite2.SetActive(true);
			UISprite sprite = sprite2.GetComponent<UISprite>();
			if(info.pos2 == 1)
			{
				sprite.spriteName = "dtz";
			}
			else if(info.pos2 == 2)
			{
				sprite.spriteName = "ftz";
			}
			else if(info.pos2 == 3)
			{
				sprite.spriteName = "gjqs";
			}
		}
		else
		{
			sprite2.SetActive(false);
		}
		// online 1 selects status text 1, and every other value selects status text 2.
		statusTxt1.text = info.online1 == 1 ? Manager.Language.GetString("WorldWarMarriageItem.statusTxt.1") : Manager.Language.GetString("WorldWarMarriageItem.statusTxt.2");
		statusTxt2.text = info.online2 == 1 ? Manager.Language.GetString("WorldWarMarriageItem.statusTxt.1") : Manager.Language.GetString("WorldWarMarriageItem.statusTxt.2");
		// self is true only when the local player is this row's proposer.
		bool self = (_info.uid == Data.role.uid);
		UISprite icon = divorceBtn.GetComponent<UISprite> ();
		icon.spriteName = getIconState (info.state,self);
		icon.MakePixelPerfect ();
		UILabel label = divorceBtn.GetComponentInChildren<UILabel> ();
		label.text = getIconStr (info.state,self);
		// A proposer with no partner yet sees NotimeTxt and the cancel button. For everyone else
		// ApplicationBtn is shown only while the row has no target.
		if(self && string.IsNullOrEmpty (info.target))
		{
			NotimeTxt.text = Manager.Language.GetString("WorldWarMarriageItem.NotimeTxt");
			cancelBtn.SetActive(true);
			ApplicationBtn.SetActive(false);
		}
		else
		{
			NotimeTxt.text = string.Empty;
			cancelBtn.SetActive(false);
			ApplicationBtn.SetActive(string.IsNullOrEmpty (info.target));
		}
		// smallBtn appears only to the proposer or the partner, never when state is 2, and never
		// together with cancelBtn.
		if(self || info.target == Data.role.uid)
		{
			if(info.state == 2)
			{
				smallBtn.gameObject.SetActive(false);
			}
			else 
			{
				if(!cancelBtn.activeSelf)
				{
					smallBtn.gameObject.SetActive(true);
				}
				else
				{
					smallBtn.gameObject.SetActive(false);
				}
			}
		}
		else 
		{
			smallBtn.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Worked cases: proposer with a target and state 1 gives "ring", and with state 2 gives
	/// "divorce". Proposer without a target gives "marriage". Partner with state 1 stays not-self
	/// and gives "waiting", while partner with state 2 gives "divorce". A stranger gets "marriage"
	/// or "waiting" for state 1, "lover" for 2, and an empty name otherwise.
	/// </summary>
	string getIconState(int state,bool self)
	{
		// The partner is treated as self only when state is not 1.
		if(!self && state != 1)
		{
			self = _info.target == Data.role.uid;
		}
		if(self)
		{
			if(!string.IsNullOrEmpty (_info.target))
			{
				return state == 1 ? "ring" : "divorce";
			}
			return "marriage";
		} 
		else 
		{
			switch (state) 
			{
			case 1:
			{
				if(string.IsNullOrEmpty (_info.target))
				{
					return "marriage";
				} 
				else
				{
					return "waiting";
				}
			}
			case 2:
			{
				return "lover";
			}
			default:
				return string.Empty;
			}
		}
	}

	/// <summary>
	/// Mirrors getIconState case for case: ring goes to text 1, divorce to 2, marriage to 3,
	/// waiting to 4 and lover to 5.
	/// </summary>
	string getIconStr(int state,bool self)
	{
		if(!self && state != 1)
		{
			self = _info.target == Data.role.uid;
		}
		if(self)
		{
			if(!string.IsNullOrEmpty (_info.target))
			{
				return state == 1 ? Manager.Language.GetString("WorldWarMarriageItem.getIconStr.1") : Manager.Language.GetString("WorldWarMarriageItem.getIconStr.2");
			}
			return Manager.Language.GetString("WorldWarMarriageItem.getIconStr.3");
		} 
		else 
		{
			switch (state) 
			{
				case 1:
				{
					if(string.IsNullOrEmpty (_info.target))
					{
						return Manager.Language.GetString("WorldWarMarriageItem.getIconStr.3");
					} 
					else
					{
						return Manager.Language.GetString("WorldWarMarriageItem.getIconStr.4");
					}
				}
				case 2:
				{
					return Manager.Language.GetString("WorldWarMarriageItem.getIconStr.5");
				}
				default:
					return string.Empty;
			}
		}
	}

	/// <summary>
	/// Type 1 marks the entry as married (state 2) and redraws the row. Any other type clears the
	/// partner name and target in _info without redrawing, so the row keeps its current look until
	/// show runs again.
	/// </summary>
	public void showMarry(int type)
	{
		if(type == 1)
		{
			_info.state = 2;
			show (_info);
		}
		else 
		{
			_info.role_name2 = string.Empty;
			_info.target = string.Empty;
		}
	}
}
