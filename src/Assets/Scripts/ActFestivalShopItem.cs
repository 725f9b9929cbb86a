/*
 * Shows one row of the festival exchange shop. show fills the row from an ActFestivalShopDetail:
 * the required and rewarded items, a discount sign, the remaining-count text and the button state.
 * Pressing exchange asks for confirmation in a DiamondsDialog and, only if the player confirms,
 * sends ActFestival_exchange with the row's id. ActFestivalShopPanel handles the reply and calls
 * show again with the updated counts.
 */
using UnityEngine;
using LitJson;

public class ActFestivalShopItem : BaseMonoBehaviour {
    public UILabel titleTxt;
    public UILabel countTxt;
    public UILabel exchangeTxt;
    public UIButton exchangeBtn;
    public ItemBox itemBox1;
    public ItemBox itemBox2;
    public UISprite discountSign;
    public UILabel txtTxt;

    /// <summary>
    /// Set by show. onClick reads its id and req, so show must run before the button is used.
    /// </summary>
    public ActivityData.ActFestivalShopDetail _info;

    void Awake () {
        // Overwrites the public txtTxt with the button's child named txt.
        txtTxt = exchangeBtn.transform.FindChild("txt").GetComponent<UILabel>();
        txtTxt.text = Manager.Language.GetString("Arena2Panel.scoreBtnTxt");
        UIEventListener.Get(exchangeBtn.gameObject).onClick = onClick;
    }

    void onClick (GameObject go) {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        if(go == exchangeBtn.gameObject){
            // The message is filled with the required item's count and then its name twice; all
            // three values come from parsing _info.req.
            DiamondsDialog.show(Manager.Language.GetString("DialogDefaultTitle"),
                            string.Format(Manager.Language.GetString("ActGoldExchangeItem.DiamondsDialog"),ResInfo.str2item(_info.req).num,ResInfo.str2item(_info.req).baseInfo.name,ResInfo.str2item(_info.req).baseInfo.name),
                            Data.checkDiamondsTip(DiamondsTip.ActGoldSignExchange),
                            (boo,check) => {
                                // boo is the confirm result. When check is also true, the tip key
                                // is recorded through Data.addDiamondsTip, and
                                // Data.checkDiamondsTip for that key is what the dialog receives
                                // next time.
                                if(boo){
                                    JsonData sendData = new JsonData();
                                    sendData["id"] = _info.id;
                                    Socket.Send(CMD.ActFestival_exchange,sendData);
                                    if(check){
                                        Data.addDiamondsTip(DiamondsTip.ActGoldSignExchange);
                                    }
                                }
                            });
        }
    }

    public void show(ActivityData.ActFestivalShopDetail info){
        _info = info;
        gameObject.SetActive(true);
        titleTxt.text = info.desc;
        exchangeTxt.text = string.Format(Manager.Language.GetString("ActGoldExchangeItem.exchangeTxt"),info.total);
        // A discount from 1 to 9 picks a sprite named after the value, so 8 gives "8z". A discount
        // of 0 or above 9 hides the sign.
        if(info.discount == 0 || info.discount>9){
            discountSign.gameObject.SetActive(false);
        }else{
            discountSign.spriteName = string.Format("{0}z",info.discount);
        }
        ItemInfo reqItem = ResInfo.str2item(info.req);
        ItemInfo resItem = ResInfo.str2item(info.res);
        itemBox1.show(reqItem,true);
        itemBox2.show(resItem,true);
        // The color tag is red once the limit is reached and green otherwise. With max 5 and num
        // 2, the text receives green, 3 and 5.
        countTxt.text = string.Format(Manager.Language.GetString("ActGoldExchangeItem.countTxt"),
                                       info.num >= info.max ? "[FF0000]" : "[00FF00]",info.max-info.num,info.max);
        // The button stays usable only while num is below max, so num 5 of max 5 disables it.
        exchangeBtn.isEnabled = info.num < info.max;
    }
}
