/*
 * Shows four exchangeable equipment slots, the player's merge points and the refresh count or
 * cost, and handles the panel's three buttons. OnEnable registers one handler, InfoBack, for the
 * info, exchange and refresh replies, requests the info, and draws at once. Each reply loads
 * Data.mergy and redraws. A refresh click is sent straight away while free refreshes remain;
 * otherwise it goes through a diamond confirmation dialog first.
 */
using System;
using System.Collections;
using LitJson;
using UnityEngine;

public class EquipExchangePanel : BaseMonoBehaviour
{
	public UIButton mergyBtn;
	public UIButton returnBtn;

	public MergyEquipDetail item1;
	public MergyEquipDetail item2;
	public MergyEquipDetail item3;
	public MergyEquipDetail item4;

	public UILabel            countTxt;
	public UILabel            soulTxt;
	public UIButton           freshBtn;
	
	private setting_info equip_exchange_free_num;
	private ArrayList           itemList;

	public void Awake()
	{
		UIEventListener.Get(mergyBtn.gameObject).onClick  = onClick;
		UIEventListener.Get(returnBtn.gameObject).onClick = onClick;
		UIEventListener.Get(freshBtn.gameObject).onClick  = onClick;

		// The list order fixes the slots: show puts changeList entry i into itemList[i] as slot i
		// + 1, so changeList must not hold more than four entries.
		itemList = new ArrayList();
        itemList.Add(item1);
		itemList.Add(item2);
		itemList.Add(item3);
		itemList.Add(item4);

		equip_exchange_free_num = (setting_info)Cache.SettingInfo["equip_exchange_free_num"];
	}

	private void OnEnable()
	{
		if (Socket != null)
		{
			Socket.addCallBack(CMD.RoleMerge_info,    InfoBack);
			Socket.addCallBack(CMD.RoleMerge_exchange, InfoBack);
			Socket.addCallBack(CMD.RoleMerge_flush,   InfoBack);
			Socket.Send(CMD.RoleMerge_info);
			// The label follows merge_point while the panel is enabled; OnDisable unbinds it.
			Data.role.bind("merge_point", soulTxt);

			// This draws whatever Data.mergy already holds; the info reply redraws it.
			show();
		}
	}

	private void OnDisable()
	{
		if (Socket != null)
		{
			Socket.removeCallBack(CMD.RoleMerge_info,     InfoBack);
			Socket.removeCallBack(CMD.RoleMerge_exchange, InfoBack);
			Socket.removeCallBack(CMD.RoleMerge_flush,    InfoBack);
			Data.role.unbind("merge_point", soulTxt);
		}
	}

	private void InfoBack(JsonData msg)
	{
		Data.mergy.initData(msg["data"]);

		Data.mergy.init();

		show();
	}

	private void onClick(GameObject go)
	{	
		SoundUtils.PlaySFX(SoundUtils.effect.click);
		if (go == mergyBtn.gameObject)
		{
			main.hideEquipExchangePanel();
			main.showMergePanel1();
		}
		else if (go == returnBtn.gameObject)
		{
			main.hideEquipExchangePanel();
			main.showIndexPanel();
		}
		else if (go == freshBtn.gameObject)
		{
			// needNum is free refreshes minus refreshes used. With 3 free and 3 used it is 0, so
			// this click already takes the paid path.
			var needNum = Convert.ToInt32(equip_exchange_free_num.value) - Data.mergy.flush_num;
			if (needNum > 0)
				Socket.Send(CMD.RoleMerge_flush);
			else
			{
				// With 3 free and 5 used, needNum is -2: the cost comes from entry 3, or from
				// entry 2 if entry 3 is null.
				var info
					= (equip_exchange_refresh) Cache.EquipRefreshPayList[Mathf.Abs(needNum) + 1]
					  ?? (equip_exchange_refresh) Cache.EquipRefreshPayList[Mathf.Abs(needNum)];
				var num = ResInfo.str2info(info.gold).num;
				DiamondsDialog.show(Manager.Language.GetString("DialogDefaultTitle"),
					string.Format(Manager.Language.GetString("EquipExchangePanel.DiamondsDialog"), num),
					Data.checkDiamondsTip(DiamondsTip.TavernFresh), (boo, check) =>
					{
						if (boo)
						{
							Socket.Send(CMD.RoleMerge_flush);
							if (check) Data.addDiamondsTip(DiamondsTip.TavernFresh);
						}
					});
			}
		}
	}

	public void show()
	{
		gameObject.SetActive(true);

		ArrayList list = Data.mergy.changeList;

		for (var i = 0; i < list.Count; i++)
		{
			var info   = (MergyData.MergyItem) list[i];
			var merge = (MergyEquipDetail) itemList[i];
			merge.show(info, i + 1);
		}

		var needNum = Convert.ToInt32(equip_exchange_free_num.value) - Data.mergy.flush_num;
		// Only a negative needNum shows a cost. At exactly 0, the text shows 0 free refreshes
		// left.
		if (needNum < 0)
		{
			var info
				= (equip_exchange_refresh) Cache.EquipRefreshPayList[Mathf.Abs(needNum) + 1]
				  ?? (equip_exchange_refresh) Cache.EquipRefreshPayList[Mathf.Abs(needNum)];
			var num = ResInfo.str2info(info.gold).num;
			countTxt.text = string.Format(Manager.Language.GetString("EquipExchangePanel.countTxt"), num);
		}
		else
		{
			countTxt.text = string.Format(Manager.Language.GetString("EquipExchangePanel.countTxt1"), needNum, equip_exchange_free_num.value);
		}	
	}
}
