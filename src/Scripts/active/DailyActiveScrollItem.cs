/*
 * One row in the daily activity list. show copies an ActiveList entry into the row: up to three
 * reward icons, a progress count, and either a go or a get button, depending on whether num has
 * reached max. A click on the go button opens the activity's menu through the index panel. A click
 * on the get button sends a reward request for the row's id and does not handle the reply here.
 * Awake must run before show or onClick, because it finds the child labels and attaches the click
 * handler.
 */
using System.Collections;
using System.Collections.Generic;
using LitJson;
using UnityEngine;

/// <summary>
/// 日常活跃滚动项
/// </summary>
public class DailyActiveScrollItem : BaseMonoBehaviour
{
    public UIButton getBtn;
    public UIButton goBtn;
    public UISprite icon;
    public SmallIconItem item1;
    public SmallIconItem item2;
    public SmallIconItem item3;
    private ArrayList itemList;
    public ActivityData.ActiveList _info;
    public UILabel titleTxt;
    public UILabel getTxt;
    public UILabel countTxt;
    public UILabel activeTxt;
    private UILabel undoneTxt;

    private UILabel getBtnTxt;
    private UILabel goBtnTxt;

    public void Awake()
    {
        undoneTxt = transform.FindChild("undoneTxt").GetComponent<UILabel>();

        
        getBtnTxt = getBtn.transform.FindChild("Label").GetComponent<UILabel>();
        goBtnTxt = goBtn.transform.FindChild("Label").GetComponent<UILabel>();

        getTxt.text = Manager.Language.GetString("DailyActiveScrollItem.getTxt");
        getBtnTxt.text = Manager.Language.GetString("BtnGet");
        goBtnTxt.text = Manager.Language.GetString("BtnGoto");

        // Both buttons share one handler, which tells them apart by comparing object identity.
        UIEventListener.Get(getBtn.gameObject).onClick = onClick;
        UIEventListener.Get(goBtn.gameObject).onClick = onClick;

        getTxt.gameObject.SetActive(false);
    }

    private void onClick(GameObject go)   
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        if (go == getBtn.gameObject)
        {
            JsonData data = new JsonData();
            data["id"] = _info.id;
            // A null callback is passed, so this row never reacts to the server reply.
            Socket.Send(CMD.ActActive_reward, data, null);
        }
        else if (go == goBtn.gameObject)
        {
            main.indexPanel.showPanelByMenu(_info.actInfo.menu);
        }
    }

    public void show(ActivityData.ActiveList info)
    {
        _info = info;

        // The three fixed slots are wrapped once, on the first show, and reused on later calls.
        if (itemList == null)
        {
            itemList = new ArrayList() { item1, item2, item3 };
        }
        // Every slot is hidden first, so when a row with fewer rewards reuses this item, the
        // leftover icons from the earlier row stay hidden.
        for (int i = 0; i < itemList.Count; i++)
        {
            SmallIconItem item = (SmallIconItem)itemList[i];
            item.gameObject.SetActive(false);
        }
        List<ItemInfo> list = ResInfo.str2itemList(info.actInfo.res);
        for (int i = 0; i < list.Count; i++)
        {
            SmallIconItem item = (SmallIconItem)itemList[i];
            item.show(list[i]);
            item.gameObject.SetActive(true);
        }

        // The count is green once complete and white otherwise. For num 2 and max 5 it shows a
        // white "2 / 5" with the go button; for num 5 and max 5 it shows a green "5 / 5" with the
        // get button.
        string c = "00ff00";
        if (_info.num < _info.max)
        {
            c = "ffffff";
        }
        
        icon.spriteName = info.actInfo.icon;
        countTxt.text = "[" + c + "]" + _info.num + " / " + _info.max + "[-]";
        titleTxt.text = info.actInfo.title;
        activeTxt.text = string.Format(Manager.Language.GetString("DailyActiveScrollItem.activeTxt"), info.actInfo.active_point);

        // The two conditions are exact complements, so exactly one of the two buttons is visible.
        goBtn.gameObject.SetActive(_info.num < _info.max);
        getBtn.gameObject.SetActive(_info.num >= _info.max);
    }
}
