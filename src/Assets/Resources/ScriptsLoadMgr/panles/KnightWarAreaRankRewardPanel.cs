/*
 * Shows the reward tiers for either an area ranking or the emperor ranking. currentAreaID holds
 * the area id in area mode and -1 in emperor mode, and ShowAeraReward or ShowEmperorReward sets
 * it. Both modes fill the rank text, choose a status text from state and list size, enable
 * claiming when state is 1, and rebuild the scroll view. A claim sends the matching fetch command,
 * and either reply goes to ChangAreaState, which disables the button and hides the rank panel's
 * tip sign.
 */
using UnityEngine;
using LitJson;

/// <summary>
/// 武王战区域排行奖励界面
/// </summary>
public class KnightWarAreaRankRewardPanel : BaseMonoBehaviour
{
    public UIButton btnClose;
    public UIButton btnGetReward;
    public UISprite areaIcon;
    public UILabel rankTxt;
    public UILabel rewardTxt;
    public KnightWarAreaRewardSv scrollView;
    public KnightWarRankPanel rankPanel;
    public GameObject btnGetRewardClicked;
    /// <summary>
    /// An area id in area mode, or -1 for emperor mode. OnGetReward and ChangAreaState branch on
    /// it.
    /// </summary>
    private int currentAreaID;

    private UILabel occupyTxt;

    private void InitAreaMsg(bool hasApply)
    {
        KingWarData.AreaRank areaData = Data.kingwar.areaRank;
        currentAreaID = areaData.areaid;

        rankTxt.text = string.Format(Manager.Language.GetString("KnightWarAreaRankRewardPanel.rankTxt", string.Empty), areaData.rank);


        // When hasApply is false, the first status text is shown and the button is disabled
        // whatever the state is.
        if (!hasApply)
        {
            rewardTxt.text = Manager.Language.GetString("KnightWarAreaRankRewardPanel.rewardTxt", string.Empty);
            btnGetReward.isEnabled = false;
        }
        else
        {
            // State 0 with ranking entries shows rewardTxt, state 0 with an empty list shows
            // rewardTxt1, state 1 shows rewardTxt2, and any other state shows rewardTxt3. For
            // example, state 2 shows rewardTxt3.
            rewardTxt.text = ((areaData.state == 0) && (areaData.ranklist.Count != 0)) ? Manager.Language.GetString("KnightWarAreaRankRewardPanel.rewardTxt", string.Empty) :
                (areaData.state == 0) && (areaData.ranklist.Count == 0) ? Manager.Language.GetString("KnightWarAreaRankRewardPanel.rewardTxt1", string.Empty) :
                areaData.state == 1 ? Manager.Language.GetString("KnightWarAreaRankRewardPanel.rewardTxt2", string.Empty) : Manager.Language.GetString("KnightWarAreaRankRewardPanel.rewardTxt3", string.Empty);
            // Only state 1 enables the button, which matches OnGetReward refusing states 0 and 2.
            btnGetReward.isEnabled = (areaData.state == 1);
        }
        // The icon name is built from the area id, so area 3 uses the "Division3" sprite.
        areaIcon.spriteName = "Division" + areaData.areaid;
        areaIcon.MakePixelPerfect();
        // Items are cleared before the tiers are added, so reopening the panel does not duplicate
        // rows.
        scrollView.removeItems();
        for (int i = 0; i < Data.kingwar.areaReward.rewardlist.Count; i++)
        {
            scrollView.addItem(Data.kingwar.areaReward.rewardlist[i]);
        }
        scrollView.Reposition();
    }

