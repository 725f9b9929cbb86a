/*
 * Panel listing every land in the war. Awake clones one row per cached land from a template. Each
 * time the panel is enabled it requests the war list. The reply stores the player's rank and the
 * land list, then fills the rows in order. The person button swaps to the grade ranking panel.
 */
using System.Collections.Generic;
using DG.Tweening;
using LitJson;
using UnityEngine;

public class LandWarListPanel2 : BaseMonoBehaviour
{
    public GameObject itemObj;
    public GameObject closeBtn;
    public GameObject personBtn;
    public UIGrid grid;
    List<LandWarListItem2> itemList;

    int rank;
    public UILabel rankTxt;
	UILabel rankingTxt;
	UILabel myrankingTxt;
	UILabel listTxt;
	UILabel gotoTxt;
	UILabel tipTxt;
	public void Awake()
    {
		rankingTxt=transform.FindChild("personGradeBtn/rankingTxt").GetComponent<UILabel>();
		myrankingTxt=transform.FindChild("rankTxt/myrankingTxt").GetComponent<UILabel>();
		listTxt=transform.FindChild("bg/Sprite/listTxt").GetComponent<UILabel>();
		// This label lives on the row template, so it is set before any clones are made and the
		// clones copy the localized text.
		gotoTxt=transform.FindChild("Scroll View/awardItem/gotoBtn/gotoTxt").GetComponent<UILabel>();
		tipTxt=transform.FindChild("tipTxt").GetComponent<UILabel>();
		rankingTxt.text=Manager.Language.GetString("LandWarListPanel2.rankingTxt");
		myrankingTxt.text=Manager.Language.GetString("LandWarListPanel2.myrankingTxt");
		listTxt.text=Manager.Language.GetString("LandWarListPanel2.listTxt");
		gotoTxt.text=Manager.Language.GetString("LandWarListPanel2.gotoTxt");
		tipTxt.text=Manager.Language.GetString("LandWarListPanel2.tipTxt");
		itemList = new List<LandWarListItem2>();
        // The number of rows is fixed at Awake from the cache size. Later replies only refill
        // these rows.
        for (int i = 0; i < Cache.UnionWarLandList.Count; i++)
        {
             LandWarListItem2 go = NGUITools.AddChild(grid.gameObject, itemObj).GetComponent<LandWarListItem2>();
            itemList.Add(go);
            go.gameObject.SetActive(true);
        }
        grid.Reposition();
        // The template is hidden after cloning. The clones are activated individually above.
        itemObj.SetActive(false);

        UIEventListener.Get(closeBtn).onClick = onClick;
        UIEventListener.Get(personBtn).onClick = onClick;
    }

    public void onClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        if (go == closeBtn)
        {
            gameObject.SetActive(false);
        }
        else if (go == personBtn)
        {
            // Opens the grade panel next to this one under the same parent, then hides this panel.
            ToolKit.loadPrefab<LandWarGradePanel>("panles/LandWarGradePanel", transform.parent, "LandWarGradePanel");
            gameObject.SetActive(false);
            
        }
    }

    public void OnEnable()
    {
        if(Socket)
        {
            Socket.addCallBack(CMD.UnionWar_warlist, onInfo);
            // The request is sent on every enable, so the list is refreshed each time the panel
            // opens. The callback is registered first, so the reply is not missed.
            Socket.Send(CMD.UnionWar_warlist);
        }
    }

    public void OnDisable()
    {
        if (Socket)
        {
            Socket.removeCallBack(CMD.UnionWar_warlist, onInfo);
        }
    }
    public void onInfo(JsonData msg)
    {
        // Rank is stored for show() to format into rankTxt.
        rank = (int)msg["data"]["rank"];
        Data.landWar.initLandList(msg["data"]["list"]);
        show();
    }

    void show()
    {
        for (int i = 0; i < itemList.Count; i++)
        {
            // Rows are matched to landInfoList by position. The list needs at least as many
            // entries as there are rows.
            itemList[i].show(Data.landWar.landInfoList[i]);
        }
		rankTxt.text = string.Format(Manager.Language.GetString("LandWarListPanel2.rankTxt"), rank);
    }

    
}
