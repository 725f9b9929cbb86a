/*
 * Runs the adventure guide panel: on enable it asks the server for guide info, stores the reply
 * and fills the labels and six collapsible groups of guide items. Each row of Cache.ActGuideList
 * is placed under a header by its key, with 1001 to 1006 mapping to headers 1 to 6, reusing or
 * creating a child named sonItemN. After filling, show rebuilds one list of child items per
 * header. Anim reads those lists to tween a group open or shut and to slide the headers below it.
 * The inPop flag blocks header clicks until the current tween ends.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using DG.Tweening;
using LitJson;
/// <summary>
/// 奇遇指南面板
/// </summary>
public class AdventureGuidePanel : BaseMonoBehaviour
{
    #region/GameObject/Transform..
    public UILabel cpiTxt;
    public UILabel rankTxt;
    public UILabel arenaTxt;
    public UILabel descTxt;
    public Transform scrollView;

    public GameObject closeBtn;
    public GameObject strategyBtn;
    #endregion
    #region/GameObject/Transform
    /// <summary>
    /// True while an expand or collapse tween runs; onClick ignores header clicks while it is set,
    /// and it is cleared by the last child's tween end or by checkInPop.
    /// </summary>
    private bool inPop;
    private List<GameObject> fatherItemList = new List<GameObject>();
    public GameObject item;
    /// <summary>
    /// Children of headers 1 to 6, in sonItem1, sonItem2 order, filled at the end of show; Anim
    /// picks one list by the header number.
    /// </summary>
    private List<GameObject> sonItemList1 = new List<GameObject>();
    private List<GameObject> sonItemList2 = new List<GameObject>();
    private List<GameObject> sonItemList3 = new List<GameObject>();
    private List<GameObject> sonItemList4 = new List<GameObject>();
    private List<GameObject> sonItemList5 = new List<GameObject>();
    private List<GameObject> sonItemList6 = new List<GameObject>();
    
    #endregion  

    private int fatherHeight = 100;
    /// <summary>
    /// Vertical step between opened children, and also how far each header below a group moves per
    /// child.
    /// </summary>
    private int sonHeight = 116;


    private bool _isPop = true;
    /// <summary>
    /// Per header: true means the group is shut and the next click opens it.
    /// </summary>
    private bool isPop1 = true;
    private bool isPop2 = true;
    private bool isPop3 = true;
    private bool isPop4 = true;
    private bool isPop5 = true;
    private bool isPop6 = true;

    private List<GameObject> _sonItemList = new List<GameObject>();
    private List<GameObject> _fatherItemList = new List<GameObject>();

    private UILabel moduletitleTxt;
    private UILabel currentTxt;
    private UILabel RaidersTxt;
    private UILabel rankingTxt;
    private void InitPanel()
    {
        moduletitleTxt = transform.FindChild("moduletitleTxt").GetComponent<UILabel>();
        currentTxt = transform.FindChild("cpiTxt/currentTxt").GetComponent<UILabel>();
        RaidersTxt = transform.FindChild("strategyBtn/RaidersTxt").GetComponent<UILabel>();
        rankingTxt = transform.FindChild("rankTxt/rankingTxt").GetComponent<UILabel>();
        InitDefaultUIlabel();
    }
    private void InitDefaultUIlabel()
    {
        moduletitleTxt.text = Manager.Language.GetString("AdventureGuidePanel.moduletitleTxt");
        currentTxt.text = Manager.Language.GetString("AdventureGuidePanel.currentTxt");
        RaidersTxt.text = Manager.Language.GetString("AdventureGuidePanel.RaidersTxt");
        rankingTxt.text = Manager.Language.GetString("AdventureGuidePanel.rankingTxt");
    }
    public void Awake() 
    {
        InitPanel();
        UIEventListener.Get(closeBtn).onClick = onClick;
        UIEventListener.Get(strategyBtn).onClick = onClick;


        // The six headers are found by the names fatherItem1 to fatherItem6; Anim later reads the
        // number back from the name, so the names must keep that form.
        for (int i = 1; i <= 6; i++)
        {
            GameObject _fatherGo = scrollView.Find("fatherItem" + i).gameObject;
            BoxCollider box = _fatherGo.GetComponent<BoxCollider>();
            box.center = new Vector3(0, -4, 0);
            box.size = new Vector3(578, 84, 0);
            fatherItemList.Add(_fatherGo);
            UIEventListener.Get(_fatherGo).onClick = onClick;
        }
    }

    public void onClick(GameObject go)
    {
        if (go == fatherItemList[0] && !inPop)
        {
            // Anim gets the state before it is flipped; afterwards the arrow turns to -180 when
            // the group is open and back to 0 when it is shut.
            Anim(fatherItemList[0], isPop1);
            isPop1 = !isPop1;
            _isPop = isPop1;
            fatherItemList[0].transform.Find("arrowSp").DOLocalRotate(new Vector3(0, 0, isPop1 ? 0 : -180), 0.15f);
        }
        else if (go == fatherItemList[1] && !inPop)
        {
            Anim(fatherItemList[1], isPop2);
            isPop2 = !isPop2;
            _isPop = isPop2;
            fatherItemList[1].transform.Find("arrowSp").DOLocalRotate(new Vector3(0, 0, isPop2 ? 0 : -180), 0.15f);
        }
        else if (go == fatherItemList[2] && !inPop)
        {
            Anim(fatherItemList[2], isPop3);
            isPop3 = !isPop3;
            _isPop = isPop3;
            fatherItemList[2].transform.Find("arrowSp").DOLocalRotate(new Vector3(0, 0, isPop3 ? 0 : -180), 0.15f);
        }
        else if (go == fatherItemList[3] && !inPop)
        {
            Anim(fatherItemList[3], isPop4);
            isPop4 = !isPop4;
            _isPop = isPop4;
            fatherItemList[3].transform.Find("arrowSp").DOLocalRotate(new Vector3(0, 0, isPop4 ? 0 : -180), 0.15f);
        }
        else if (go == fatherItemList[4] && !inPop)
        {
            Anim(fatherItemList[4], isPop5);
            isPop5 = !isPop5;
            _isPop = isPop5;
            fatherItemList[4].transform.Find("arrowSp").DOLocalRotate(new Vector3(0, 0, isPop5 ? 0 : -180), 0.15f);
        }
        else if (go == fatherItemList[5] && !inPop)
        {
            Anim(fatherItemList[5], isPop6);
            isPop6 = !isPop6;
            _isPop = isPop6;
            fatherItemList[5].transform.Find("arrowSp").DOLocalRotate(new Vector3(0, 0, isPop6 ? 0 : -180), 0.15f);
        }
        else if (go == closeBtn){
            main.hideAdventureGuidePanel();
        }else if (go == strategyBtn){
            main.showAllStrategyPanel();
        }
    }

    public void OnEnable() 
    {
        // The callback is added before sending so the reply reaches onInfo; OnDisable removes it
        // so a hidden panel does not handle replies.
        if (Socket != null){
			Socket.addCallBack(CMD.Guide_getinfo, onInfo);
			Socket.Send(CMD.Guide_getinfo, null, null);
		}
    }
    public void OnDisable()
    {
        if(Socket != null){
			Socket.removeCallBack(CMD.Guide_getinfo, onInfo);
		}
    }

    public void onInfo(JsonData msg){
        Data.activity.initActGuide(msg["data"]);
        show();
    }

    public void show() {
        cpiTxt.text = Data.role.cpi.ToString();
        menus info = (menus)Cache.MenusList["ArenaPanel"];
        // Below the arena unlock level the rank is blanked and the label shows the level needed.
        if (Data.role.level < info.level)
        {
            rankTxt.text = string.Empty;
            arenaTxt.text = string.Format(Manager.Language.GetString("AdventureGuidePanel.arenaTxt") ,info.level.ToString());
        }
        else
        {
            rankTxt.text = string.Format(Manager.Language.GetString("AdventureGuidePanel.rankTxt") ,Data.activity.actGuide.arena_rank.ToString());
            // An arena_id of 0 is read as the first arena, so the lookup in Cache.ArenaInfoList
            // uses key 1.
            if (Data.activity.actGuide.arena_id == 0) {
                Data.activity.actGuide.arena_id = 1;
            }
            arena_info _info = (arena_info)Cache.ArenaInfoList[Data.activity.actGuide.arena_id];
            arenaTxt.text = _info.name;
        }
        descTxt.text = string.Format(Manager.Language.GetString("AdventureGuidePanel.descTxt"),Data.activity.actGuide.cpi);

        // Running count per header, so the n-th row with a key becomes sonItemn under that header;
        // e.g. the third row with key 1002 becomes sonItem3 under header 2.
        int count1 = 0;
        int count2 = 0;
        int count3 = 0;
        int count4 = 0;
        int count5 = 0;
        int count6 = 0;
        for (int i = 1; i <= Cache.ActGuideList.Count; i++)
        {
            act_guide act_info = (act_guide)Cache.ActGuideList[i];
            switch (act_info.key)
            {
                case 1001:
                    InstantiateItem(fatherItemList[0], act_info, count1);
                    count1++;
                    break;
                case 1002:
                    InstantiateItem(fatherItemList[1], act_info, count2);
                    count2++;
                    break;
                case 1003:
                    InstantiateItem(fatherItemList[2], act_info, count3);
                    count3++;
                    break;
                case 1004:
                    InstantiateItem(fatherItemList[3], act_info, count4);
                    count4++;
                    break;
                case 1005:
                    InstantiateItem(fatherItemList[4], act_info, count5);
                    count5++;
                    break;
                case 1006:
                    InstantiateItem(fatherItemList[5], act_info, count6);
                    count6++;
                    break;
                default:
                    break;
            }
        }

        for (int i = 0; i < fatherItemList.Count; i++)
        {
            List<GameObject> sonList = new List<GameObject>();
            // The bound leaves out one child, the header's arrowSp, as the only non-item child;
            // with arrowSp plus three items, childCount is 4 and sonItem1 to sonItem3 are
            // collected.
            for (int j = 1; j <= fatherItemList[i].transform.childCount - 1; j++)
            {
                GameObject _sonGo = fatherItemList[i].transform.Find("sonItem" + j).gameObject;
                sonList.Add(_sonGo);
            }
            switch (i)
            {
                case 0:
                    sonItemList1 = sonList;
                    break;
                case 1:
                    sonItemList2 = sonList;
                    break;
                case 2:
                    sonItemList3 = sonList;
                    break;
                case 3:
                    sonItemList4 = sonList;
                    break;
                case 4:
                    sonItemList5 = sonList;
                    break;
                case 5:
                    sonItemList6 = sonList;
                    break;
                default:
                    break;
            }
        }
    }

    private void InstantiateItem(GameObject father, act_guide ag_info, int sonIndex)
    {
        // Reusing a child by name lets show run again on each server reply without duplicating
        // items; new copies of the item prefab are parented to the header.
        Transform old = father.transform.Find("sonItem" + (sonIndex + 1));
        GameObject go = old != null ? old.gameObject : GameObject.Instantiate(item);
        go.transform.SetParent(father.transform);
        go.name = "sonItem" + (sonIndex + 1);
        // Every item starts at the shut position, y -23, which is where a collapse tween returns
        // it.
        go.transform.localPosition = new Vector3(0, -23, 0);
        go.transform.localScale = Vector3.one;

        AdventureGuideItem adItem = go.GetComponent<AdventureGuideItem>();
        adItem.show(ag_info);
    }



    public void Anim(GameObject go, bool isPop)
    {
        _sonItemList = new List<GameObject>();
        _fatherItemList = new List<GameObject>();
        // The header number follows the ten characters of "fatherItem", so "fatherItem3" gives 3.
        int index = Convert.ToInt32(go.name.Substring(10));
        switch (index)
        {
            case 1:
                _sonItemList = sonItemList1;
                break;
            case 2:
                _sonItemList = sonItemList2;
                break;
            case 3:
                _sonItemList = sonItemList3;
                break;
            case 4:
                _sonItemList = sonItemList4;
                break;
            case 5:
                _sonItemList = sonItemList5;
                break;
            case 6:
                _sonItemList = sonItemList6;
                break;
            default:
                break;
        }
        // Collects the headers below the clicked one: the name number is 1-based while the list is
        // 0-based, so index 3 takes list entries 3 to 5 (fatherItem4 to fatherItem6); the i !=
        // Count check drops the last pass.
        for (int i = index; i <= fatherItemList.Count; i++)
        {
            if (i != fatherItemList.Count)
            {
                _fatherItemList.Add(fatherItemList[i]);
            }
        }
        inPop = true;
        if (isPop)
        {
            for (int i = 0; i < _sonItemList.Count; i++)
            {
                _sonItemList[i].SetActive(true);
                TweenPosition tpSon = MovieUtils.getComponent<TweenPosition>(_sonItemList[i]);
                tpSon.delay = 0f;
                tpSon.duration = 0.15f;
                tpSon.from = _sonItemList[i].transform.localPosition;
                // Children spread one step apart below the header, e.g. three children end at y
                // -116, -232 and -348.
                tpSon.to = new Vector3(0, -sonHeight * (i + 1));
                tpSon.ResetToBeginning();
                tpSon.PlayForward();

                if (i == _sonItemList.Count - 1)
                {
                    // Clearing first removes a finish handler left from an earlier run; the new
                    // one is one-shot.
                    tpSon.onFinished.Clear();
                    EventDelegate.Add(tpSon.onFinished, () =>
                    {
                        inPop = false;
                    }, true);
                }
            }

            for (int i = 0; i < _fatherItemList.Count; i++)
            {
                TweenPosition tpFather = MovieUtils.getComponent<TweenPosition>(_fatherItemList[i]);
                tpFather.delay = 0f;
                tpFather.duration = 0.15f;
                tpFather.from = _fatherItemList[i].transform.localPosition;
                // Headers below move down by the total height of the opened children, e.g. 3 × 116
                // = 348.
                tpFather.to = _fatherItemList[i].transform.localPosition - new Vector3(0, sonHeight * _sonItemList.Count);
                tpFather.ResetToBeginning();
                tpFather.PlayForward();
            }
        }
        else
        {
            for (int i = 0; i < _sonItemList.Count; i++)
            {
                TweenPosition tpSon = MovieUtils.getComponent<TweenPosition>(_sonItemList[i]);
                tpSon.delay = 0f;
                tpSon.duration = 0.15f;
                // Collapse starts each child from its open slot rather than its current position,
                // then gathers all of them back to y -23.
                tpSon.from = new Vector3(0, -sonHeight * (i + 1));
                tpSon.to = new Vector3(0, -23);
                tpSon.ResetToBeginning();
                tpSon.PlayForward();

                if (i == _sonItemList.Count - 1)
                {
                    tpSon.onFinished.Clear();
                    // Children are hidden only after the tween ends, so they stay visible while
                    // sliding back.
                    EventDelegate.Add(tpSon.onFinished, () =>
                    {
                        inPop = false;
                        for (int j = 0; j < _sonItemList.Count; j++)
                        {
                            _sonItemList[j].SetActive(false);
                        }
                    }, true);
                }
            }

            for (int i = 0; i < _fatherItemList.Count; i++)
            {
                TweenPosition tpFather = MovieUtils.getComponent<TweenPosition>(_fatherItemList[i]);
                tpFather.delay = 0f;
                tpFather.duration = 0.15f;
                tpFather.from = _fatherItemList[i].transform.localPosition;
                tpFather.to = _fatherItemList[i].transform.localPosition + new Vector3(0, sonHeight * _sonItemList.Count);
                tpFather.ResetToBeginning();
                tpFather.PlayForward();
            }
        }
        // Also clears inPop after the tween time; when the group has no children no finish handler
        // is set, so this call is what releases the lock.
        Invoke("checkInPop", 0.15f);
    }
    public void checkInPop()
    {
        inPop = false;
    }
}
