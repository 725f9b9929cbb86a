/*
 * Shows the glory shop. show() rebuilds the item list from Data.arena.shopList. A click on an item
 * records that item in exchangeItem and sends Arena_exchange. The reply, handled while the panel
 * is enabled, raises that item's exchange count and redraws every item, because the spent glory
 * changes which items are affordable.
 */
using UnityEngine;
using LitJson;

public class Arena2ShopPanel : BaseMonoBehaviour
{
    public Arena2ShopScrollView scrollView;
    //等待兑换的item
    public Arena2ShopItem exchangeItem;
    public Transform Grid;
    public GameObject closeBtn;
    public UILabel honerTxt;

    void Awake()
    {
        UIEventListener.Get(closeBtn).onClick = onClick;
    }

    void onClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        if (go == closeBtn)
        {
            this.gameObject.SetActive(false);
        }
    }

    void OnEnable()
    {
        if (Socket)
        {
            Socket.addCallBack(CMD.Arena_exchange, onExchange);
        }
    }

    void OnDisable()
    {
        if (Socket)
        {
            Socket.removeCallBack(CMD.Arena_exchange, onExchange);
        }
    }
    /// <summary>
    /// exchangeItem must have been set by the clicked item before its request was sent. All grid
    /// children are redrawn so that their affordability matches the new glory.
    /// </summary>
    void onExchange(JsonData msg)
    {
        exchangeItem._info.num++;
        honerTxt.text = StringUtil.formatCount(Data.role.arena_glory);
        for (int i = 0; i < Grid.childCount; i++)
        {
            Arena2ShopItem item = Grid.GetChild(i).GetComponent<Arena2ShopItem>();
            item.show(item._info);
        }
    }

    /// <summary>
    /// Clears the old items before adding one per shop entry, then repositions the list.
    /// </summary>
    public void show()
    {
        this.gameObject.SetActive(true);
        honerTxt.text = StringUtil.formatCount(Data.role.arena_glory);
        scrollView.removeItems();
        for(int i=0;i<Data.arena.shopList.Count;i++) {
            ArenaData.ShopList shop = Data.arena.shopList[i];
            scrollView.addItem(shop);
        }
        scrollView.Reposition();
    }
}
