/*
 * Displays one shop entry, either a mall item priced in diamonds or a deposit priced in RMB. The
 * show overloads fill the name, description, icons and price. When the entry has a purchase cap
 * and mall data is initialised, delayShow works out the remaining purchases and enables or
 * disables the buy button.
 */
using UnityEngine;

public class ActivityScrollItem : BaseMonoBehaviour
{
    public UISprite newIcon;
    public UISprite box, icon;
    public GameObject limitSign;
    public GameObject zuan1;
    public GameObject rmb;
    public GameObject useBtn, sellBtn;
    public UILabel nameTxt,descTxt,prizeTxt,limitTxt;
    /// <summary>
    /// Each show overload sets only its own field; delayShow checks _info before _dinfo to decide
    /// which kind of entry it is handling.
    /// </summary>
    private mall _info;
    private deposit _dinfo;

    public void Awake() 
    {
        UIEventListener.Get(useBtn).onClick = onClick;
        UIEventListener.Get(sellBtn).onClick = onClick;
        // Both buttons start hidden; the show overloads turn on only useBtn.
        useBtn.gameObject.SetActive(false);
        sellBtn.gameObject.SetActive(false);
    }

    private void onClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        if (useBtn==go) 
        {
            
            // Only useBtn with a deposit bound shows a localized tip; a mall entry and sellBtn do
            // nothing.
            if (_dinfo != null)
            {
                Tip.show(Manager.Language.GetString("ActivityScrollItem.Tip"), 20);//缺少钻石
            }
            else 
            {
            }
        }
        else if (go == sellBtn)
        {
        
        }
    }

    public void show(deposit info) 
    {
        _dinfo = info;
        nameTxt.text = info.name;
        descTxt.text = info.des;
        // Deposits always use the quality-8 box frame and the "hot" badge, and their icon sprite
        // name is "colorDiamonds" followed by info.icon.
        box.spriteName = ItemConstants.getBoxNameByQuality(8);
        icon.spriteName = "colorDiamonds"+info.icon;
        newIcon.spriteName = "hot";
        if (info.buy_max > 0 && Data.mall.Init)
        {
            delayShow();
        }
        zuan1.SetActive(false);
        rmb.SetActive(true);
        prizeTxt.text = info.rmb + "";
        useBtn.SetActive(true);
    }

    public void show(mall info) 
    {
        _info = info;
        nameTxt.text = info.name;
        descTxt.text = info.des;
        ItemInfo item = ResInfo.str2item(info.buy_value);
        box.spriteName = ItemConstants.getBoxNameByQuality(item.baseInfo.appraise);
        Res.showItemIcon(icon, item);

        // The special badge is shown only when sp_icon is non-empty, and it uses that sprite name.
        if (!string.IsNullOrEmpty(info.sp_icon))
        {
            newIcon.gameObject.SetActive(true);
            newIcon.spriteName = info.sp_icon;
        }
        else
        {
            newIcon.gameObject.SetActive(false);
        }
        if (info.buy_max > 0 && Data.mall.Init)
        {
            delayShow();
        }
        useBtn.SetActive(true);
        zuan1.SetActive(true);
        ResInfo res = ResInfo.str2info(info.buy_money);
        // The price shown is the amount parsed from buy_money; the RMB marker stays as the prefab
        // left it.
        prizeTxt.text = res.num + "";
    }

    public void delayShow()
    {
        UIButton btn = useBtn.GetComponent<UIButton>();
        int countLeft = 0;
        if (_info != null)
        {
            // Remaining purchases are the cap minus the recorded buy count: with buy_max 3 and 1
            // bought, 2 remain and the button stays enabled; with 3 bought, 0 remain, the sold-out
            // text is shown and the button is disabled.
            countLeft = _info.buy_max - Data.mall.getBuyCount(_info.id);
            if (_info.buy_max > 0)
            {
                limitSign.SetActive(true);
                if (countLeft > 0)
                {
                    limitTxt.text = string.Format(Manager.Language.GetString("ActivityScrollItem.limitTxt"), countLeft);
                }
                else
                {
                    limitTxt.text = Manager.Language.GetString("ActivityScrollItem.limitTxt1");
                }
                btn.isEnabled = countLeft > 0;
            }
        }
        else if (_dinfo != null)
        {
            // Deposits use their own sold-out string, limitTxt2, in place of limitTxt1.
            limitSign.SetActive(_dinfo.buy_max > 0);
            countLeft = _dinfo.buy_max - Data.mall.getBuyCount(_dinfo.id);
            if (_dinfo.buy_max > 0)
            {
                limitSign.SetActive(true);
                if (countLeft > 0)
                {
                    limitTxt.text = string.Format(Manager.Language.GetString("ActivityScrollItem.limitTxt"), countLeft);
                }
                else
                {
                    limitTxt.text = Manager.Language.GetString("ActivityScrollItem.limitTxt2");
                }
                btn.isEnabled = countLeft > 0;
            }
        }
    }
   
}
