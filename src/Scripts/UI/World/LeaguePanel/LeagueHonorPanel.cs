/*
 * Shows the league's position holders and keeps the view in step with server replies. OnEnable
 * registers onPosInfo for League_getPosList replies and OnDisable removes it, and show() activates
 * the panel before sending that request. onPosInfo stores the reply in Data.league and routes each
 * holder by its pos value: pos 1 goes to the leader avatar, pos 2 and 3 to two avatar groups, and
 * pos 4 to 7 to four name grids. It then lays out the table and starts a once-a-second countdown.
 * Pressing a sign shows that position's description as a tooltip.
 */
using UnityEngine;

public class LeagueHonorPanel : BaseMonoBehaviour
{
    /// <summary>
    /// Template row cloned by showGrid for each name slot; it is hidden in Awake so only the clones
    /// are visible.
    /// </summary>
    public GameObject itemObj;

    public GameObject returnBtn;
    public GameObject boxBtn;
    public GameObject roundLight;
    public GameObject addBtn1;
    public GameObject addBtn2;

    /// <summary>
    /// Seven position signs; InitPanel labels them in order from the keys signTxt.1 to signTxt.7,
    /// and onSignClick reads each sign's position key from its object name.
    /// </summary>
    public GameObject sign1;
    public GameObject sign2;
    public GameObject sign3;
    public GameObject sign4;
    public GameObject sign5;
    public GameObject sign6;
    public GameObject sign7;

    /// <summary>
    /// avatar1 shows the pos 1 holder, avatar2 and avatar3 show pos 2 holders, and avatar4 to
    /// avatar7 show pos 3 holders.
    /// </summary>
    public BaseAvatar avatar1;
    public BaseAvatar avatar2;
    public BaseAvatar avatar3;
    public BaseAvatar avatar4;
    public BaseAvatar avatar5;
    public BaseAvatar avatar6;
    public BaseAvatar avatar7;

    public UIScrollView scrollView;

    /// <summary>
    /// grid1 to grid4 list the holders of positions 4, 5, 6 and 7 in that order.
    /// </summary>
    public UIGrid grid1;
    public UIGrid grid2;
    public UIGrid grid3;
    public UIGrid grid4;

    /// <summary>
    /// onPosInfo places each small sign 12 units below its grid's y, and showgrid applies the
    /// reverse offset.
    /// </summary>
    public GameObject signSmall1;
    public GameObject signSmall2;
    public GameObject signSmall3;
    public GameObject signSmall4;
    public UITable table;

    public GameObject bg;

    public LeagueSetPositionPanel setPanel;
    public LeagueHonorAwardPanel awardPanel;

    public UILabel cdTxt;
    public UILabel nameTxt1;
    public UILabel nameTxt2;
    public UILabel nameTxt3;
    public UILabel nameTxt4;
    public UILabel nameTxt5;
    public UILabel nameTxt6;
    public UILabel nameTxt7;
    public UILabel rankTxt;

    UILabel title;

    UILabel defaultTxt1;
    UILabel defaultTxt2;

    /// <summary>
    /// Set by show; a non-zero value makes the return button reopen the league war view.
    /// </summary>
    int _type;

    /// <summary>
    /// Looks up the title and default labels by child name and fills all static texts; Awake calls
    /// it before it wires any listener.
    /// </summary>
    void InitPanel()
    {
        title = this.transform.FindChild("title").GetComponent<UILabel>();
        
        defaultTxt1 = this.transform.FindChild("txt1").GetComponent<UILabel>();
        defaultTxt2 = this.transform.FindChild("txt2").GetComponent<UILabel>();

        var signs = new System.Collections.Generic.List<GameObject> {
            sign1,
            sign2,
            sign3,
            sign4,
            sign5,
            sign6,
            sign7,
        };
        for(int i = 0; i < signs.Count; ++i)
        {
            UILabel label = signs[i].transform.FindChild("txt").GetComponent<UILabel>();
            // i + 1 makes the first sign use key signTxt.1, matching the sign numbering.
            label.text = Manager.Language.GetString(string.Format("LeagueHonorPanel.signTxt.{0}", i + 1), string.Empty);
        }

        InitDefaultUIlabel();
    }

