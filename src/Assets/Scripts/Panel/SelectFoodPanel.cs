/*
 * Lists food items in a scroll view: FoodScrollView instantiates one FoodScrollItem per ItemInfo,
 * and each item shows its bag count. SelectFoodPanel builds the two food lists once, from the
 * comma-separated ids in settings "food_big" and "food_small", each with count 1. Each show call
 * rebuilds the scroll from the list chosen by tabBtn1's toggle, then schedules showHungry every
 * second until OnDisable cancels it.
 */
using UnityEngine;
using System.Collections;
using LitJson;

public class FoodScrollItem : BaseMonoBehaviour
{
    public GameObject eatBtn;
    public GameObject buyBtn;

    public UISprite box;
    public UISprite icon;
    public UILabel nameTxt;
    public UILabel scoreTxt;
    public UILabel descTxt;

    private ItemInfo itemInfo;

    public void Awake()
    {
        UIEventListener.Get(eatBtn).onClick = onClick;
        UIEventListener.Get(buyBtn).onClick = onClick;
    }

    private void onClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.clickStone);
        // Only the eat button sends a request. It sends this item's sysid as "id".
        if (eatBtn == go)
        {
            JsonData data = new JsonData();
            data["id"] = itemInfo.sysid;
            Socket.Send(CMD.RoleExplore_eat, data);
        }
    }

    public void show(ItemInfo info)
    {
        this.itemInfo = info;
        long count = Data.bag.getItemCount(info.sysid);

        // Exactly one of the two buttons is visible: eat when the bag holds at least one, and buy
        // otherwise.
        eatBtn.SetActive(count > 0);
        buyBtn.SetActive(count <= 0);

        box.spriteName = ItemConstants.getBoxNameByQuality(info.baseInfo.appraise);
        nameTxt.text = ItemConstants.getColorNameByQuality(info) + " X "+count;
        scoreTxt.text = "饱足度 [22FF22]" + info.baseInfo.effect_base + "[-]";
        descTxt.text = info.baseInfo.desc;
        Res.showItemIcon(icon, info.baseInfo.icon + string.Empty, true);

    }
}
public class FoodScrollView : DynamicScrollView
{
    public GameObject itemObject;

    public void Start()
    {
    }

    public void OnEnable()
    {
    }

    /// <summary>
    /// Clones the item template under the grid when one is set, or else directly under the scroll.
    /// The clone must carry a FoodScrollItem component, because show is called on it straight away.
    /// </summary>
    public GameObject addItem(ItemInfo info)
    {
        GameObject nguiItemBox;
        GameObject item = this.itemObject;
        if (grid)
        {
            nguiItemBox = NGUITools.AddChild(grid.gameObject, item);
        }
        else
        {
            nguiItemBox = NGUITools.AddChild(scroll.gameObject, item);
        }

        FoodScrollItem box = nguiItemBox.GetComponent<FoodScrollItem>() as FoodScrollItem;
        box.show(info);
        return nguiItemBox;
    }
}
public class SelectFoodPanel : BaseMonoBehaviour
{
	public GameObject returnBtn;
    public GameObject tabBtn1; //大包
    public GameObject tabBtn2; //小包
    public FoodScrollView scroll;

    public UISprite hungryLine;
    public UILabel hungryTxt;   //饱足度
    public UISprite hungryFace; //表情左边(-160)--右边(160)

    private const float faceInit = -160;
    /// <summary>
    /// faceInit plus faceLen spans the face's travel: -160 + 320 = 160, which is the right edge.
    /// </summary>
    private const float faceLen = 320;

    private ArrayList bigList;
    private ArrayList smallList;

    public void Awake()
    {
        UIEventListener.Get(returnBtn).onClick = onClick;
        UIEventListener.Get(tabBtn1).onClick = onClick;
        UIEventListener.Get(tabBtn2).onClick = onClick;
    }
    void onClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        if (returnBtn == go)
        {
            main.showIndexPanel();
        }
        else if (tabBtn1 == go)
        {
            show();
        }
        else if (tabBtn2 == go)
        {
            show();
        }
    }
    public void OnEnable()
    {
        // show is skipped when no socket exists, so the lists and scroll stay as they were.
        if (Socket != null)
        {
            show();
        }
    }
    public void OnDisable()
    {
        CancelInvoke();
    }
    public void show()
    {
        // bigList doubles as a built flag, so the settings are parsed only once. Each id becomes
        // an ItemInfo with count 1.
        if (bigList == null)
        {
            setting_info big = (setting_info)Cache.SettingInfo["food_big"];
            setting_info small = (setting_info)Cache.SettingInfo["food_small"];
            bigList = new ArrayList();
            smallList = new ArrayList();
            string[] bigStr = StringUtil.Split(big.value, ",");
            for (int i = 0; i < bigStr.Length; i++)
            {
                ItemInfo info = ItemInfo.createItemInfoByBaseId(bigStr[i], 1);
                bigList.Add(info);
            }
            string[] smallStr = StringUtil.Split(small.value, ",");
            for (int i = 0; i < smallStr.Length; i++)
            {
                ItemInfo info = ItemInfo.createItemInfoByBaseId(smallStr[i], 1);
                smallList.Add(info);
            }
        }
        bool isBig = tabBtn1.GetComponent<UIToggle>().value;
        ArrayList showList;
        if (isBig)
        {
            showList = bigList;
        }
        else
        {
            showList = smallList;
        }

        gameObject.SetActive(true);
        int count = showList.Count;
        // Old entries are removed before the chosen list is added, and Reposition then lays out
        // the new set.
        scroll.removeItems();
        for (int i = 0; i < count; i++)
        {
            scroll.addItem((ItemInfo)showList[i]);
        }
        scroll.Reposition();
        showHungry();
        this.InvokeRepeating("showHungry", 1, 1);
    }


    private void showHungry()
    {
    }
}
