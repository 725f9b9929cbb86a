/*
 * Shows one workshop slot card in one of four states: 0 locked, 1 empty, 2 finished, or 3 in
 * progress. show() picks the state from the lock flag and the job info, then turns child objects
 * on or off through OnMakeEnd, OnMaking or OnNotMake. For a running job it also starts a
 * one-second countdown. showMovie rotates the cube, and when that finishes ss moves the card to
 * its slot position. Click handlers are attached only in showAnimation. OnRefresh and OnSpeed
 * apply a new expire time.
 */
using UnityEngine;
using LitJson;
using DG.Tweening;

public class Wow3WorkshopItem : BaseMonoBehaviour
{
	public UILabel timeTxt;
	public UILabel stateTxt;
	public GameObject makeEnd;
	public GameObject making;
	public GameObject lockGo;
    public GameObject completeGo;

	/// <summary>
	/// 打开魔法制作单 主要用于解锁了后 弹出魔法制作清单
	/// </summary>
	public Wow3WorkshopFormula wow3WorkshopFormula;
	public UIButton addBtn;
	public UIButton accelerateBtn;

	private WorldWarRuneData.WorkShopInfo _info;
	private WorldWarData.ScienceInfo sinfo;
	private wow_city_science scinfo;
	private int _expire;
	
	private float per = 1f;
	
	public GameObject cube;
	/// <summary>
	/// This is set to 1 once the finish state should animate, so that OnMakeEnd plays its scale-up.
	/// </summary>
	private int maked;
	private int index;
	private GameObject lightBoxGo;
	/// <summary>
	/// -1 until show() runs; afterwards 0 locked, 1 empty, 2 finished, 3 making.
	/// </summary>
	private int state = -1;
	public UILabel workNumTxt;
	public UILabel accelerteTxt;
	public GameObject number;
	private int _slot;
	private float x;
	private float y;
	private float y1;
	private Vector3[] vecs;
	
	void Awake()
	{
        lightBoxGo = timeTxt.transform.FindChild("lightBoxGo").gameObject;
		// These are the target positions for slots 1 to 4, indexed by _slot-1 in ss.
		vecs = new Vector3[4]{new Vector3(-400, -85, 0), new Vector3(450, -85, 0),
			new Vector3(-400, -330, 0), new Vector3(450, -330, 0)};
	}

	void ss(){
		// On the first display of a finished job, show() already called OnMakeEnd with maked 0,
		// which has no animation. This second call plays the scale-up, and only once per card.
		if (state == 2 && maked == 0) {
			maked = 1;
			OnMakeEnd();
		}

		transform.DOLocalMove(vecs[_slot-1], 0.2f, false);
		number.transform.DOLocalMoveY(86, 0.2f, false);

	}
	
	private void showMovie()
	{
		y1 = gameObject.transform.localPosition.y;
		// A card whose local y is below -100 starts its animation 0.2 s later than cards above
		// that line.
		if (y1 < -100)
		{
			Invoke("showAnimation", 0.2f);
		}
		else
		{
			showAnimation();
		}
	}
	