    void InitDefaultUIlabel()
    {
        title.text = Manager.Language.GetString("LeagueHonorPanel.title", string.Empty);
        defaultTxt1.text = Manager.Language.GetString("LeagueHonorPanel.defaultTxt1", string.Empty);
        defaultTxt2.text = Manager.Language.GetString("LeagueHonorPanel.defaultTxt2", string.Empty);
    }

    void Awake()
    {
        InitPanel();

        UIEventListener.Get(returnBtn).onClick = this.onClick;
        UIEventListener.Get(boxBtn).onClick = this.onClick;
        UIEventListener.Get(addBtn1).onClick = this.onClick;
        UIEventListener.Get(addBtn2).onClick = this.onClick;
        UIEventListener.Get(avatar1.gameObject).onClick = this.onAvatarClick;
        UIEventListener.Get(avatar2.gameObject).onClick = this.onAvatarClick;
        UIEventListener.Get(avatar3.gameObject).onClick = this.onAvatarClick;
        UIEventListener.Get(avatar4.gameObject).onClick = this.onAvatarClick;
        UIEventListener.Get(avatar5.gameObject).onClick = this.onAvatarClick;
        UIEventListener.Get(avatar6.gameObject).onClick = this.onAvatarClick;
        UIEventListener.Get(avatar7.gameObject).onClick = this.onAvatarClick;

        // Uses onPress rather than onClick so the tooltip shows while a sign is held and hides on
        // release.
        UIEventListener.Get(sign1).onPress = this.onSignClick;
        UIEventListener.Get(sign2).onPress = this.onSignClick;
        UIEventListener.Get(sign3).onPress = this.onSignClick;
        UIEventListener.Get(sign4).onPress = this.onSignClick;
        UIEventListener.Get(sign5).onPress = this.onSignClick;
        UIEventListener.Get(sign6).onPress = this.onSignClick;
        UIEventListener.Get(sign7).onPress = this.onSignClick;

        itemObj.SetActive(false);
    }

    void onSignClick(GameObject go, bool state)
    {
        if (state)
        {
            // The lookup key is everything after the first four characters of the object's name,
            // so each sign's name must end in its position id.
            league_position info = (league_position)Cache.LeaguePositionList[go.name.Substring(4)];
            UITooltip.Show(info.desc);
        }
        else
        {
            UITooltip.Hide();
        }
        
    }

    void onSignClick(GameObject go)
    {
        // Parses the same name suffix as an integer and prints it.
        int id = System.Convert.ToInt32(go.name.Substring(4));
        print(id);
    }

    void onAvatarClick(GameObject go)
    {
        print(go.name);
    }

    public void OnEnable()
    {
        if (Socket)
        {
            // Registered on every enable and removed on every disable, so position replies are
            // handled only while the panel is visible.
            Socket.addCallBack(CMD.League_getPosList, onPosInfo);
            // A flush_time of 0 means league info has not been loaded, so it is requested once
            // here.
            if (Data.league.flush_time == 0)
            {
                Socket.Send(CMD.League_getinfo);
            }
        }
    }

    public void OnDisable()
    {
        if (Socket)
        {
            Socket.removeCallBack(CMD.League_getPosList, onPosInfo);
        }
        bg.SetActive(true);
        // Stops the once-a-second showCdText loop that onPosInfo starts.
        CancelInvoke();
    }

