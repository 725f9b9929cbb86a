/*
 * Drives the main equipment screen. Five toggles pick an equipment type (1 to 5), five slots show
 * what is worn for that type, and labels show the type's summed stats, combat power and set bonus.
 * OnEnable registers socket callbacks and requests team info; its reply loads Data.equip and shows
 * type 1. Take-on and take-off replies reload the data, may open the award panel when the bonus
 * rises, then redraw the current type. _nowMajor carries the selected type between these handlers,
 * and clicking a slot opens SelectEquipPanel for that slot and type.
 */
using System;
using System.Collections;
using DG.Tweening;
using LitJson;
using UnityEngine;

public class EquipPanel : BaseMonoBehaviour
{

	public GameObject backBtn;
	public GameObject mergyBtn;

	public UIToggle btn1;
	public UIToggle btn2;
	public UIToggle btn3;
	public UIToggle btn4;
	public UIToggle btn5;

	public GameObject equip1;
	public GameObject equip2;
	public GameObject equip3;
	public GameObject equip4;
	public GameObject equip5;

	//丶状态标签
	public TipSign equipTip1;
	public TipSign equipTip2;
	public TipSign equipTip3;
	public TipSign equipTip4;
	public TipSign equipTip5;

	public UISprite majorImg;
	public UITexture majorBg;

	public UISprite majorTxt;

	public UISprite majorTxt2;

	public SelectEquipPanel selectPanel;

	public AvatarGrid avatarList;

	/// <summary>
	/// The five slot objects in order; showMajorEquip renames each to an equip_type, and that name
	/// is then the slot key for getEquipOn, the tip tables and SelectEquipPanel.
	/// </summary>
	private ArrayList eqipList;

    //状态图片
	private Hashtable tipList;
	public GameObject noHeroTip;
	//当前装备类型
	private int _nowMajor;

	public GameObject equipWelfareBtn;
	public HeroExpWelfarePanel equipWelfarePanel;
	public HeroExpAwardPanel equipAwardPanel;
	/// <summary>
	/// Bonus record of the current type as of the last showEquipWelfare, or null when the type has
	/// no list or no matching bonus; callBackEquip compares it with the reloaded data.
	/// </summary>
	private new_equip_bonus equipBonus;

	public UILabel cpiTxt;
	public UILabel hpTxt;
	public UILabel atkTxt;
	public UILabel defTxt;
	public UILabel speedTxt;
	public UILabel zhunTxt;
	public UILabel dodgeTxt;
	public UILabel baoTxt;
	public UILabel renTxt;
	public UILabel equipWelfareTxt;
	public UILabel equipWelfareBonusTxt;

	//文本
	private UILabel title;
	private UILabel hpDefaultTxt;
	private UILabel atkDefaultTxt;
	private UILabel defDefaultTxt;
	private UILabel speedDefaultTxt;
	private UILabel zhunDefaultTxt;
	private UILabel dodgeDefaultTxt;
	private UILabel baoDefaultTxt;
	private UILabel renDefaultTxt;
	private UILabel defaultTxt1;
	private UILabel defaultTxt2;
	private UILabel zwTxt;


	private void InitPanel()
	{
		// Child paths must match the prefab hierarchy; a missing child leaves FindChild null and
		// GetComponent then throws.
		title = transform.FindChild("bgUp/title").GetComponent<UILabel>();
		hpDefaultTxt = transform.FindChild("bgUp/Grid1/hpDefaultTxt").GetComponent<UILabel>();
		atkDefaultTxt = transform.FindChild("bgUp/Grid1/atkDefaultTxt").GetComponent<UILabel>();
		defDefaultTxt = transform.FindChild("bgUp/Grid1/defDefaultTxt").GetComponent<UILabel>();
		speedDefaultTxt = transform.FindChild("bgUp/Grid1/speedDefaultTxt").GetComponent<UILabel>();
		zhunDefaultTxt = transform.FindChild("bgUp/Grid1/zhunDefaultTxt").GetComponent<UILabel>();
		dodgeDefaultTxt = transform.FindChild("bgUp/Grid1/dodgeDefaultTxt").GetComponent<UILabel>();
		baoDefaultTxt = transform.FindChild("bgUp/Grid1/baoDefaultTxt").GetComponent<UILabel>();
		renDefaultTxt = transform.FindChild("bgUp/Grid1/renDefaultTxt").GetComponent<UILabel>();
		defaultTxt1 = transform.FindChild("bgUp/defaultTxt1").GetComponent<UILabel>();
		defaultTxt2 = transform.FindChild("bgUp/defaultTxt2").GetComponent<UILabel>();
		zwTxt = transform.FindChild("bgUp/boHeroTip/Label").GetComponent<UILabel>();

		InitDefaultUIlabel();

	}

