/*
 * Shows four festival gift tiers, indexed 0 to 3. Each tier has a row of reward boxes, a claim
 * button, a recharge button and a claimed label, and the panel also shows the pray_ticket and
 * clover counts from the bag. show draws every tier from Data.activity.actFestival.gift: giftList
 * gives each tier's reward string, and doneList and cardList decide which control is visible. A
 * claim click sends ActFestival_giftres with the tier index. The reply handler, registered only
 * while the panel is enabled, marks that tier done and redraws just that tier, and closing hands
 * control back to the owning ActFestivalPanel.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;

public class ActFestivalGiftPanel : BaseMonoBehaviour {

    private UILabel titleTxt;
    private GameObject closeBtn;
    private UILabel prayTxt;
    private UILabel exchangeTxt;
    
    /// <summary>
    /// Each tier uses the same seven references, and the digit suffix is the tier index plus one,
    /// so Grid3, getBtn3 and getedTxt3 belong to tier 2.
    /// </summary>
    private Transform Grid1;
    private List<ItemBox> boxList1;
    private GameObject getBtn1;
    private GameObject rechargeBtn1;
    private UILabel rechargeBtTxt1;
    private UILabel getedTxt1;
    private UILabel getBtTxt1;

    private Transform Grid2;
    private List<ItemBox> boxList2;
    private GameObject getBtn2;
    private GameObject rechargeBtn2;
    private UILabel rechargeBtTxt2;
    private UILabel getedTxt2;
    private UILabel getBtTxt2;

    private Transform Grid3;
    private List<ItemBox> boxList3;
    private GameObject getBtn3;
    private GameObject rechargeBtn3;
    private UILabel rechargeBtTxt3;
    private UILabel getedTxt3;
    private UILabel getBtTxt3;

    private Transform Grid4;
    private List<ItemBox> boxList4;
    private GameObject getBtn4;
    private GameObject rechargeBtn4;
    private UILabel rechargeBtTxt4;
    private UILabel getedTxt4;
    private UILabel getBtTxt4;

    private UILabel qipaoTxt;
    private UILabel titleTxt1;
    private UILabel titleTxt2;
    private UILabel titleTxt3;
    private UILabel titleTxt4;

    /// <summary>
    /// Assigned outside this script; the close button calls its show, so it must be set before the
    /// panel can be closed.
    /// </summary>
    public ActFestivalPanel festivalPanel;

    void Awake () {
        InitPanel();
    }

    /// <summary>
    /// Resolves every child by a fixed hierarchy path. If a path is missing, FindChild returns null
    /// and the following .gameObject or GetComponent call throws, so renaming a child in the prefab
    /// requires changing the string here too.
    /// </summary>
    void InitPanel () {
        titleTxt = transform.FindChild("titleTxt").GetComponent<UILabel>();
        closeBtn = transform.FindChild("closeBtn").gameObject;
        prayTxt = transform.FindChild("prayTxt").GetComponent<UILabel>();
        exchangeTxt = transform.FindChild("exchangeTxt").GetComponent<UILabel>();
        
        Grid1 = transform.FindChild("item1/Grid1");
        getBtn1 = transform.FindChild("item1/getBtn1").gameObject;
        rechargeBtn1 = transform.FindChild("item1/rechargeBtn1").gameObject;
        rechargeBtTxt1 = transform.FindChild("item1/rechargeBtn1/rechargeBtTxt1").GetComponent<UILabel>();
        getedTxt1 = transform.FindChild("item1/getedTxt1").GetComponent<UILabel>();
        getBtTxt1 = transform.FindChild("item1/getBtn1/getBtTxt1").GetComponent<UILabel>();
        
        Grid2 = transform.FindChild("item2/Grid2");
        getBtn2 = transform.FindChild("item2/getBtn2").gameObject;
        rechargeBtn2 = transform.FindChild("item2/rechargeBtn2").gameObject;
        rechargeBtTxt2 = transform.FindChild("item2/rechargeBtn2/rechargeBtTxt2").GetComponent<UILabel>();
        getedTxt2 = transform.FindChild("item2/getedTxt2").GetComponent<UILabel>();
        getBtTxt2 = transform.FindChild("item2/getBtn2/getBtTxt2").GetComponent<UILabel>();

        Grid3 = transform.FindChild("item3/Grid3");
        getBtn3 = transform.FindChild("item3/getBtn3").gameObject;
        rechargeBtn3 = transform.FindChild("item3/rechargeBtn3").gameObject;
        rechargeBtTxt3 = transform.FindChild("item3/rechargeBtn3/rechargeBtTxt3").GetComponent<UILabel>();
        getedTxt3 = transform.FindChild("item3/getedTxt3").GetComponent<UILabel>();
        getBtTxt3 = transform.FindChild("item3/getBtn3/getBtTxt3").GetComponent<UILabel>();

        Grid4 = transform.FindChild("item4/Grid4");
        getBtn4 = transform.FindChild("item4/getBtn4").gameObject;
        rechargeBtn4 = transform.FindChild("item4/rechargeBtn4").gameObject;
        rechargeBtTxt4 = transform.FindChild("item4/rechargeBtn4/rechargeBtTxt4").GetComponent<UILabel>();
        getedTxt4 = transform.FindChild("item4/getedTxt4").GetComponent<UILabel>();
        getBtTxt4 = transform.FindChild("item4/getBtn4/getBtTxt4").GetComponent<UILabel>();

        qipaoTxt = transform.FindChild("qipaoTxt").GetComponent<UILabel>();

        titleTxt1 = transform.FindChild("item1/titleTxt1").GetComponent<UILabel>();
        titleTxt2 = transform.FindChild("item2/titleTxt2").GetComponent<UILabel>();
        titleTxt3 = transform.FindChild("item3/titleTxt3").GetComponent<UILabel>();
        titleTxt4 = transform.FindChild("item4/titleTxt4").GetComponent<UILabel>();

        // Labels are localized once here, and all four rows share the same get, recharge and
        // claimed keys.
        getBtTxt1.text = Manager.Language.GetString("BtnGet");
        getBtTxt2.text = Manager.Language.GetString("BtnGet");
        getBtTxt3.text = Manager.Language.GetString("BtnGet");
        getBtTxt4.text = Manager.Language.GetString("BtnGet");

        rechargeBtTxt1.text = Manager.Language.GetString("ActFestivalGiftPanel.rechargeBtTxt1");
        rechargeBtTxt2.text = Manager.Language.GetString("ActFestivalGiftPanel.rechargeBtTxt1");
        rechargeBtTxt3.text = Manager.Language.GetString("ActFestivalGiftPanel.rechargeBtTxt1");
        rechargeBtTxt4.text = Manager.Language.GetString("ActFestivalGiftPanel.rechargeBtTxt1");
        
        getedTxt1.text = Manager.Language.GetString("BtnGeted");
        getedTxt2.text = Manager.Language.GetString("BtnGeted");
        getedTxt3.text = Manager.Language.GetString("BtnGeted");
        getedTxt4.text = Manager.Language.GetString("BtnGeted");

        qipaoTxt.text = Manager.Language.GetString("ActFestivalGiftPanel.qipaoTxt");
        
        titleTxt1.text = Manager.Language.GetString("ActFestivalPanel.gifBtTxt");
        titleTxt2.text = Manager.Language.GetString("ActFestivalGiftPanel.titleTxt2");
        titleTxt3.text = Manager.Language.GetString("ActFestivalGiftPanel.titleTxt3");
        titleTxt4.text = Manager.Language.GetString("ActFestivalGiftPanel.titleTxt4");

        titleTxt.text = Manager.Language.GetString("ActFestivalPanel.gifBtTxt");

        // Boxes are looked up by the names ItemBox1 through ItemBoxN, where N is the grid's child
        // count, so a grid's children must be numbered from 1 without gaps. A grid with three
        // children yields three boxes, in that order.
        boxList1 = new List<ItemBox>();
        for(int i=0;i<Grid1.childCount;i++){
            ItemBox box = Grid1.FindChild(string.Format("ItemBox{0}",i+1)).GetComponent<ItemBox>();
            boxList1.Add(box);
        }
        boxList2 = new List<ItemBox>();
        for(int i=0;i<Grid2.childCount;i++){
            ItemBox box = Grid2.FindChild(string.Format("ItemBox{0}",i+1)).GetComponent<ItemBox>();
            boxList2.Add(box);
        }
        boxList3 = new List<ItemBox>();
        for(int i=0;i<Grid3.childCount;i++){
            ItemBox box = Grid3.FindChild(string.Format("ItemBox{0}",i+1)).GetComponent<ItemBox>();
            boxList3.Add(box);
        }
        boxList4 = new List<ItemBox>();
        for(int i=0;i<Grid4.childCount;i++){
            ItemBox box = Grid4.FindChild(string.Format("ItemBox{0}",i+1)).GetComponent<ItemBox>();
            boxList4.Add(box);
        }
        // One handler serves all nine buttons and tells them apart by comparing the clicked object
        // with the stored references.
        UIEventListener.Get(closeBtn).onClick = onMouseClick;
        UIEventListener.Get(getBtn1).onClick = onMouseClick;
        UIEventListener.Get(getBtn2).onClick = onMouseClick;
        UIEventListener.Get(getBtn3).onClick = onMouseClick;
        UIEventListener.Get(getBtn4).onClick = onMouseClick;
        UIEventListener.Get(rechargeBtn1).onClick = onMouseClick;
        UIEventListener.Get(rechargeBtn2).onClick = onMouseClick;
        UIEventListener.Get(rechargeBtn3).onClick = onMouseClick;
        UIEventListener.Get(rechargeBtn4).onClick = onMouseClick;
    }

    void onMouseClick (GameObject go) {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        // Closing only deactivates this panel; the festival panel's show then brings its main view
        // back.
        if (go == closeBtn) {
            this.gameObject.SetActive(false);
            festivalPanel.show();
        }else if(go == getBtn1){
            JsonData sendData = new JsonData();
            sendData["type"] = 0;
            Socket.Send(CMD.ActFestival_giftres,sendData);
        }else if(go == getBtn2){
            JsonData sendData = new JsonData();
            sendData["type"] = 1;
            Socket.Send(CMD.ActFestival_giftres,sendData);
        }else if(go == getBtn3){
            JsonData sendData = new JsonData();
            sendData["type"] = 2;
            Socket.Send(CMD.ActFestival_giftres,sendData);
        }else if(go == getBtn4){
            JsonData sendData = new JsonData();
            sendData["type"] = 3;
            Socket.Send(CMD.ActFestival_giftres,sendData);
        }else if(go == rechargeBtn1 || go == rechargeBtn2 || go == rechargeBtn3 || go == rechargeBtn4){
            BaseMonoBehaviour.main.hideActFestivalPanel();
            BaseMonoBehaviour.main.showRechargePanel();
        }
    }

    /// <summary>
    /// The reply callback is attached only while the panel is enabled and detached again in
    /// OnDisable, so a giftres reply that arrives while this panel is hidden is not handled by it.
    /// </summary>
    public void OnEnable(){
        if(Socket){
            Socket.addCallBack(CMD.ActFestival_giftres,onGiftRes);
        }
    }

    public void OnDisable(){
        if(Socket){
            Socket.removeCallBack(CMD.ActFestival_giftres,onGiftRes);
        }
    }

    /// <summary>
    /// Reads the tier index echoed back in the reply. Adding it to doneList before calling showItem
    /// is what turns that tier's claim button off and its claimed label on. The two counters are
    /// then re-read from Data.bag.
    /// </summary>
    private void onGiftRes(JsonData msg){
        int type = (int)msg["data"]["type"];
        Data.activity.actFestival.gift.doneList.Add(type);
        showItem(type);
        prayTxt.text = Data.bag.getItemCount("pray_ticket").ToString();
        exchangeTxt.text = Data.bag.getItemCount("clover").ToString();
    }

    /// <summary>
    /// Activating the object first runs OnEnable, so the callback is in place before any claim can
    /// be sent. All four tiers are then redrawn from the current gift data, which
    /// ActFestivalPanel.onGift stores before calling this.
    /// </summary>
    public void show () {
        this.gameObject.SetActive(true);
        showItem(0);
        showItem(1);
        showItem(2);
        showItem(3);
        prayTxt.text = Data.bag.getItemCount("pray_ticket").ToString();
        exchangeTxt.text = Data.bag.getItemCount("clover").ToString();
    }

    /// <summary>
    /// giftList is indexed directly by type, and type must be 0 to 3. Any other value matches no
    /// branch, so no widget changes.
    /// </summary>
    private void showItem(int type){
        string gift = Data.activity.actFestival.gift.giftList[type];
        if(type == 0){
            // All boxes are hidden first, so a tier with fewer rewards than boxes keeps no stale
            // items from an earlier draw.
            for(int i=0;i<boxList1.Count;i++){
                boxList1[i].gameObject.SetActive(false);
            }
            List<ItemInfo> goodsList = ResInfo.str2itemList(gift);
            // Rewards beyond the number of boxes are dropped: five parsed items in a four-box grid
            // show only the first four.
            for(int i=0;i<goodsList.Count;i++){
                if(i<boxList1.Count){
                    boxList1[i].gameObject.SetActive(true);
                    boxList1[i].show(goodsList[i],true);
                }
            }
            // Tier 0 needs no card. Its claim button shows until the tier is in doneList, its
            // recharge button never shows, and its claimed label is always the inverse of the
            // claim button.
            getBtn1.SetActive(!Data.activity.actFestival.gift.doneList.Contains(type));
            rechargeBtn1.SetActive(false);
            getedTxt1.gameObject.SetActive(!getBtn1.activeSelf);
        }else if(type == 1){
            for(int i=0;i<boxList2.Count;i++){
                boxList2[i].gameObject.SetActive(false);
            }
            List<ItemInfo> goodsList = ResInfo.str2itemList(gift);
            for(int i=0;i<goodsList.Count;i++){
                if(i<boxList2.Count){
                    boxList2[i].gameObject.SetActive(true);
                    boxList2[i].show(goodsList[i],true);
                }
            }
            // Tiers 1 to 3 also need their index in cardList. With cardList {2} and doneList
            // empty, tier 2 shows only its claim button and tier 3 shows only its recharge button.
            // Once tier 2 is claimed, doneList {2} hides its claim button and shows its claimed
            // label.
            getBtn2.SetActive(!Data.activity.actFestival.gift.doneList.Contains(type) && Data.activity.actFestival.gift.cardList.Contains(type));
            rechargeBtn2.SetActive(!Data.activity.actFestival.gift.cardList.Contains(type));
            getedTxt2.gameObject.SetActive(Data.activity.actFestival.gift.doneList.Contains(type));
        }else if(type == 2){
            for(int i=0;i<boxList3.Count;i++){
                boxList3[i].gameObject.SetActive(false);
            }
            List<ItemInfo> goodsList = ResInfo.str2itemList(gift);
            for(int i=0;i<goodsList.Count;i++){
                if(i<boxList3.Count){
                    boxList3[i].gameObject.SetActive(true);
                    boxList3[i].show(goodsList[i],true);
                }
            }
            getBtn3.SetActive(!Data.activity.actFestival.gift.doneList.Contains(type) && Data.activity.actFestival.gift.cardList.Contains(type));
            rechargeBtn3.SetActive(!Data.activity.actFestival.gift.cardList.Contains(type));
            getedTxt3.gameObject.SetActive(Data.activity.actFestival.gift.doneList.Contains(type));
        }else if(type == 3){
            for(int i=0;i<boxList4.Count;i++){
                boxList4[i].gameObject.SetActive(false);
            }
            List<ItemInfo> goodsList = ResInfo.str2itemList(gift);
            for(int i=0;i<goodsList.Count;i++){
                if(i<boxList4.Count){
                    boxList4[i].gameObject.SetActive(true);
                    boxList4[i].show(goodsList[i],true);
                }
            }
            getBtn4.SetActive(!Data.activity.actFestival.gift.doneList.Contains(type) && Data.activity.actFestival.gift.cardList.Contains(type));
            rechargeBtn4.SetActive(!Data.activity.actFestival.gift.cardList.Contains(type));
            getedTxt4.gameObject.SetActive(Data.activity.actFestival.gift.doneList.Contains(type));
        }
    }
}
