/*
 * Lists the world-war items on page 2, each with the count the player holds in the bag. Every
 * enable refreshes Data.worldWar.itemList through initItemList and then runs show, which rebuilds
 * the scroll view from that list. The close button only hides the panel.
 */
using System.Collections.Generic;
using UnityEngine;

public class WorldWarStatePanel : BaseMonoBehaviour
{
    private GameObject closeBtn;
    private UILabel timeTxt;
    private UILabel titleTxt;
    private UIProgressBar progress;
    private WorldWarMarchScrollView scrollView;

    private bool initAwake;

    private void Awake()
    {
        if (initAwake)
            return;
        InitPanel();
        initAwake = true;
    }

    private void InitPanel()
    {
        closeBtn = transform.FindChild("closeBtn").gameObject;
        timeTxt = transform.FindChild("progress/timeTxt").GetComponent<UILabel>();
        titleTxt = transform.FindChild("titleTxt").GetComponent<UILabel>();
        progress = transform.Find("progress").GetComponent<UIProgressBar>();
        scrollView = transform.Find("Scroll View").GetComponent<WorldWarMarchScrollView>();

        UIEventListener.Get(closeBtn).onClick = onMouseClick;
    }

    void onMouseClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);

        if (go == closeBtn)
        {
            gameObject.SetActive(false);
        }
    }

    public void OnEnable()
    {
        // The list is refreshed before show so that the filter below reads current items.
        Data.worldWar.initItemList();
        show();
    }

    public void OnDisable()
    {
    }

    public void show()
    {
        if (!initAwake)
            Awake();

        // If the panel was inactive, this activation fires OnEnable, which refreshes the list and
        // runs show once before this call goes on to rebuild again.
        gameObject.SetActive(true);

        List<ItemInfo> list = new List<ItemInfo>();
        for (int i = 0; i < Data.worldWar.itemList.Count; i++)
        {
            if (Data.worldWar.itemList[i].baseInfo.wow_item_page == 2)
            {
                list.Add(Data.worldWar.itemList[i]);
            }
        }

        scrollView.removeItems();

        for (int i = 0; i < list.Count; i++)
        {
            // Each row is added with type 5 and the bag count converted to int.
            scrollView.addItem(list[i], 5, System.Convert.ToInt32(Data.bag.getItemCount(list[i].sysid)));
        }

        scrollView.Reposition();
    }
}
