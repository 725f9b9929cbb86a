/*
 * Shows a 16-player knockout bracket and keeps it in sync with the server. OnEnable registers
 * socket handlers and requests race data according to type, so type must be set before the panel
 * is enabled; OnDisable removes the same handlers. Each handler writes the reply into the shared
 * Data.kingwar state and then redraws. show() resets every bracket line and marker, fills both
 * columns and lights results round by round up to the race step. showEvent and showCard rebuild
 * the event icons and held-card display when their lists change. type 1 and type 2 pick different
 * headers, close behaviour and descriptions.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using LitJson;

public class KnightWarDuelPanel : BaseMonoBehaviour {

    public GameObject closeBtn;

    public KnightWarPanel knightWarPanel;

    public UISprite landSp;
    public UILabel nameTxt;
    public UILabel starTxt;
    public UILabel roundTxt;
    public UIScrollView scrollView;
    public UIGrid grid;
    public GameObject cardicon;
    public UISprite card;
    public UILabel restTxt;
    public KnightWarDuelPlayer selectPlayer;
    public KnightWarEventPanel eventPanel;
    public KnightWarCardOKPanel cardOKPanel;
    public GameObject winSign1;
    public GameObject winSign2;

    public GameObject top1;
    public GameObject top2;

    public GameObject empTexture;

    public GameObject introduceBtn;
    public GameObject introducePanel;
    public UILabel descTxt;
    public GameObject smallCloseBtn;

    public GameObject rankRewardBtn;

    public KnightWarDuelRewardPanel rewardPanel;

    public GameObject likeBtn;
    UILabel likeTxt;

    /// <summary>
    /// Bracket pieces cached once by Awake: leftList and rightList hold the eight player slots per
    /// side. line1List (16), line2List (8) and line3List (4) are the winner lines for rounds one to
    /// three, two per match. bo1List (8), bo2List (4) and bo3List (2) are the per-match replay
    /// markers.
    /// </summary>
    List<KnightWarDuelPlayer> leftList;
    List<KnightWarDuelPlayer> rightList;
    List<GameObject> line1List;
    List<GameObject> line2List;
    List<GameObject> line3List;
    List<UISprite> bo1List;
    List<UISprite> bo2List;
    List<UISprite> bo3List;
    /// <summary>
    /// Finalist slots; show() resets them to placeholders and fills them only from round-three
    /// results.
    /// </summary>
    KnightWarDuelPlayer leftTeam;
    KnightWarDuelPlayer rightTeam;
    /// <summary>
    /// Marker for the final match, shown and made clickable only once the race step reaches 4.
    /// </summary>
    UISprite redPlay;

    /// <summary>
    /// Selects the layout (1 or 2); OnEnable, onClick, show and the event-icon click handler all
    /// read it.
    /// </summary>
    public int type = 1;
    /// <summary>
    /// Recomputed by show(): true when the local role's uid is found in one of the bracket slots.
    /// </summary>
    public bool IsInWar = false;
    /// <summary>
    /// Lets show() call Awake itself without rebuilding the cached lists or adding the button
    /// listeners twice.
    /// </summary>
    bool initAwake = false;

    UILabel titeTxt;

    UILabel Label;

    UILabel Label1;

    void Awake()
    {
        // The labels are localised before the initAwake guard, so every call to Awake sets their
        // text again.
        titeTxt = transform.FindChild("BG/titleTxt").GetComponent<UILabel>();
        titeTxt.text = Manager.Language.GetString("KnightWarDuelPanel.titeTxt");

        Label = transform.FindChild("BG/emperorBtn/Label").GetComponent<UILabel>();
        Label.text = Manager.Language.GetString("KnightWarDuelPanel.Label");

        Label1 = transform.FindChild("introduceBtn/Label").GetComponent<UILabel>();
        Label1.text = Manager.Language.GetString("KnightWarDuelPanel.Label1");

        likeTxt = transform.FindChild("likeBtn/likeTxt").GetComponent<UILabel>();
        likeTxt.text = Manager.Language.GetString("KnightWarDuelPanel.likeTxt");

        if (initAwake) return;
        leftList = new List<KnightWarDuelPlayer>();
        rightList = new List<KnightWarDuelPlayer>();
        line1List = new List<GameObject>();
        line2List = new List<GameObject>();
        line3List = new List<GameObject>();
        bo1List = new List<UISprite>();
        bo2List = new List<UISprite>();
        bo3List = new List<UISprite>();
        // First-round winner lines: i = 1..8 maps to winLineL/line1..line8 and i = 9..16 to
        // winLineR/line1..line8. Match k later lights entry 2k or 2k+1.
        for (int i = 1; i <= 16; i++)
        {
            GameObject line = i <= 8 ? transform.FindChild("winLineL/line" + i).gameObject : transform.FindChild("winLineR/line" + (i - 8)).gameObject;
            line1List.Add(line);
        }
        // Fills the eight slots per side, the eight line2 lines and the eight bo1 markers. For i
        // up to 4 it also fills line3List and bo2List; for example, i = 3 gives winLineR/line31
        // and winLineR/bo21.
        for (int i = 1; i <= 8; i++)
        {
            if (i <= 4)
            {
                GameObject line = i <= 2 ? transform.FindChild("winLineL/line3" + i).gameObject : transform.FindChild("winLineR/line3" + (i - 2)).gameObject;
                line3List.Add(line);
                UISprite b = i <= 2 ? transform.FindChild("winLineL/bo2" + i).GetComponent<UISprite>() : transform.FindChild("winLineR/bo2" + (i - 2)).GetComponent<UISprite>();
                bo2List.Add(b);
            }
            leftList.Add(transform.FindChild("leftGrid/DuelPlayer" + i).GetComponent<KnightWarDuelPlayer>());
            rightList.Add(transform.FindChild("rightGrid/DuelPlayer" + i).GetComponent<KnightWarDuelPlayer>());
            GameObject line2 = i <= 4 ? transform.FindChild("winLineL/line2" + i).gameObject : transform.FindChild("winLineR/line2" + (i - 4)).gameObject;
            line2List.Add(line2);
            UISprite bo = i <= 4 ? transform.FindChild("winLineL/bo" + i).GetComponent<UISprite>() : transform.FindChild("winLineR/bo" + (i - 4)).GetComponent<UISprite>();
            bo1List.Add(bo);

        }
        // Both final-round markers are found under the name bo31, one in each side's container;
        // index 0 is the left one.
        UISprite b31 = transform.FindChild("winLineL/bo31").GetComponent<UISprite>();
        bo3List.Add(b31);
        UISprite b32 = transform.FindChild("winLineR/bo31").GetComponent<UISprite>();
        bo3List.Add(b32);

        redPlay = transform.FindChild("redPlay").GetComponent<UISprite>();
        leftTeam = transform.FindChild("DuelPlayer101").GetComponent<KnightWarDuelPlayer>();
        rightTeam = transform.FindChild("DuelPlayer102").GetComponent<KnightWarDuelPlayer>();

        // All five buttons share onClick, which tells them apart by comparing the clicked object
        // with each field.
        UIEventListener.Get(closeBtn).onClick = onClick;
        UIEventListener.Get(smallCloseBtn).onClick = onClick;
        UIEventListener.Get(introduceBtn).onClick = onClick;
        UIEventListener.Get(rankRewardBtn).onClick = onClick;
        UIEventListener.Get(likeBtn).onClick = onClick;
        
        // The card sprite reacts to press and release rather than click, to show and hide a
        // tooltip.
        UIEventListener.Get(card.gameObject).onPress = onPress;
        initAwake = true;
    }

    /// <summary>
    /// 长按提示
    /// </summary>
    private void onPress(GameObject go, bool state)
    {
        // With no cards held, the method returns before showing or hiding anything. Otherwise a
        // press shows the tip text of the first card id looked up in Cache.KingwarCardList, and a
        // release hides it.
        if(Data.kingwar.race.cardList.Count == 0)        return;
        if(state)
        {
            var info = (kingwar_card)Cache.KingwarCardList[Data.kingwar.race.cardList[0]];
            UITooltip.Show(info.tips_des);
        }
        else
        {
            UITooltip.Hide();
        }
        
    }

    private void onClick(GameObject go)
    {

        SoundUtils.PlaySFX(SoundUtils.effect.click);
        if (go == closeBtn)
        {
            // Type 1 hides only this panel and returns to the land panel. Type 2 closes the whole
            // war panel through main and shows the index panel. Any other type does nothing beyond
            // the click sound.
            if (type == 1)
            {
                gameObject.SetActive(false);

                knightWarPanel.showLandPanel();
            }
            else if (type == 2)
            {
                main.hideKnightWarPanel();
                main.showIndexPanel();
            }
        }
        else if (go == smallCloseBtn)
        {
            introducePanel.SetActive(false);
        }
        else if (go == introduceBtn)
        {
            introducePanel.SetActive(true);
            if (type == 1)
            {
                descTxt.text = Manager.Language.GetString("KnightWarDuelPanel.descTxt");
            }
            else if (type == 2)
            {
                descTxt.text = Manager.Language.GetString("KnightWarDuelPanel.descTxt1");
            }
            

        }
        else if (go == rankRewardBtn)
        {
            // Reward data is fetched lazily: the first click only sends the request, and
            // OnLandResInfo stores the reply and opens the reward panel. Later clicks open it
            // straight from the stored data.
            if (Data.kingwar.landres == null)
            {
                Socket.Send(CMD.KingWar_getLandRes);
            }
            else
            {
                rewardPanel.show(type);
            }
        }
        else if (go == likeBtn)
        {
            // Only sends the request; OnAgree updates the state and the button once the server
            // replies.
            Socket.Send(CMD.KingWar_agree);
        }
    }

    void OnEnable()
    {
        // Registration and the initial request are both skipped when Socket evaluates false.
        if (Socket)
        {
            Socket.addCallBack(CMD.KingWar_getRaceInfo, OnRaceInfo);
            // Both race-info replies share one handler, because initRaceInfo and show() serve both
            // bracket types.
            Socket.addCallBack(CMD.KingWar_getEmperorRaceInfo, OnRaceInfo); 
            Socket.addCallBack(CMD.KingWar_card, OnCardInfo);
            Socket.addCallBack(CMD.KingWar_event, OnEventInfo);
            Socket.addCallBack(CMD.KingWar_delEvent, OnDelEvent);
            Socket.addCallBack(CMD.KingWar_fetchEventRes, OnFetchEventRes);
            Socket.addCallBack(CMD.KingWar_getLandRes, OnLandResInfo);
            Socket.addCallBack(CMD.KingWar_agree, OnAgree);

            // The initial request depends on type, which is why type has to be set before the
            // panel is activated.
            if (type == 1)
                Socket.Send(CMD.KingWar_getRaceInfo);
            else if (type == 2)
            Socket.Send(CMD.KingWar_getEmperorRaceInfo);
            
        }
    }

    void OnDisable()
    {
        // Mirrors OnEnable, removing exactly the eight handlers it added.
        if (Socket)
        {
            Socket.removeCallBack(CMD.KingWar_getRaceInfo, OnRaceInfo);
            Socket.removeCallBack(CMD.KingWar_getEmperorRaceInfo, OnRaceInfo); 
            Socket.removeCallBack(CMD.KingWar_card, OnCardInfo);
            Socket.removeCallBack(CMD.KingWar_event, OnEventInfo);
            Socket.removeCallBack(CMD.KingWar_delEvent, OnDelEvent);
            Socket.removeCallBack(CMD.KingWar_fetchEventRes, OnFetchEventRes);
            Socket.removeCallBack(CMD.KingWar_getLandRes, OnLandResInfo);
            Socket.removeCallBack(CMD.KingWar_agree, OnAgree);
        }
    }

    //帝王点赞
    private void OnAgree(JsonData msg)
    {
        // Writes 2, the already-supported value that show() reads, and disables the button just as
        // show() would for that value.
        Data.kingwar.race.agree = 2;
        likeBtn.GetComponent<UIButton>().isEnabled = false;
    }

    private void OnLandResInfo(JsonData msg)
    {
        // Completes the lazy fetch started by the reward button: stores the data, then opens the
        // panel with the current type.
        Data.kingwar.initLandRes(msg["data"]);
        rewardPanel.show(type);
    }

    void OnRaceInfo(JsonData msg)
    {
        // Stores the race state first, because show() reads everything from Data.kingwar.race.
        Data.kingwar.initRaceInfo(msg["data"]);
        show();
    }

    void OnCardInfo(JsonData msg)
    {
        // The held-card list is replaced wholesale by the server's cards array; each entry goes
        // through ToString before Convert.ToInt32.
        Data.kingwar.race.cardList = new List<int>();
        for (int i = 0; i < msg["data"]["cards"].Count;i++ )
        {
            Data.kingwar.race.cardList.Add(Convert.ToInt32(msg["data"]["cards"][i].ToString()));
        }

        // Updates good and bad only on the first member whose uid matches, and refreshes that slot
        // only if findPlayerByUid finds it in the bracket.
        string uid = msg["data"]["uid"].ToString();
        for (int i = 0; i < Data.kingwar.race.memberList.Count; i++)
        {
            var member = Data.kingwar.race.memberList[i];
            if (member.uid == uid)
            {
                member.good = (int)msg["data"]["good"];
                member.bad = (int)msg["data"]["bad"];
                var player = this.findPlayerByUid(uid);
                if (player != null)
                    player.show(member);
                break;

            }
        }

        // The event named by evid is removed from the race state. The loop breaks right after
        // Remove, so the shifted list is never iterated further.
        int evid = (int)msg["data"]["evid"];
        for (int i = 0; i < Data.kingwar.race.eventList.Count; i++)
        {
            var evt = Data.kingwar.race.eventList[i];
            if (evid == evt.id)
            {
                Data.kingwar.race.eventList.Remove(evt);
                break;
            }
        }
        // The event icons and card display are rebuilt from the updated lists before the tip is
        // shown.
        showEvent();
        showCard();

        // Shows the played card's point value as a floating tip: red markup when debuff is 1,
        // green otherwise. For example, debuff 1 with point 5 gives "[FF0000]5".
        int cardid = (int)msg["data"]["cardid"];
        kingwar_card card = (kingwar_card)Cache.KingwarCardList[cardid];
        var cc = string.Format("{0}{1}", card.debuff == 1 ? "[FF0000]" : "[00FF00]", card.point);
        Tip.show(cc, 20);

        

    }

    void OnEventInfo(JsonData msg)
    {
        // Stores the event detail, then opens the event panel with that stored copy.
        Data.kingwar.initEventDetail(msg["data"]);
        eventPanel.show(Data.kingwar.eventDetail);
    }

    void OnDelEvent(JsonData msg)
    {
        // Removes the first event whose id matches, then rebuilds the icons; an unknown id leaves
        // the list unchanged.
        int id = (int)msg["data"]["id"];
        for (int i = 0; i < Data.kingwar.race.eventList.Count; i++)
        {
            var evt = Data.kingwar.race.eventList[i];
            if (id == evt.id)
            {
                Data.kingwar.race.eventList.Remove(evt);
                break;
            }
        }
        showEvent();
    }

    void OnFetchEventRes(JsonData msg)
    {
        // Swaps the event panel's get button for its status text once the reward fetch is
        // confirmed.
        eventPanel.getBtn.gameObject.SetActive(false);
        eventPanel.getTxt.gameObject.SetActive(true);
    }

    public void show()
    {
        // Lets show() be called before Unity has run Awake, since it relies on the cached lists.
        if (!initAwake) Awake();
        // Resets to a blank bracket: all winner lines hidden, all markers gray and the final
        // marker hidden. The round blocks below then turn on only what the results support.
        for (int i = 0; i < line1List.Count; i++) line1List[i].gameObject.SetActive(false);
        for (int i = 0; i < line2List.Count; i++) line2List[i].gameObject.SetActive(false);
        for (int i = 0; i < line3List.Count; i++) line3List[i].gameObject.SetActive(false);
        for (int i = 0; i < bo1List.Count; i++) bo1List[i].isGray = true;
        for (int i = 0; i < bo2List.Count; i++) bo2List[i].isGray = true;
        for (int i = 0; i < bo3List.Count; i++) bo3List[i].isGray = true;
        redPlay.gameObject.SetActive(false);

        // With no members, every slot shows the placeholder text. Otherwise entries 0 to 7 fill
        // the left column and entries 8 to 15 the right.
        if (Data.kingwar.race.memberList.Count == 0)
        {
            for (int i = 0; i < 16; i++)
            {
                if (i < 8)
                {
                    leftList[i].showNone(Manager.Language.GetString("LandWarFirstPanel.shortTxt"));
                }
                else
                {
                    rightList[i - 8].showNone(Manager.Language.GetString("LandWarFirstPanel.shortTxt"));
                }
            }
        }
        else
        {
            for (int i = 0; i < 16; i++)
            {
                if (i < 8)
                {
                    leftList[i].show(Data.kingwar.race.memberList[i]);
                }
                else
                {
                    rightList[i - 8].show(Data.kingwar.race.memberList[i]);
                }
            }
            
        }
            

        // Finalists and win signs are cleared here; the round-three and round-four blocks fill
        // them again.
        leftTeam.showNone(Manager.Language.GetString("KnightWarDuelPlayer.showNone"));
        rightTeam.showNone(Manager.Language.GetString("KnightWarDuelPlayer.showNone"));
        winSign1.gameObject.SetActive(false);
        winSign2.gameObject.SetActive(false);

        if (Data.kingwar.race.step >= 1)
        {
            for (int i = 0; i < Data.kingwar.race.raceList1.Count; i++)
            {
                KingWarData.RaceRaceInfo info = Data.kingwar.race.raceList1[i];
                bo1List[i].isGray = string.IsNullOrEmpty(info.combatid);
                if (!string.IsNullOrEmpty(info.uid))  
                {
                     

                    if (info.winner == 0) 
                    {
                        line1List[i * 2].SetActive(true);
                    }
                    else
                    {
                        line1List[i * 2 + 1].SetActive(true);
                    }
                    // The marker's GameObject is renamed to the combat id, because the click
                    // handler reads the id back from go.name.
                    bo1List[i].name = info.combatid;
                    // A click requests the combat log for that id, but only while the marker is
                    // not gray, i.e. a combat id existed.
                    IndexPanel.RegistUIButton(bo1List[i].gameObject, (go => { 
                        var sprite = go.GetComponent<UISprite>();
                        if (!sprite.isGray)
                        {
                        JsonData pdata = new JsonData();
                        pdata["id"] = go.name;
                        
                        Socket.Send(CMD.Arena_combatlog, pdata);
                        
                        }
                    }));
                }
            }
        }

        if (Data.kingwar.race.step >= 2)
        {
            for (int i = 0; i < Data.kingwar.race.raceList2.Count; i++)
            {
                KingWarData.RaceRaceInfo info = Data.kingwar.race.raceList2[i];
                bo2List[i].isGray = string.IsNullOrEmpty(info.combatid);
                if (!string.IsNullOrEmpty(info.uid))
                {

                    if (info.winner == 0)
                    {
                        line2List[i * 2].SetActive(true);
                    }
                    else
                    {
                        line2List[i * 2 + 1].SetActive(true);
                    }
                    bo2List[i].name = info.combatid;
                    IndexPanel.RegistUIButton(bo2List[i].gameObject, (go => { 
                        var sprite = go.GetComponent<UISprite>();
                        if (!sprite.isGray)
                        {
                        JsonData pdata = new JsonData();
                        pdata["id"] = go.name;
                        Socket.Send(CMD.Arena_combatlog, pdata);
                        }
                    }));
                }
            }
        }

        // Round three also fills the finalist slots: match 0's winner goes to leftTeam, and the
        // other match's winner to rightTeam.
        if (Data.kingwar.race.step >= 3)
        {
            for (int i = 0; i < Data.kingwar.race.raceList3.Count; i++)
            {
                KingWarData.RaceRaceInfo info = Data.kingwar.race.raceList3[i];
                bo3List[i].isGray = string.IsNullOrEmpty(info.combatid);
                if (!string.IsNullOrEmpty(info.uid))
                {

                    if (info.winner == 0)
                    {
                        line3List[i * 2].SetActive(true);
                    }
                    else
                    {
                        line3List[i * 2 + 1].SetActive(true);
                    }
                    bo3List[i].name = info.combatid;
                    IndexPanel.RegistUIButton(bo3List[i].gameObject, (go => { 
                        var sprite = go.GetComponent<UISprite>();
                        if (!sprite.isGray)
                        {
                        JsonData pdata = new JsonData();
                        pdata["id"] = go.name;
                        Socket.Send(CMD.Arena_combatlog, pdata);
                        }
                    }));
                    // The finalist is looked up by uid in memberList; if no member matches, that
                    // finalist slot keeps its placeholder.
                    for (int j = 0; j < Data.kingwar.race.memberList.Count; j++)
                    {
                        if (info.uid == Data.kingwar.race.memberList[j].uid)
                        {
                            if (i == 0)
                                leftTeam.show(Data.kingwar.race.memberList[j]);
                            else
                                rightTeam.show(Data.kingwar.race.memberList[j]);
                            break;
                        }
                    }
                }
            }
        }

        

        // Final: redPlay shows only when a winner uid is set. The win sign is placed at the
        // finalist whose uid matches, using winSign1 for type 1 and winSign2 for type 2, at
        // different heights.
        if (Data.kingwar.race.step >= 4)
        {
            for (int i = 0; i < Data.kingwar.race.raceList4.Count; i++)
            {
                KingWarData.RaceRaceInfo info = Data.kingwar.race.raceList4[i];
                redPlay.gameObject.SetActive(!string.IsNullOrEmpty(info.uid));
                redPlay.name = info.combatid;
                IndexPanel.RegistUIButton(redPlay.gameObject, (go => { 
                    var sprite = go.GetComponent<UISprite>();
                    if (!sprite.isGray)
                    {
                    JsonData pdata = new JsonData();
                    pdata["id"] = go.name;
                    Socket.Send(CMD.Arena_combatlog, pdata);
                    }
                }));
                // A finalist slot still holding its placeholder has no _info to compare, so it is
                // checked for null first.
                if (leftTeam._info != null && info.uid == leftTeam._info.uid)
                {
                    if (type == 1)
                    {
                        winSign1.gameObject.SetActive(true);
                        winSign1.transform.localPosition = new Vector3(0, 97, 0);
                    }
                    else if (type == 2) {
                        winSign2.gameObject.SetActive(true);
                        winSign2.transform.localPosition = new Vector3(0, 103, 0);
                    }
                }
                else if (rightTeam._info != null && info.uid == rightTeam._info.uid)
                {
                    if (type == 1)
                    {
                        winSign1.gameObject.SetActive(true);
                        winSign1.transform.localPosition = new Vector3(0, -103, 0);
                    }
                    else if (type == 2)
                    {
                        winSign2.gameObject.SetActive(true);
                        winSign2.transform.localPosition = new Vector3(0, -97, 0);
                    }
                }
            }
        }
        
        // Type 1 shows the division header, with the sprite named Division plus the area id and
        // the name coloured by star. Type 2 shows the round number and the emperor texture.
        if (type == 1)
        {
            top1.SetActive(true);
            top2.SetActive(false);
            empTexture.SetActive(false);
            landSp.spriteName = string.Format("Division{0}", Data.kingwar.race.areaid);
            starTxt.text = Data.kingwar.race.star.ToString();
            nameTxt.text = string.Format("{0}{1}", Data.kingwar.getColorByStar(Data.kingwar.race.star), Data.kingwar.race.name);
        }
        else if (type == 2)
        {
            top1.SetActive(false);
            top2.SetActive(true);
            empTexture.SetActive(true);
            roundTxt.text = Data.kingwar.round.ToString();
        }

        //皇帝赛和第一赛显示方式不同
        // 0-不支持，1-支持，2-已支持
        if (type == 2)
        {
            // The like button is hidden at 0, clickable at 1 and shown disabled at 2.
            likeBtn.SetActive(Data.kingwar.race.agree != 0);
            likeBtn.GetComponent<UIButton>().isEnabled = Data.kingwar.race.agree < 2;
        }
        else
        {
            likeBtn.SetActive(false);
        }

        showEvent();

        // The attack buttons in every slot's menu are enabled only when the local role is in the
        // bracket; the card display follows the same condition.
        IsInWar = findPlayerByUid(Data.role.uid) != null;
        for (int i = 0; i < leftList.Count; i++)
        {
            var attackTransL = leftList[i].transform.Find("menu/atkBtn");
            var attackTransR = rightList[i].transform.Find("menu/atkBtn");
            UIButton leftBtn = attackTransL.GetComponent<UIButton>();
            UIButton rightBtn = attackTransR.GetComponent<UIButton>();

            leftBtn.isEnabled = IsInWar;
            rightBtn.isEnabled = IsInWar;
        }

        if (IsInWar)
        {
            card.gameObject.SetActive(true);
            showCard();
            
        }
        else
        {
            card.gameObject.SetActive(false);
        }
    }

    void showEvent()
    {
        // All current icons are destroyed, then one is cloned from cardicon per event in the race
        // state.
        for (int i = 0; i < grid.transform.childCount; i++) Destroy(grid.transform.GetChild(i).gameObject);
        for (int i = 0; i < Data.kingwar.race.eventList.Count; i++)
        {
            KingWarData.RaceEventInfo evt = Data.kingwar.race.eventList[i];

            UISprite icon = NGUITools.AddChild(grid.gameObject, cardicon).GetComponent<UISprite>();
            // The name encodes id:cid so the click handler can recover the event id. For example,
            // id 12 with cid 3 gives the name "12:3" and the sprite "event3", and a click sends id
            // 12 with the current type.
            icon.spriteName = string.Format("event{0}", evt.cid);
            icon.gameObject.name = string.Format("{0}:{1}", evt.id, evt.cid);

            icon.gameObject.SetActive(true);

            UIEventListener.Get(icon.gameObject).onClick = (go =>
            {
                string[] ss = go.name.Split(':');
                JsonData jsonData = new JsonData();
                jsonData["type"] = type;
                jsonData["id"] = Convert.ToInt32(ss[0]);
                Socket.Send(CMD.KingWar_event, jsonData);
            });
        }
        // The grid is re-laid out and the scroll view reset after the icon set changes.
        grid.Reposition();
        scrollView.ResetPosition();
    }

    /// <summary>
    /// Shows the first held card's sprite, or card0 when the hand is empty. The remaining-count
    /// text gets red markup at zero cards and green otherwise.
    /// </summary>
    void showCard()
    {
        if (Data.kingwar.race.cardList.Count != 0)
        {
            card.spriteName = string.Format("card{0}", Data.kingwar.race.cardList[0]);
        }
        else
        {
            card.spriteName = "card0";
        }
        restTxt.text = string.Format(Manager.Language.GetString("KnightWarDuelPanel.restTxt"), 
            Data.kingwar.race.cardList.Count == 0 ? "[FF0000]" : "[00FF00]", 
            Data.kingwar.race.cardList.Count);
    }



    /// <summary>
    /// Walks both columns in step, checking left then right at each index. Returns the first slot
    /// whose displayed member uid matches, or null; placeholder slots without _info are skipped.
    /// </summary>
    private KnightWarDuelPlayer findPlayerByUid(string uid)
    {
        for (int i = 0; i < leftList.Count; i++)
        {
            KnightWarDuelPlayer left = leftList[i];
            KnightWarDuelPlayer right = rightList[i];
            if (left._info != null && left._info.uid == uid)
            {
                return left;
            }
            else if (right._info != null && right._info.uid == uid)
            {
                return right;
            }
        }
        return null;
    }
}
