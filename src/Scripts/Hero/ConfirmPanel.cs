/*
 * Confirmation dialog for signing a hero from the recruit list. show fills in the title, the sign
 * price and an optional extra item cost, and it picks whether the keep button or the give-up
 * button is visible. The recruit button sends RoleScout_sign and disables all four action buttons.
 * The reply is heard only while the panel is enabled; it hides the panel and passes the stored
 * hero to RecuitPanel.showRecuitOk. The keep and give-up buttons send their own commands and close
 * the panel at once, without waiting for a reply.
 */
using UnityEngine;

public class ConfirmPanel : BaseMonoBehaviour
{
    public RecuitPanel recuitPanel;
    // button
    public GameObject closeBtn;

    public UILabel title;
    public UILabel getPrice;
    public UILabel getItem;

    public UIButton recuitBtn;
    public UIButton keepBtn;
    public UIButton cancelBtn;
    public UIButton noKeepBtn;

    /// <summary>
    /// Hero set by show and read by every button handler and by the sign reply, so show must run
    /// before any click.
    /// </summary>
    private hero_info _info;

    public void Awake()
    {
        UIEventListener.Get(closeBtn).onClick = ButtonClick;
        UIEventListener.Get(recuitBtn.gameObject).onClick = ButtonClick;
        UIEventListener.Get(keepBtn.gameObject).onClick = ButtonClick;
        UIEventListener.Get(noKeepBtn.gameObject).onClick = ButtonClick;
		UIEventListener.Get(cancelBtn.gameObject).onClick = ButtonClick;
    }

    public void OnEnable()
    {
        if (Socket != null)
        {
            Socket.addCallBack(CMD.RoleScout_sign, onCallBack);
        }
    }

    void onCallBack(LitJson.JsonData msg)
    {
        gameObject.SetActive(false);
        recuitPanel.showRecuitOk(_info);
    }

    public void OnDisable()
    {
        if (Socket != null)
        {
            Socket.removeCallBack(CMD.RoleScout_sign, onCallBack);
        }
    }

    private void ButtonClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        if (go == recuitBtn.gameObject)
        {
            LitJson.JsonData msg = new LitJson.JsonData();
            msg["uid"] = _info.uid;
            // noKeepBtn is visible only when show was called with isKeep true, so storage is 1 for
            // a kept hero and 0 for a fresh one.
            if (noKeepBtn.gameObject.activeSelf)
            {
                msg["storage"] = 1;
            }
            else
            {
                msg["storage"] = 0;
            }

            Socket.Send(CMD.RoleScout_sign, msg);

            // The buttons stay disabled until the next show re-enables them, which blocks a second
            // sign request while the first is pending.
            hideButton();
        }
        else if (go == keepBtn.gameObject)
        {
            LitJson.JsonData msg = new LitJson.JsonData();
            msg["uid"] = _info.uid;
            Socket.Send(CMD.RoleScout_save, msg);
            gameObject.SetActive(false);
        }
        else if (go == noKeepBtn.gameObject)
        {
            LitJson.JsonData msg = new LitJson.JsonData();
            msg["uid"] = _info.uid;
            Socket.Send(CMD.RoleScout_cancel, msg);
            gameObject.SetActive(false);
        }
        else if (go == cancelBtn.gameObject)
        {
            gameObject.SetActive(false);
        }
        else if (go == closeBtn)
        {
            gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Sets isEnabled to the argument, so the default false disables all four buttons and true
    /// enables them.
    /// </summary>
    public void hideButton(bool hide = false)
    {
        recuitBtn.isEnabled = hide;
        cancelBtn.isEnabled = hide;
        keepBtn.isEnabled = hide;
        noKeepBtn.isEnabled = hide;
    }

    public void show(hero_info info, bool isKeep = false)
    {
        hideButton(true);
        keepBtn.gameObject.SetActive(!isKeep);
        noKeepBtn.gameObject.SetActive(isKeep);
        _info = info;
        gameObject.SetActive(true);
        title.text = Manager.Language.ReplaceString("Recuit.Confirm",
            ItemConstants.getColorNameByQuality(info.name, info.appraise));
        // Expects sign_res to hold at least one entry. The first entry is the price; an optional
        // second entry is an item, shown with its required amount and the amount held in the bag.
        var res = ResInfo.str2list(info.sign_res);
        getPrice.text = res[0].numStr;

        if (res.Count > 1)
        {
            var item = ResInfo.res2item(res[1]);

            getItem.text = string.Format(
            Manager.Language.GetString("ConfirmPanel.getItem"),
            ItemConstants.getColorNameByQuality(item),
            res[1].num,
            Data.bag.getItemCount(item.sysid));
        }
        else
        {
            getItem.text = string.Empty;
        }
    }

    /// <summary>
    /// 酒馆留存的英雄: 以留存的价格签约, 或放弃留存
    /// </summary>
    public void show(hero_info info, string cost, int expire, int index)
    {
        // Sets up the kept-hero layout first, then overwrites the price text with the given cost.
        show(info, true);
        getPrice.text = cost;
    }
}
