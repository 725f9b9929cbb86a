/*
 * A list row for the guide activity that shows either a navigation entry (type 1) or a limited
 * purchase entry (type 2), depending on what show is given. Awake finds the button labels,
 * localises them and routes both buttons to onClick. For type 2, show registers two socket
 * callbacks and sends a remaining-count query. Both replies refresh the remaining-count label and
 * the buy button's enabled state, and OnDisable removes the callbacks. show must run before any
 * click or reply, because those paths read the stored act_guide.
 */
using UnityEngine;
using LitJson;
/// <summary>
/// 奇遇指南:模块的选项，如:上阵指南 阵容指南，形象指南
/// </summary>
public class AdventureGuideItem : BaseMonoBehaviour {
    #region 1.GameObject/Transform...
    //购买
    public GameObject buy;
    public GameObject guide;
    public GameObject goBtn;
    public UISprite icon;
    public Transform grid;
    public ItemBox itemBox;
    public GameObject buyBtn;
    
	/// <summary>
	/// Set only by show; onClick and both reply handlers read its guide_menu, id, req and limit.
	/// </summary>
	private act_guide _info;
    public UILabel limitTxt;
    public UILabel prePriceTxt;
    public UILabel nowPriceTxt;
    public UILabel descTxt;
    public UILabel levelTxt;
    public UILabel titleTxt;

    #endregion
    /// <summary>
    /// Found by child path in InitPanel rather than assigned in the inspector, so the prefab must
    /// keep the paths guide/goBtn/Label, buy/Label and buy/buyBtn/Label.
    /// </summary>
    private UILabel goTxt;
    private UILabel consumecolorTxt;
    private UILabel buyTxt;
    private void InitPanel()
    {
        goTxt = transform.FindChild("guide/goBtn/Label").GetComponent<UILabel>();
        consumecolorTxt = transform.FindChild("buy/Label").GetComponent<UILabel>();
        buyTxt = transform.FindChild("buy/buyBtn/Label").GetComponent<UILabel>();
        InitDefaultUIlabel();
    }
    private void InitDefaultUIlabel()
    {
        goTxt.text = Manager.Language.GetString("BtnGoto");
        consumecolorTxt.text = Manager.Language.GetString("AdventureGuidePanel.consumecolorTxt");
        buyTxt.text = Manager.Language.GetString("BtnBuy");
    }

    public void Awake() {
        InitPanel();
        // Both buttons share one handler, which tells them apart by reference comparison.
        UIEventListener.Get(goBtn).onClick = onClick;
        UIEventListener.Get(buyBtn).onClick = onClick;
    }

    public void onClick(GameObject go) {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        if(go == goBtn) {
            // Navigation happens only when a menu is set and it is not the chat panel; the panels
            // are hidden only when showPanelByMenu returns true.
            if(!string.IsNullOrEmpty(_info.guide_menu)){
                if(_info.guide_menu != IndexPanel.Menu.ChatPanel.ToString()){
                    if(main.indexPanel.showPanelByMenu(_info.guide_menu)) {
                        // hideMergePanel1 is skipped when the current panel is the one named
                        // MergePanel1.
                        if(main.nowPanel.name != "MergePanel1"){
                            main.hideMergePanel1();
                        }
                        main.hideMergyGuidePanel();
                        main.hideAdventureGuidePanel();
                    }
                }
            }
        } else if(go == buyBtn) {
            // The price in the dialog is the num of the item parsed from req, the same value shown
            // in nowPriceTxt. On confirm the purchase is sent, and the ActGuideBuy tip is recorded
            // only if the dialog's check flag was set.
            DiamondsDialog.show(Manager.Language.GetString("DialogDefaultTitle"),string.Format(Manager.Language.GetString("AdventureGuideItem.DiamondsDialog"),ResInfo.str2item(_info.req).num),Data.checkDiamondsTip(DiamondsTip.ActGuideBuy),(isOk, check) => {
                if(isOk){
                    JsonData data = new JsonData();
                    data["data"] = _info.id;
                    // No callback is passed here; the reply reaches onBuyBack, which show
                    // registered.
                    Socket.Send(CMD.RoleMerge_composebuy,data,null);
                    if(check){
                        Data.addDiamondsTip(DiamondsTip.ActGuideBuy);
                    }
                }
            },null);
        }
    }

