/*
 * Shows one gift exchange entry: its reward item, extra item, the exchanges left and the cost, and
 * asks the server to perform the exchange after a confirm dialog. show stores the entry, and the
 * click handler reads its id and cost from there, so show must run before a click can work.
 */
using UnityEngine;
using LitJson;

public class KnightWarRewardItem : BaseMonoBehaviour
{
    public ItemBox resBox;
    public UILabel descTxt;
    public UILabel restTxt;
    public UIButton exchangeBtn;
    public UILabel exchangeTxt;

    private KingWarData.GiftExchangeInfo _info;

    private void Awake()
    {
        UIEventListener.Get(exchangeBtn.gameObject).onClick = onClick;
    }

    private void onClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        if (go == exchangeBtn.gameObject)
        {
            // The dialog text shows the cost count parsed from req. The exchange request is sent
            // only when the dialog is confirmed, and if the check box is ticked the tip is
            // recorded through Data.addDiamondsTip.
            DiamondsDialog.show(
                Manager.Language.GetString("DialogDefaultTitle", ""),
                string.Format(Manager.Language.GetString("KnightWarRewardItem.Format", ""), ResInfo.str2item(_info.req).num),
                Data.checkDiamondsTip(DiamondsTip.KingWarGoldExchange),
                (bool boo, bool check) =>
                {
                    if (boo)
                    {
                        JsonData param = new JsonData();
                        param["id"] = _info.id;
                        Socket.Send(CMD.KingWar_goldExchange, param, null);
                        if (check)
                        {
                            Data.addDiamondsTip(DiamondsTip.KingWarGoldExchange);
                        }
                    }
                },
                null);
        }
    }

    public void show(KingWarData.GiftExchangeInfo info)
    {
        _info = info;
        gameObject.SetActive(true);
        gameObject.name = string.Format("item{0}", info.id);
        ItemInfo resItem = ResInfo.str2item(info.res);
        ItemInfo extraItem = ResInfo.str2item(info.res_extra);
        ItemInfo costItem = ResInfo.str2item(info.req);
        resBox.show(resItem, true);
        descTxt.text = string.Format(Manager.Language.GetString("KnightWarRewardItem.descTxt", ""),
            StringUtil.formatCount(resItem.num), resItem.baseInfo.name, StringUtil.formatCount(extraItem.num), extraItem.baseInfo.name);
        // rest is the number of exchanges left, max minus num. For example, max 5 and num 5 give
        // 0, which colors the count red and disables the exchange button.
        int rest = info.max - info.num;
        restTxt.text = string.Format(Manager.Language.GetString("KnightWarRewardItem.restTxt", ""),
            rest == 0 ? "[FF0000]" : "[00FF00]", rest, info.max);
        exchangeTxt.text = StringUtil.formatCount(costItem.num);
        exchangeBtn.isEnabled = rest != 0;
    }
}
