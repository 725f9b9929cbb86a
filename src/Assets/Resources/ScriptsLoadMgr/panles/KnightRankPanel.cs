/*
 * Runs the union ranking screen. OnEnable registers three socket callbacks and asks for the list.
 * The reply is stored through Data.knight.initRankInfo, and show rebuilds the scroll view from
 * Data.knight.rankList. A like reply clears the like flag and refreshes every row's button. A view
 * reply stores the view data, opens the formation panel and hides this panel. OnDisable removes
 * the same callbacks, so the handlers run only while the panel is active.
 */
using System;
using System.Text;
using System.Collections;
using UnityEngine;
using LitJson;

/// <summary>
/// 武联排行榜界面
/// </summary>
public class KnightRankPanel : BaseMonoBehaviour
{
    public GameObject closeBtn;
    public KnightRankScrollView list;
    private KnightFormationPanel formationPanel;
    public UILabel rankTxt;
    private UILabel nameTxt;
    private UILabel numberTxt;
    private UILabel territoryTxt;
    private UILabel tipTxt;
	
	private void InitPanel()
	{
		// The labels are looked up by fixed child paths in the prefab. Renaming a child makes
		// FindChild return null and GetComponent throw.
		nameTxt = transform.FindChild("bg/upBg/nameTxt").GetComponent<UILabel>();
		numberTxt = transform.FindChild("bg/upBg/numberTxt").GetComponent<UILabel>();
		territoryTxt = transform.FindChild("bg/upBg/territoryTxt").GetComponent<UILabel>();
		tipTxt = transform.FindChild("bg/tipTxt").GetComponent<UILabel>();
		
		InitDefaultUIlabel();
	}
	
	private void InitDefaultUIlabel()
	{
		nameTxt.text = Manager.Language.GetString("KnightRankPanel.nameTxt", string.Empty);
					numberTxt.text = Manager.Language.GetString("KnightRankPanel.numberTxt", string.Empty);
					territoryTxt.text = Manager.Language.GetString("KnightRankPanel.territoryTxt", string.Empty);
					tipTxt.text = Manager.Language.GetString("KnightRankPanel.tipTxt", string.Empty);
		
	}

    public void Awake()
    {
		// InitPanel must run before any handler writes to these labels.
		InitPanel();
        UIEventListener.Get(closeBtn).onClick = onClick;
    }

    private void onClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        if (go == closeBtn)
        {
            gameObject.SetActive(false);
        }
    }

    public void OnEnable()
    {
        // Without a socket, no callbacks are registered and no list is requested, so the list
        // stays as it was.
        if (Socket != null)
        {
            Socket.addCallBack(CMD.Union_getRankList, onRankListInfo);
            Socket.addCallBack(CMD.Union_like, onLikeBack);
            Socket.addCallBack(CMD.Union_view, onViewBack);
            // The request is sent after the callbacks are added so the reply has a handler waiting
            // for it.
            Socket.Send(CMD.Union_getRankList);
        }
    }

    public void OnDisable()
    {
        if (Socket != null)
        {
            Socket.removeCallBack(CMD.Union_getRankList, onRankListInfo);
            Socket.removeCallBack(CMD.Union_like, onLikeBack);
            Socket.removeCallBack(CMD.Union_view, onViewBack);
        }
    }

    public void onLikeBack(JsonData msg)
    {
        // The flag is set to 0 locally, so all like buttons stay disabled until Data.knight
        // receives a new value for it.
        Data.knight.update("like", 0);
        this.list.showLike();
    }

    private void onRankListInfo(JsonData msg)
    {
        Data.knight.initRankInfo(msg["data"]);
        show();
    }

    private void onViewBack(JsonData msg)
    {
        Data.knight.initViewInfo(msg["data"]);
        if (formationPanel == null)
        {
            // The formation panel is loaded once and reused. It is parented to this panel's
            // parent, so it stays visible when this panel is hidden.
            formationPanel = ToolKit.loadPrefab<KnightFormationPanel>("panles/KnightFormationPanel", transform.parent, "KnightFormationPanel");
        }
        formationPanel.show();
        // Hiding this panel triggers OnDisable, which removes all three callbacks.
        this.gameObject.SetActive(false);
    }

    public void show()
    {
        this.rankTxt.text = String.Format(Manager.Language.GetString("KnightRankPanel.rankTxt", string.Empty), Data.knight.rank);
        // Old rows are removed first, so repeated list replies do not stack duplicate rows.
        this.list.removeItems();
        ArrayList rankList = Data.knight.rankList;
        for (int i = 0, size = rankList.Count; i < size; i++)
        {
            // rankList is an untyped ArrayList, so each element is cast. An element of any other
            // type would throw InvalidCastException.
            KnightData.RankInfo info = (KnightData.RankInfo)rankList[i];
            list.addItem(info);
        }
        // Reposition runs once, after every row has been added.
        list.Reposition();
    }
}
