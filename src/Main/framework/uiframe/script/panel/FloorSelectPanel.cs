/*
 * Shows dungeon floors in pages of ten using ten fixed floorItem slots. Left and right arrows move
 * the page by ten, capped by the highest reachable floor. An item click sends Rich_enter with the
 * floor id, and the reply closes the panel.
 */
using UnityEngine;
using System.Collections;

#region
using JetBrains.Annotations;
#endregion

[UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]

public class FloorSelectPanel : BaseMonoBehaviour
{
    public UnityEngine.GameObject backBtn;
    private UILabel toptitle;
    private UILabel defaultTxt;
    public UILabel title;
    public UIGrid grid;
    public UIButton leftBtn;
    public UIButton rightBtn;
    /// <summary>
    /// Count of the page currently shown; it changes only when show finds floors for the requested
    /// page.
    /// </summary>
    private int nowCount = 0;

    public void Awake()
    {
        toptitle = transform.Find("bg/top/title").GetComponent<UILabel>();
        defaultTxt= transform.Find("levelTxt").GetComponent<UILabel>();
        toptitle.text = Manager.Language.GetString("FloorSelectPanel.toptitle");
        defaultTxt.text = Manager.Language.GetString("FloorSelectPanel.defaultTxt");
        title.text = Manager.Language.GetString("FloorSelectPanel.title");
        for (var i = 0; i < 10; i++)
        {
            var item = grid.transform.Find("floorItem" + i).gameObject;
            UIEventListener.Get(item).onClick = onItemClick;
        }
        UIEventListener.Get(leftBtn.gameObject).onClick = onClick;
        UIEventListener.Get(rightBtn.gameObject).onClick = onClick;
        UIEventListener.Get(backBtn).onClick = onClick;
    }

    public void OnEnable()
    {
        if (Socket != null)
        {
            Socket.addCallBack(CMD.Rich_enter, callback);
        }
    }

    public void OnDisable()
    {
        if (Socket != null)
        {
            Socket.removeCallBack(CMD.Rich_enter, callback);            
        }
    }

    private void listCallback(LitJson.JsonData msg)
    {
    }

    private void callback(LitJson.JsonData msg)
    {
        gameObject.SetActive(false);
    }

    private void onClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        if (go == leftBtn.gameObject)
        {
            if (nowCount <= 0)
            {
                Tip.show(Manager.Language.GetString("FloorSelectPanel.onClick.tip.1"));
                return;
            }
            show(nowCount - 10);
        }
        else if (go == rightBtn.gameObject)
        {
            // The right arrow stops at the page holding maxid + 1. With maxid 14, showMaxCount is
            // (1 + 1) * 10 = 20. From nowCount 0, nextCount is 20 and allowed; from 10 it is 30
            // and rejected.
            var showMaxCount = (Mathf.FloorToInt((Data.mystery.maxid + 1) / 10f) + 1) * 10;
            var nextCount = (Mathf.FloorToInt(nowCount / 10f) + 2) * 10;
            if (nextCount > showMaxCount)
            {
                Tip.show(string.Format(Manager.Language.GetString("FloorSelectPanel.onClick.tip.2"), Data.mystery.maxid+1));
                return;
            }
            show(nowCount + 10);
        }
        else {
            gameObject.SetActive(false);
        }
    }

    private void onItemClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        var item = go.GetComponent<FloorItem>();
        // Picking the floor the player is already on just closes the panel.
        if (item.sinfo.id == Data.mystery.id)
        {
            gameObject.SetActive(false);
            return;
        }
        // Floors beyond the next unreached one are refused with a tip naming the highest allowed
        // floor.
        if (item.sinfo.id > Data.mystery.maxid + 1)
        {
            Tip.show(string.Format(Manager.Language.GetString("FloorSelectPanel.onItemClick.tip"),Data.mystery.maxid+1));
        }
        else
        {
            var data = new LitJson.JsonData();
            data["id"] = item.sinfo.id;
            Socket.Send(CMD.Rich_enter, data);
        }
    }

    public void show(int count)
    {
        gameObject.SetActive(true);
        // Upper id of the page. For count 10, this is (1 + 1) * 10 = 20, so floors 11 to 20 are
        // collected.
        var showMaxCount = (Mathf.FloorToInt(count / 10f) + 1) * 10;
        var list = Cache.DungeonList;
        var arrayList = new ArrayList();
        // Floors fill slots in the order this list enumerates them; nothing here sorts them by id.
        foreach (DictionaryEntry de in list)
        {
            var info = (dungeon) de.Value;
            if (info.id <= showMaxCount && info.id > showMaxCount - 10)
            {
                arrayList.Add(info);
            }
        }
        var tmp = arrayList;
        var itemCount = tmp.Count;

        // An empty page shows a tip and leaves nowCount and the slots as they were.
        if (itemCount == 0)
        {
            Tip.show(Manager.Language.GetString("FloorSelectPanel.show.tip"));
            return;
        }
        nowCount = count;
        if (itemCount > 0)
        {
            for (var i = 0; i < 10; i++)
            {
                var item = grid.transform.Find("floorItem" + i).gameObject;
                var floor = item.GetComponent<FloorItem>();
                // Slots beyond the number of floors found are hidden.
                if (i >= itemCount)
                {
                    item.SetActive(false);
                }
                else
                {
                    item.SetActive(true);
                    var info = (dungeon)tmp[i];
                    floor.show(info);
                }
            }
            // Repositions the grid so hidden slots leave no gaps.
            grid.Reposition();
        }
    }
}