	private void InitDefaultUIlabel ()
	{
		title.text = Manager.Language.GetString("EquipPanel.hpDefaultTxt");
		hpDefaultTxt.text = Manager.Language.GetString("Equip.prop.hp");
		atkDefaultTxt.text = Manager.Language.GetString("Equip.prop.atk");
		defDefaultTxt.text = Manager.Language.GetString("Equip.prop.def");
		speedDefaultTxt.text = Manager.Language.GetString("Equip.prop.speed");
		zhunDefaultTxt.text = Manager.Language.GetString("Equip.prop.hit");
		dodgeDefaultTxt.text = Manager.Language.GetString("Equip.prop.dodge");
		baoDefaultTxt.text = Manager.Language.GetString("Equip.prop.crit");
		renDefaultTxt.text = Manager.Language.GetString("Equip.prop.tenacity");
		defaultTxt1.text = Manager.Language.GetString("EquipPanel.defaultTxt1");
		defaultTxt2.text = Manager.Language.GetString("EquipPanel.defaultTxt2");
		zwTxt.text = Manager.Language.GetString("EquipPanel.zwTxt");
	}

	public void Awake()
	{
		InitPanel();


		// Keys are boxed ints, so the lookups tipList[i] with an int i in showMajorEquip find
		// them.
		tipList = new Hashtable
		{
			{
				1,
				equipTip1
			},
			{
				2,
				equipTip2
			},
			{
				3,
				equipTip3
			},
			{
				4,
				equipTip4
			},
			{
				5,
				equipTip5
			}
		};
		eqipList = new ArrayList { equip1, equip2, equip3, equip4, equip5 };
		foreach (GameObject item in eqipList)
		{
			UIEventListener.Get(item).onClick = t => { onEquipClick(t); };
		}
		UIEventListener.Get(backBtn).onClick = t => { onBtnClick(t); };
		UIEventListener.Get(mergyBtn).onClick = t => { onBtnClick(t); };
		UIEventListener.Get(equipWelfareBtn).onClick = t => { onBtnClick(t); };
		UIEventListener.Get(btn1.gameObject).onClick = t => { onToggleClick(t); };
		UIEventListener.Get(btn2.gameObject).onClick = t => { onToggleClick(t); };
		UIEventListener.Get(btn3.gameObject).onClick = t => { onToggleClick(t); };
		UIEventListener.Get(btn4.gameObject).onClick = t => { onToggleClick(t); };
		UIEventListener.Get(btn5.gameObject).onClick = t => { onToggleClick(t); };
		// Hides each slot's item display until showMajorEquip finds an item worn there.
		for (int i = 0; i < eqipList.Count; i++)
		{
			var item = (GameObject) eqipList[i];
			UISprite box = item.transform.FindChild("box").GetComponent<UISprite>();
			box.gameObject.SetActive(false);
		}
	}

	void onToggleClick(GameObject go)
	{
		SoundUtils.PlaySFX(SoundUtils.effect.click);
		if (btn1.gameObject == go)
		{
			showMajorEquip(1);
		}
		else if (btn2.gameObject == go)
		{
			showMajorEquip(2);
		}
		else if (btn3.gameObject == go)
		{
			showMajorEquip(3);
		}
		else if (btn4.gameObject == go)
		{
			showMajorEquip(4);
		}
		else if (btn5.gameObject == go)
		{
			showMajorEquip(5);
		}
	}

	void onBtnClick(GameObject go)
	{
		SoundUtils.PlaySFX(SoundUtils.effect.click);
		if (mergyBtn == go)
		{
			main.showMergePanel1(0);
		}
		else if (equipWelfareBtn == go)
		{
			// Sums bonus_rate over the bonus records of all five types, skipping types without a
			// list or record; rates 5 and 10 on two types give 15.
			int count = 0;
			for (int type = 1; type <= 5; type++)
			{
				EquipData.List list = (EquipData.List) Data.equip.teamList[type];
				if (list != null)
				{
					new_equip_bonus bonus = (new_equip_bonus) Cache.NewEquipBonusList[list.bonus];
					if (bonus != null)
					{
						count = count + bonus.bonus_rate;
					}
				}
			}

			equipWelfarePanel.show(equipBonus, count);
		}
		else
		{
			main.showIndexPanel();
		}
		
	}

	void onEquipClick(GameObject go)
	{
		SoundUtils.PlaySFX(SoundUtils.effect.clickStone);
		// go.name holds the equip_type set by showMajorEquip, so the picker lists bag items of
		// that slot.
		selectPanel.show(go.name, _nowMajor);
		var tipNum = go.transform.FindChild("tipNum").GetComponent<TipSign>();
		// Clears this slot's badge once the picker is opened.
		tipNum.show(0,true);
	}