	private void OnClicked(GameObject go)
	{	       
		if (addBtn.gameObject == go)
		{
			if (wow3WorkshopFormula)
			{
				wow3WorkshopFormula.show(_slot);
			}
		}
		else if (lockGo == go)
		{
			Dialog.show(Manager.Language.GetString("DialogDefaultTitle", string.Empty), string.Format(Manager.Language.GetString("Wow3WorkshopItem.lock", string.Empty), _slot),
                delegate(bool yes)
            {
					if(yes)
					{
                       
						main.hideWorkShopPanel();				
						main.showWorldWarPanel();
						main.skip2Wow3SciencePanel(3,20);
					}
				},0, 
			Manager.Language.GetString("BtnGoto", string.Empty)
			);
		}
		else if (makeEnd == go)
		{
			JsonData data = new JsonData();
			data["slot"] = _slot;
			Socket.Send(CMD.WorldWar_pickRune, data);
		}
		else if (accelerateBtn.gameObject == go)
		{
			// If the player owns an accelerate item, it is used. Otherwise the request is sent
			// with gold set to 1, and the price comes from wow_rune_clearcd_cost.
			if (Data.bag.getItemCount("wow_rune_accelerate") > 0)
			{
				DiamondsDialog.show(Manager.Language.GetString("DialogDefaultTitle", string.Empty), string.Format(Manager.Language.GetString("Wow3WorkshopItem.DiamondsDialog1", string.Empty), 1, Data.bag.getItemCount("wow_rune_accelerate")), Data.checkDiamondsTip(DiamondsTip.WorkShopHaveAcc), delegate(bool boo, bool check)
				{
					if (boo)
					{
						JsonData data = new JsonData();
						data["slot"] = _slot;
						Socket.Send(CMD.WorldWar_speedRune, data);
						// Ticking the dialog's check box records the tip flag through
						// Data.addDiamondsTip.
						if (check)
						{
							Data.addDiamondsTip(DiamondsTip.WorkShopHaveAcc);
						}
					}
				}, null);
			}
			else
			{
				setting_info inf = (setting_info)Cache.SettingInfo["wow_rune_clearcd_cost"];

				
				DiamondsDialog.show(Manager.Language.GetString("DialogDefaultTitle", string.Empty), string.Format(Manager.Language.GetString("Wow3WorkshopItem.DiamondsDialog2", string.Empty), ResInfo.str2item(inf.value).num), Data.checkDiamondsTip(DiamondsTip.WorkShopNoAcc), delegate(bool boo, bool check)
            	{
					if (boo)
					{
						JsonData data = new JsonData();
						data["slot"] = _slot;
						data["gold"] = 1;
						Socket.Send(CMD.WorldWar_speedRune, data);
						if (check)
						{
							Data.addDiamondsTip(DiamondsTip.WorkShopNoAcc);
						}
					}
				}, null);
			}
		}
	}
	
	public void show(WorldWarRuneData.WorkShopInfo info, bool isLock, int slot)
	{	
		_info = info;
		_slot = slot;
		if (info != null)
		{
			_expire = info.expire;
		}
		
		scinfo = ((wow_city_science)Cache.WowCityScienceList[20]);

		if (isLock)
		{
			state = 0;
			lockGo.SetActive(true);
			((UILabel)lockGo.transform.FindChild("lockTxt").GetComponent<UILabel>()).text = string.Format(Manager.Language.GetString("Wow3WorkshopItem.lockTxt", string.Empty), scinfo.name, slot);
			accelerateBtn.gameObject.SetActive(false);
			addBtn.gameObject.SetActive(false);
			showMovie();
			return;
		}
		
		// An unlocked slot with no job is shown as empty and gets no countdown.
		if (info == null)
		{
			state = 1;
			timeTxt.text = Manager.Language.GetString("Wow3WorkshopItem.timeTxt", string.Empty);
			stateTxt.text = Manager.Language.GetString("Wow3WorkshopItem.stateTxt", string.Empty);
            OnNotMake();
            showMovie();
			return;
		}

		if (info.done == 1)
		{
			state = 2;
			OnMakeEnd();
		}
		else
		{
			state = 3;
			OnMaking();
		}
        // The remaining time is expire minus the role's local time.
        timeTxt.text = StringUtil.timeFormat(-Data.role.local_time + _expire, true) + string.Empty;
        showMovie(); 

		// The earlier timer is cancelled first so that repeated show() calls do not stack
		// countdowns.
		CancelInvoke("reduceTime");
		reduceTime();
		InvokeRepeating("reduceTime", 1f, 1f);
		index++;
	}

