/*
 * Lists the festival exchange offers and keeps them current. show rebuilds the scroll view from
 * Data.activity.actFestival.shop.shopList and keeps one row component per offer in itemList.
 * onExchange, registered only while the panel is enabled, matches the reply's id against those
 * rows, bumps that offer's counters and redraws the row. Both paths then refresh the pray_ticket
 * and clover counts.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;

public class ActFestivalShopPanel : BaseMonoBehaviour {
    
    private GameObject closeBtn;
    public ActFestivalShopScrollView scrollView;
    private List<ActFestivalShopItem> itemList;
    
    private UILabel titleTxt;
    private UILabel exchangeTxt;
    private UILabel prayTxt;

    public ActFestivalPanel festivalPanel;

    void Awake () {
        closeBtn = transform.FindChild("closeBtn").gameObject;
        exchangeTxt = transform.FindChild("exchangeTxt").GetComponent<UILabel>();
        prayTxt = transform.FindChild("prayTxt").GetComponent<UILabel>();
        titleTxt = transform.FindChild("titleTxt").GetComponent<UILabel>();
        titleTxt.text = Manager.Language.GetString("Exchange Gifts");
        UIEventListener.Get(closeBtn).onClick = onClick;
    }

    void onClick (GameObject go) {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        if (go == closeBtn) {
            this.gameObject.SetActive(false);
            festivalPanel.show();
        }
    }

    /// <summary>
    /// Without a Socket, the panel deactivates itself right away.
    /// </summary>
    void OnEnable () {
        if (Socket) {
            Socket.addCallBack(CMD.ActFestival_exchange, onExchange);
        }else{
            this.gameObject.SetActive(false);
        }
    }

    void OnDisable () {
        if (Socket) {
            Socket.removeCallBack(CMD.ActFestival_exchange, onExchange);
        }
    }

    /// <summary>
    /// Relies on the itemList built by show. An id that matches no row changes nothing but still
    /// refreshes the counts. Example: a row at num 4 of max 5 becomes 5 of 5, turns red and has its
    /// button disabled.
    /// </summary>
    private void onExchange(JsonData msg){
        int id = (int)msg["data"]["id"];
        for(int i=0;i<itemList.Count;i++){
            ActivityData.ActFestivalShopDetail info = itemList[i]._info;
            if(info.id == id){
                info.total++;
                info.num++;
                itemList[i].show(info);
                break;
            }
        }
        prayTxt.text = Data.bag.getItemCount("pray_ticket").ToString();
        exchangeTxt.text = Data.bag.getItemCount("clover").ToString();
    }

    /// <summary>
    /// itemList is replaced and the scroll view's removeItems is called before the rows are added
    /// again.
    /// </summary>
    public void show () {
        this.gameObject.SetActive(true);
        itemList = new List<ActFestivalShopItem>();
        scrollView.removeItems();
        for(int i=0;i<Data.activity.actFestival.shop.shopList.Count;i++){
            ActivityData.ActFestivalShopDetail info = Data.activity.actFestival.shop.shopList[i];
            GameObject go = scrollView.addItem(info);
            itemList.Add(go.GetComponent<ActFestivalShopItem>());
        }
        scrollView.Reposition();
        prayTxt.text = Data.bag.getItemCount("pray_ticket").ToString();
        exchangeTxt.text = Data.bag.getItemCount("clover").ToString();
    }
}