	public void OnEnable()
	{
		// Registration happens only with a socket, and OnDisable checks the same condition, so
		// callbacks and bindings are added and removed in pairs.
		if (Socket != null)
		{
			Socket.addCallBack(CMD.RoleTeam_getinfo, callBack);
			Socket.addCallBack(CMD.RoleTeam_takeon2, callBackEquip);
			Socket.addCallBack(CMD.RoleTeam_takeoff2, callBackEquip);
			// The reply arrives in callBack, which loads the data and draws type 1.
			Socket.Send(CMD.RoleTeam_getinfo, null);

			// Changes to the "cpi" value of Data.equip are pushed to showCpi while the panel is
			// enabled.
			Data.equip.bind("cpi", showCpi, false);

			main.gameGuide.bind(equip1, 24005);
			main.gameGuide.bind(backBtn, 24007);
		}
	}

	public void Start()
	{
	    // Selects type 1 before any server reply; callBack sets the same toggle again after
	    // loading.
	    _nowMajor = 1;
	    btn1.value = true;
	}

	public void OnDisable()
	{
		if (Socket != null)
		{
			Socket.removeCallBack(CMD.RoleTeam_getinfo, callBack);
			Socket.removeCallBack(CMD.RoleTeam_takeon2, callBackEquip);
			Socket.removeCallBack(CMD.RoleTeam_takeoff2, callBackEquip);
			Data.equip.unbind("cpi", showCpi);

			// Hides slot badges so stale counts are not shown when the panel opens again.
			for (int i = 0; i < eqipList.Count; i++)
			{
				var item = (GameObject) eqipList[i];
				TipSign tipNum = item.transform.FindChild("tipNum").GetComponent<TipSign>();
				tipNum.hide();
			}
			
			
			main.gameGuide.unbind(equip1, 24005);
			main.gameGuide.unbind(backBtn, 24007);
		}
	}

	public void showMajorEquip(int type)
	{
		// avatarList.show returns how many heroes it lists for this type; with zero the no-hero
		// tip appears.
		int count = avatarList.show(type);
		noHeroTip.SetActive(count == 0);

		_nowMajor = type;
		// Sprite and background names are built from the type number, so type 3 uses "type3",
		// "equipsbg3", "plusword3" and "equipword3".
		majorImg.spriteName = "type" + type;
		majorBg.mainTexture = Res.getUIBg("equipsbg" + type);
		majorTxt.spriteName = "plusword" + type;
		majorTxt2.spriteName = "equipword" + type;
		cpiTxt.text = Data.equip.getCpiInfo(type) + "";

		ArrayList indexList = Cache.getEquipIndexList(type);
		// Indexes eqipList by the index-list position, so a type's index list may hold at most
		// five entries, one per slot.
		for (int i = 0; i < indexList.Count; i++)
		{
			var item = (GameObject) eqipList[i];
			UISprite Sprite = item.GetComponent<UISprite>();
			equip_index index = (equip_index) indexList[i];
			Sprite.spriteName = index.equip_type + "Case";
			item.name = index.equip_type;
		}

		// Stats, badges and slot contents are drawn only after Data.equip has been initialised;
		// before that only the sprites and names above change.
		if (Data.equip.Init)
		{
			ItemInfo.Major major = Data.equip.getEffectInfo(type);
			hpTxt.text = StringUtil.format(major.hp);
			atkTxt.text = StringUtil.format(major.atk);
			defTxt.text = StringUtil.format(major.def);
			speedTxt.text = StringUtil.format(major.speed);
			zhunTxt.text = StringUtil.format(major.hit);
			dodgeTxt.text = StringUtil.format(major.dodge);
			baoTxt.text = StringUtil.format(major.crit);
			renTxt.text = StringUtil.format(major.tenacity);

			Data.equip.clearEquipTip(type);


			Hashtable heroEquipList = null;
			// Each type's tip table is keyed by slot name; other types' toggles show its entry
			// count, while the current toggle is hidden and its table is kept for the slot badges
			// below.
			for (int i = 1; i <= 5; i++)
			{
				Hashtable list = Data.equip.checkEuipTip(i);
				TipSign tipNum = (TipSign) tipList[i];
				if (i != _nowMajor)
				{

					tipNum.show(list.Count, true);
				}
				else
				{
					heroEquipList = list;
					tipNum.hide();
				}
			}


			//全部装备列表更新
			for (int i = 0; i < eqipList.Count; i++)
			{
				var item = (GameObject) eqipList[i];
				MergyEqipItem goldMergyEqip = item.transform.FindChild("box").GetComponent<MergyEqipItem>();
				// Hidden first and shown only when an item is worn, so a slot emptied by take-off
				// goes blank.
				goldMergyEqip.gameObject.SetActive(false);
				ItemInfo info = Data.equip.getEquipOn(item.name, type);

				if (info != null)
				{
					goldMergyEqip.gameObject.SetActive(true);
					Res.showItemIcon(goldMergyEqip.icon, info);
					goldMergyEqip.box.spriteName = ItemConstants.getBoxNameByQuality(info.quality);
					goldMergyEqip.star.gameObject.SetActive(true);
					goldMergyEqip.starTxt.text = "+" + info.level;
				}
				var tipNum = item.transform.FindChild("tipNum").GetComponent<TipSign>();
				// heroEquipList is always set when this runs, because the loop above covers the
				// current type among 1 to 5.
				if (heroEquipList != null)
				{
					if (heroEquipList.ContainsKey(item.name))
					{
						var num = (int) heroEquipList[item.name];
						tipNum.show(num, true);
					}
					else
					{
						tipNum.hide();
					}
				}
			}
		}
		// Runs whether or not the data is initialised, so the bonus labels follow every type
		// change.
		showEquipWelfare();
	}

