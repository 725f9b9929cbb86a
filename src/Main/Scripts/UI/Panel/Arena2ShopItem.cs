/*
 * Draws one shop entry: the reward item, its glory price and the exchanges left. It enables
 * exchange only when both allow it. A click marks this item on the shop panel before sending the
 * request, so the panel knows which entry to update when the reply arrives.
 */
using System;
using UnityEngine;
using LitJson;
public class Arena2ShopItem : BaseMonoBehaviour
{
    public UILabel nameTxt;
    public UILabel lastTxt;
    public UILabel needTxt;
    public UIProgressBar progress;
    public ItemBox itemBox;
    public GameObject exchangeBtn;

    public Arena2ShopPanel shopPanel;

    public ArenaData.ShopList _info;

	private UILabel exchangeBtnTxt;

	private void InitPanel() {
		exchangeBtnTxt = exchangeBtn.transform.Find ("Label").GetComponent<UILabel> ();
		exchangeBtnTxt.text = Manager.Language.GetString ("Arena2ContributeItem.exchangeBtnTxt");
	}

    void Awake()
    {
		UIEventListener.Get (exchangeBtn).onClick = onClick;
		InitPanel ();
    }

    /// <summary>
    /// shopPanel.exchangeItem is set before the request is sent, because onExchange reads it.
    /// </summary>
    void onClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        if (go == exchangeBtn)
        {
            shopPanel.exchangeItem = this;
            JsonData data = new JsonData();
            data["id"] = _info.id;
            Socket.Send(CMD.Arena_exchange,data);
        }
    }

    public void show(ArenaData.ShopList info)
    {
        _info = info;
        this.gameObject.SetActive(true);
        ItemInfo item = ResInfo.str2item(info.res);
        itemBox.show(item,true);
        nameTxt.text = ItemConstants.getColorNameByQuality(item.baseInfo);

        ItemInfo price_info = ResInfo.str2item(info.req);
        int local_money = Data.role.arena_glory;
        int new_money = Convert.ToInt32(price_info.num);
        // The price colour is green when the current glory covers the price, and red otherwise.
        needTxt.text = string.Format(Manager.Language.GetString("Arena2ContributeItem.needTxt"),local_money >= new_money ? "[00FF00]" : "[FF0000]" ,local_money ,new_money);
        // Progress is capped at 1. For example, 300 glory against a price of 500 gives 0.6.
        progress.value = local_money >= new_money ? 1 : ((float)local_money) / ((float)new_money);

        // Remaining exchanges are max - num; the count turns red once num reaches max.
        lastTxt.text = string.Format(Manager.Language.GetString("Arena2ContributeItem.lastTxt"), info.num >= info.max ? "[FF0000]" : "[00FF00]",(info.max - info.num), info.max);
        // Exchange is enabled only when the player can afford the item and exchanges remain.
        if (local_money >= new_money && info.num < info.max)
        {
            exchangeBtn.GetComponent<UIButton>().isEnabled = true;
        }
        else
        {
            exchangeBtn.GetComponent<UIButton>().isEnabled = false;
        }
    }
}