	private int getAccTime()
	{
		int time = 0;
		setting_info inf = (setting_info)Cache.SettingInfo["wow_rune_accelerate_time"];
		time = int.Parse(inf.value);
		// The bonus uses the fixed level entry 12004 and applies only when science 20 is at its
		// maximum level. For example, 600 with type_value_2 "50" becomes 900, and the method
		// returns 15.
		wow_city_science_level wcs = (wow_city_science_level)Cache.WowCityScienceLevelList[12004];
        float value = int.Parse(wcs.type_value_2) / 100f;
		
		if (Data.worldWar.scienceList != null)
		{
			if (Data.worldWar.scienceList.ContainsKey(20))
			{
				sinfo = (WorldWarData.ScienceInfo)Data.worldWar.scienceList[20];
				if (sinfo.level == scinfo.level_max)
				{
                    time = Mathf.CeilToInt(time * (1f + value));
				}
			}
		}
		// Integer division drops any remainder below 60.
		return time / 60;
	}

	private void reduceTime()
	{
		if (_info == null)
		{
			// The repeating timer stops itself when there is no job info.
			CancelInvoke("reduceTime");
			return;
		}
		timeTxt.text = StringUtil.timeFormat(-Data.role.local_time + _expire, true) + string.Empty;
    }
	
	public void OnRefresh(int type, int expire)
	{
        OnMaking();
		_expire = expire;
		timeTxt.text = StringUtil.timeFormat(-Data.role.local_time + expire, true) + string.Empty;
	}
	
	public void OnSpeed(int expire, int done)
	{
		_expire = expire;
		if (done == 1)
		{
            // Setting maked before OnMakeEnd makes the finish state scale in.
            maked = 1;
			OnMakeEnd();
		}
		else
		{
			// A light-box animation plays when a speed-up leaves the job still running.
			lightBoxGo.SetActive(true);
			lightBoxGo.GetComponent<UISpriteAnimation>().Play();
			OnMaking();
			timeTxt.text = StringUtil.timeFormat(-Data.role.local_time + expire, true) + string.Empty;
		}
	}
	
	private void SetGameState(bool value, params GameObject[] list)
	{
		foreach (GameObject target in list)
		{
			target.SetActive(value);
		}
	}

    private void OnMakeEnd()
    {
        SetGameState(true, makeEnd, completeGo);
        SetGameState(false, timeTxt.gameObject, making, stateTxt.gameObject, addBtn.gameObject, accelerateBtn.gameObject, lockGo);
        if (maked == 1)
        {
            // completeGo grows from zero to full size over 0.5 s.
            completeGo.transform.localScale = Vector3.zero;
            completeGo.transform.DOScale(Vector3.one, 0.5f);
        }
    }

	private void OnMaking()
	{
		accelerteTxt.text = string.Format(Manager.Language.GetString("Wow3WorkshopItem.accelerteTxt", string.Empty), getAccTime());
		stateTxt.text = Manager.Language.GetString("Wow3WorkshopItem.stateTxt1", string.Empty);
        SetGameState(false, makeEnd, completeGo, addBtn.gameObject, lockGo);
        SetGameState(true, timeTxt.gameObject, making, stateTxt.gameObject, accelerateBtn.gameObject);
	}

    private void OnNotMake()
    {
        SetGameState(true, timeTxt.gameObject, stateTxt.gameObject, addBtn.gameObject);
        SetGameState(false, completeGo, making, makeEnd, accelerateBtn.gameObject, lockGo);
    }
	
	public void showAnimation()
	{
		x = cube.transform.localRotation.x;
		y = cube.transform.localRotation.y;
		
		// ss runs when this rotation completes, which moves the card into place.
		cube.transform.DORotate(new Vector3(x, y, 0), 0.2f).OnComplete(ss);

		// The handlers are attached here, so the card does not respond to clicks until
		// showAnimation has run.
		UIEventListener.Get(addBtn.gameObject).onClick = OnClicked;
		UIEventListener.Get(makeEnd).onClick = OnClicked;
		UIEventListener.Get(accelerateBtn.gameObject).onClick = OnClicked;
		UIEventListener.Get(lockGo).onClick = OnClicked;
	}
}