    public void OnEnable() {
        
    }
    /// <summary>
    /// Removes the callbacks that show added; OnEnable does not re-add them, so replies are ignored
    /// until show runs again.
    /// </summary>
    public void OnDisable() {
        if (Socket)
        {
            Socket.removeCallBack(CMD.RoleMerge_composebuynum,onBuyNumeBack);
            Socket.removeCallBack(CMD.RoleMerge_composebuy,onBuyBack);
        }
    }
    private void onBuyNumeBack(JsonData msg) {
        
        // The reply's num is the count already bought. Example: limit 5 and num 3 show 2 and
        // enable the button; num 5 or more shows 0 and disables it.
        int count = (int)msg["data"]["num"];
        if(_info.limit - count > 0){
            limitTxt.text = string.Format(Manager.Language.GetString("AdventureGuideItem.limitTxt"),_info.limit - count);
            buyBtn.GetComponent<UIButton>().isEnabled = true;
        } else {
            limitTxt.text = string.Format(Manager.Language.GetString("AdventureGuideItem.limitTxt"),0);
            buyBtn.GetComponent<UIButton>().isEnabled = false;
        }
    }
    private void onBuyBack(JsonData msg) {
        // Same rule as onBuyNumeBack, applied to the count returned after a purchase.
        int count = (int)msg["data"]["num"];
        if(_info.limit - count > 0){
            limitTxt.text = string.Format(Manager.Language.GetString("AdventureGuideItem.limitTxt"),_info.limit - count);
            buyBtn.GetComponent<UIButton>().isEnabled = true;
        } else {
            limitTxt.text = string.Format(Manager.Language.GetString("AdventureGuideItem.limitTxt"),0);
            buyBtn.GetComponent<UIButton>().isEnabled = false;
        }
    }

    public void show(act_guide info) {
		_info = info;
        // 上阵子菜单
        if (info.type == 1)
        {
            guide.SetActive(true);
            buy.SetActive(false);
            descTxt.text = info.desc;
            titleTxt.text = info.name;
            icon.spriteName = info.icon;
            // Star i is mapped to the child named star(6 - i). With 5 children and star_num 3,
            // star5, star4 and star3 are shown and star2 and star1 are hidden.
            for (int i = 1; i <= grid.childCount; i++)
            {
                if (i <= info.star_num)
                {
                    grid.FindChild("star" + (6 - i)).gameObject.SetActive(true);
                }
                else
                {
                    grid.FindChild("star" + (6 - i)).gameObject.SetActive(false);
                }
            }
            // Below open_level the go button is replaced by a label naming the required level.
            if (Data.role.level < info.open_level)
            {
                goBtn.SetActive(false);
                levelTxt.gameObject.SetActive(true);
                levelTxt.text = string.Format(Manager.Language.GetString("AdventureGuideItem.levelTxt") ,info.open_level);
            }
            else
            {
                goBtn.SetActive(true);
                levelTxt.gameObject.SetActive(false);
            }
            // An empty guide_menu hides the go button even when the level is met, matching the
            // check in onClick.
            if (string.IsNullOrEmpty(info.guide_menu))
            {
                goBtn.SetActive(false);
            }
        }
        // 购买子菜单
        else if (info.type == 2)
        {
            guide.SetActive(false);
            buy.SetActive(true);
            ItemInfo itemInfo = ResInfo.str2item(info.res);
            itemBox.show(itemInfo, true);
            itemBox.transform.Find("nameTxt").GetComponent<UILabel>().text = ItemConstants.getColorNameByQuality(itemInfo);
            // The old price is req_show_num; the current price is the num of the item parsed from
            // req.
            prePriceTxt.text = info.req_show_num.ToString();
            nowPriceTxt.text = ResInfo.str2item(info.req).num.ToString();
            // 发送剩余个数查询协议
            if (Socket)
            {
                // The callbacks are added on every type 2 show and removed in OnDisable.
                Socket.addCallBack(CMD.RoleMerge_composebuynum, onBuyNumeBack);
                Socket.addCallBack(CMD.RoleMerge_composebuy, onBuyBack);
            }
            var data = new JsonData();
            // The count query sends the id under the key "id", while the purchase in onClick sends
            // it under "data".
            data["id"] = info.id;
            Socket.Send(CMD.RoleMerge_composebuynum, data,null);
        }
    }
}