    protected void onPosInfo(LitJson.JsonData msg)
    {
        // showCdText runs now and then every second; showgrid is queued with a zero delay, so it
        // runs after this method's layout has finished.
        InvokeRepeating("showCdText", 0, 1);
        Invoke("showgrid", 0);
        // Must come before posList is read, because it fills posList from the reply.
        Data.league.initPosition(msg["data"]);

        int count = Data.league.posList.Count;

        league_position leaguePosition2 = (league_position)Cache.LeaguePositionList["2"];
        league_position leaguePosition3 = (league_position)Cache.LeaguePositionList["3"];
        league_position leaguePosition4 = (league_position)Cache.LeaguePositionList["4"];
        league_position leaguePosition5 = (league_position)Cache.LeaguePositionList["5"];
        league_position leaguePosition6 = (league_position)Cache.LeaguePositionList["6"];
        league_position leaguePosition7 = (league_position)Cache.LeaguePositionList["7"];

        // Each capacity is set from that position's configured max, and showGrid draws one slot
        // per unit of capacity, so these values decide how many slots each grid has.
        var left_fei  = new System.Collections.Generic.List<LeagueData.Position>(leaguePosition2.max);
        var right_fei = new System.Collections.Generic.List<LeagueData.Position>(leaguePosition3.max);
        var secondary = new System.Collections.Generic.List<LeagueData.Position>(leaguePosition4.max);
        var left      = new System.Collections.Generic.List<LeagueData.Position>(leaguePosition5.max);
        var middle    = new System.Collections.Generic.List<LeagueData.Position>(leaguePosition6.max);
        var right     = new System.Collections.Generic.List<LeagueData.Position>(leaguePosition7.max);

        avatar1.gameObject.SetActive(false);
        // Each holder is routed by pos; pos 1 fills avatar1 directly, and values outside 1 to 7
        // are ignored.
        for (int i = 0; i < count; ++i)
        {
            LeagueData.Position pos = (LeagueData.Position)Data.league.posList[i];
            if (pos.pos == 1)
            {
                avatar1.show(pos.mod);
                avatar1.changeState = BaseAvatar.Action.stand;
                nameTxt1.text = ItemConstants.getColorNameByQuality(pos.role_name, pos.quality);

                avatar1.gameObject.SetActive(true);
            }
            else if (pos.pos == 2)
            {
                left_fei.Add(pos);

                // The pos 2 holder with order 0 is kept as fei1 and any other as fei2.
                if (pos.order == 0) Data.league.fei1 = pos;
                else Data.league.fei2 = pos;
            }
            else if (pos.pos == 3)
            {
                right_fei.Add(pos);
            }
            else if (pos.pos == 4)
            {
                secondary.Add(pos);
            }
            else if (pos.pos == 5)
            {
                left.Add(pos);
            }
            else if (pos.pos == 6)
            {
                middle.Add(pos);
            }
            else if (pos.pos == 7)
            {
                right.Add(pos);
            }
        }

        // With a single pos 2 holder and fei2 set, that holder is drawn in avatar3 and avatar2 is
        // left empty; otherwise list order fills avatar2 first.
        if (left_fei.Count == 1 && Data.league.fei2 != null)
        {
            showAvatar(avatar3, left_fei, 0, nameTxt3);
            showAvatar(avatar2, left_fei, 1, nameTxt2);
        }
        else
        {
            showAvatar(avatar2, left_fei, 0, nameTxt2);
            showAvatar(avatar3, left_fei, 1, nameTxt3);
        }
        // Up to four pos 3 holders are drawn, one per avatar, by list index.
        showAvatar(avatar4, right_fei, 0, nameTxt4);
        showAvatar(avatar5, right_fei, 1, nameTxt5);
        showAvatar(avatar6, right_fei, 2, nameTxt6);
        showAvatar(avatar7, right_fei, 3, nameTxt7);

        // An add button appears only over an empty pos 2 slot, and only when the current role's
        // uid equals the league owner.
        addBtn1.SetActive(!avatar2.gameObject.activeSelf && Data.league.owner == Data.role.uid);
        addBtn2.SetActive(!avatar3.gameObject.activeSelf && Data.league.owner == Data.role.uid);

        showGrid(grid1, secondary, "Honorbanner1");
        showGrid(grid2, left, "Honorbanner2");
        showGrid(grid3, middle, "Honorbanner3");
        showGrid(grid4, right, "Honorbanner4");

        // The table is repositioned first so the grid y values are final before each small sign is
        // placed 12 units below its grid.
        table.Reposition();
        signSmall1.transform.localPosition = new Vector2(signSmall1.transform.localPosition.x, grid1.transform.localPosition.y - 12);
        signSmall2.transform.localPosition = new Vector2(signSmall2.transform.localPosition.x, grid2.transform.localPosition.y - 12);
        signSmall3.transform.localPosition = new Vector2(signSmall3.transform.localPosition.x, grid3.transform.localPosition.y - 12);
        signSmall4.transform.localPosition = new Vector2(signSmall4.transform.localPosition.x, grid4.transform.localPosition.y - 12);
        scrollView.ResetPosition();

        // The rank from the reply is inserted into the localized rankTxt format.
        int rank = (int)msg["data"]["rank"];
        rankTxt.text = string.Format(Manager.Language.GetString("LeagueHonorPanel.rankTxt", string.Empty), rank);
    }