	private void showEquipWelfare()
	{
		equipBonus = null;
		// teamList is indexed by type and NewEquipBonusList by the list's bonus value; a missing
		// entry leaves equipBonus null and shows a rate of 0.
		EquipData.List majorList = (EquipData.List) Data.equip.teamList[_nowMajor];
		if (majorList != null)
		{
			equipBonus = (new_equip_bonus) Cache.NewEquipBonusList[majorList.bonus];
		}
		equipWelfareTxt.text = string.Format(Manager.Language.GetString("EquipPanel.equip"),
			Manager.Language.GetString("Equip.type." + _nowMajor));

		if (equipBonus != null)
		{
			equipWelfareBonusTxt.text = string.Format(Manager.Language.GetString("EquipPanel.equipWelfareBonusTxt"),
				equipBonus.bonus_rate);
		}
		else
		{
			equipWelfareBonusTxt.text = string.Format(Manager.Language.GetString("EquipPanel.equipWelfareBonusTxt"), 0);
		}
	}

	public void showCpi(object value)
	{
		DynamicCountLabel label = cpiTxt.gameObject.GetComponent<DynamicCountLabel>();
		// The bound value arrives as object and is unboxed as int; the label object must carry a
		// DynamicCountLabel.
		label.showCount((int)value);
	}

	void callBack(JsonData msg)
	{
		// A full reload closes the picker and resets the screen to type 1.
		selectPanel.hide();
		Data.equip.initData(msg["data"]);
		Data.equip.init();
		btn1.value = true;
		showMajorEquip(1);
	}

	/// <summary>
	/// equipBonus still holds the bonus from before this reply, because showMajorEquip only
	/// refreshes it at the end.
	/// </summary>
	void callBackEquip(JsonData msg)
	{
		selectPanel.hide();
		Data.equip.initData(msg["data"]);
		Data.equip.init();

		EquipData.List majorList = (EquipData.List) Data.equip.teamList[_nowMajor];
		// First bonus for this type: none recorded before, and the reloaded list now has a bonus
		// above 0.
		if (equipBonus == null && majorList != null && majorList.bonus > 0)
		{
			int count = 0;
			for (int type = 1; type <= 5; type++)
			{
				EquipData.List list = (EquipData.List) Data.equip.teamList[type];
				if (list != null)
				{
					new_equip_bonus bonus = (new_equip_bonus) Cache.NewEquipBonusList[list.bonus];
					if (bonus != null)
					{
						count = count + bonus.bonus_rate;
					}
				}
			}
			new_equip_bonus newBonus = (new_equip_bonus) Cache.NewEquipBonusList[majorList.bonus];

			equipAwardPanel.show(newBonus, count);
		}
		else if (equipBonus != null && majorList != null && equipBonus.id < majorList.bonus)
		{
			int count = 0;
			for (int type = 1; type <= 5; type++)
			{
				EquipData.List list = (EquipData.List) Data.equip.teamList[type];
				if (list != null)
				{
					new_equip_bonus bonus = (new_equip_bonus) Cache.NewEquipBonusList[list.bonus];
					if (bonus != null)
					{
						count = count + bonus.bonus_rate;
					}
				}
			}
			new_equip_bonus newBonus = (new_equip_bonus) Cache.NewEquipBonusList[majorList.bonus];

			equipAwardPanel.show(newBonus, count);
		}

		// Redraws the current type, which also refreshes equipBonus for the next comparison.
		showMajorEquip(_nowMajor);
	}
}