    private void InitEmperorMsg(bool hasApply)
    {
        // Setting -1 switches later clicks and replies to emperor mode.
        currentAreaID = -1;
        KingWarData.EmperorRank areaData = Data.kingwar.emperorRank;
        rankTxt.text = string.Format(Manager.Language.GetString("KnightWarAreaRankRewardPanel.rankTxt", string.Empty), areaData.rank);
        // When hasApply is false, the text is the same as for state 0 with entries. The button
        // below is enabled from the state alone.
        rewardTxt.text = (!hasApply || ((areaData.state == 0) && (areaData.emperorlist.Count != 0)))
                            ? Manager.Language.GetString("KnightWarAreaRankRewardPanel.rewardTxt", string.Empty)
                            :
                                (areaData.state == 0) && (areaData.emperorlist.Count == 0) ? Manager.Language.GetString("KnightWarAreaRankRewardPanel.rewardTxt1", string.Empty) :
                             areaData.state == 1 ? Manager.Language.GetString("KnightWarAreaRankRewardPanel.rewardTxt2", string.Empty)  : Manager.Language.GetString("KnightWarAreaRankRewardPanel.rewardTxt3", string.Empty);
        btnGetReward.isEnabled = (areaData.state == 1);
        areaIcon.spriteName = "Competition";
        areaIcon.MakePixelPerfect();
        scrollView.removeItems();
        for (int i = 0; i < Data.kingwar.emperorReward.rewardlist.Count; i++)
        {
            scrollView.addItem(Data.kingwar.emperorReward.rewardlist[i]);
        }
        scrollView.Reposition();
    }

    private void OnEnable()
    {
        // Both fetch replies share one handler, which is registered only while the panel is
        // enabled.
        Socket.addCallBack(CMD.KingWar_fetchAreaRes, ChangAreaState);
        Socket.addCallBack(CMD.KingWar_fetchEmperorRes, ChangAreaState);
    }

    private void OnDisable()
    {
        Socket.removeCallBack(CMD.KingWar_fetchAreaRes, ChangAreaState);
        Socket.removeCallBack(CMD.KingWar_fetchEmperorRes, ChangAreaState);
    }

    private void ChangAreaState(JsonData data)
    {
        // In area mode the status text changes to the claimed text. In emperor mode it is left
        // unchanged, and the button is disabled in both modes.
        if (currentAreaID != -1)
        {
            rewardTxt.text = Manager.Language.GetString("BtnGeted", string.Empty);
        }
        btnGetReward.isEnabled = false;

        rankPanel.hideTipSign();
    }

    private void ChangeEmperorState()
    {
        if (currentAreaID == -1)
        {
            rewardTxt.text = Manager.Language.GetString("BtnGeted", string.Empty);
        }
        btnGetReward.isEnabled = false;
    }

    //显示界面
    public void ShowAeraReward(bool hasApply)
    {
        gameObject.SetActive(true);
        InitAreaMsg(hasApply);
    }

    public void ShowEmperorReward(bool hasApply)
    {
        gameObject.SetActive(true);
        InitEmperorMsg(hasApply);
    }

    void Awake()
    {
        // The claim button's label is found by a fixed path and set to localized text once.
        occupyTxt = transform.FindChild("bg/getReward/occupyBtn/occupyTxt").GetComponent<UILabel>();
        occupyTxt.text = Manager.Language.GetString("BtnGetWelfare1", string.Empty);

        UIEventListener.Get(btnClose.gameObject).onClick = OnBtnCloseClicked;
        UIEventListener.Get(btnGetReward.gameObject).onClick = OnGetReward;
    }

    private void OnBtnCloseClicked(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        gameObject.SetActive(false);
    }

    private void OnGetReward(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        //帝王排行
        if (currentAreaID == -1)
        {
            // States 0 and 2 return without sending anything. Any other state, including 1, sends
            // the fetch request.
            if (Data.kingwar.emperorRank.state == 0 || Data.kingwar.emperorRank.state == 2)
            {
                return;
            }
            Socket.Send(CMD.KingWar_fetchEmperorRes);
        }
        else
        {
            if (Data.kingwar.areaRank.state == 0 || Data.kingwar.areaRank.state == 2)
            {
                return;
            }
            JsonData jd = new JsonData();
            // The area request carries the area id, while the emperor request is sent with no
            // payload.
            jd["areaid"] = Data.kingwar.areaRank.areaid;
            Socket.Send(CMD.KingWar_fetchAreaRes, jd);
        }
    }
}