    /// <summary>
    /// Clears the grid, then adds list.Capacity clones of itemObj; the first Count clones get
    /// holder names coloured by quality and the rest get placeholder text. For example, a capacity
    /// of 5 with 2 holders gives 2 names followed by 3 placeholders.
    /// </summary>
    void showGrid(UIGrid grid, System.Collections.Generic.List<LeagueData.Position> list, string honorBG)
    {
        TransformUtils.removeAllChilds(grid.gameObject);
        
        for(int i = 0; i < list.Capacity; ++i)
        {
            GameObject go = NGUITools.AddChild(grid.gameObject, itemObj);
            go.SetActive(true);
            UILabel txt = go.GetComponentInChildren<UILabel>();
            UISprite bg = go.GetComponent<UISprite>();
            bg.spriteName = honorBG;
            grid.AddChild(go.transform);
            if (i < list.Count)
            {
                txt.text = ItemConstants.getColorNameByQuality(list[i].role_name, list[i].quality);
            }
            else
            {
                txt.text = Manager.Language.GetString("LeagueHonorPanel.nameTxt", string.Empty);
            }

        }
        grid.Reposition();
    }

    /// <summary>
    /// count is an index into list: when an entry exists at that index, its model and coloured name
    /// are shown; otherwise the label gets placeholder text and the avatar is hidden.
    /// </summary>
    void showAvatar(BaseAvatar avatar, System.Collections.Generic.List<LeagueData.Position> list, int count, UILabel label)
    {
        if (list.Count > count)
        {
            avatar.show(list[count].mod);
            avatar.changeState = BaseAvatar.Action.stand;
            label.text = ItemConstants.getColorNameByQuality(list[count].role_name, list[count].quality);
            avatar.gameObject.SetActive(true);
        } 
        else
        {
            label.text = Manager.Language.GetString("LeagueHonorPanel.nameTxt", string.Empty);
            avatar.gameObject.SetActive(false);
        }
    }

    void showCdText()
    {
        // Time left until Data.league.flush_time, measured against the role's local_time and
        // refreshed every second.
        int cd = Data.league.flush_time - Data.role.local_time;
        cdTxt.text = StringUtil.timeFormat(cd, true, true);
    }

    /// <summary>
    /// Moves each grid to 12 units above its small sign, which is the inverse of the offset applied
    /// in onPosInfo.
    /// </summary>
    void showgrid()
    {
        print(grid4.transform.localPosition.y);
        grid1.transform.localPosition = new Vector2(grid1.transform.localPosition.x, signSmall1.transform.localPosition.y + 12);
        grid2.transform.localPosition = new Vector2(grid2.transform.localPosition.x, signSmall2.transform.localPosition.y + 12);
        grid3.transform.localPosition = new Vector2(grid3.transform.localPosition.x, signSmall3.transform.localPosition.y + 12);
        grid4.transform.localPosition = new Vector2(grid4.transform.localPosition.x, signSmall4.transform.localPosition.y + 12);

    }

    public void show(int type = 0)
    {
        _type = type;

        // The panel is activated before the request is sent, so OnEnable has registered onPosInfo
        // before any reply can arrive.
        this.gameObject.SetActive(true);

        Socket.Send(CMD.League_getPosList);

        // The box highlight is on only when league_gift equals 1, and clicking the box clears it.
        roundLight.SetActive(Data.role.league_gift == 1);
    }

    void onClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);

        if (returnBtn == go)
        {
            this.gameObject.SetActive(false);
            // A non-zero _type passed to show sends the player back to the league war view on
            // return.
            if (_type != 0)
            {
                main.showLeagueWar();
            }
        }
        else if (boxBtn == go)
        {
            awardPanel.show();
            roundLight.SetActive(false);
        }
        else if (addBtn1 == go)
        {
            // Both add buttons open the same set-position panel.
            setPanel.show();
        }
        else if (addBtn2 == go)
        {
            setPanel.show();
        }
    }
}
