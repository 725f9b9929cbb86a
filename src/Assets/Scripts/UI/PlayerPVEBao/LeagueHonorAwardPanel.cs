/*
 * Lists the rewards for every league position and lets the player claim the league gift. show
 * clears the grid and builds one row per cached position by cloning the hidden itemObj template.
 * Claiming sends League_gift. The reply, heard only while the panel is enabled, requests the
 * position list again, sets the role's league_gift to 0 and closes the panel.
 */
using UnityEngine;

public class LeagueHonorAwardPanel : BaseMonoBehaviour
{
    public GameObject itemObj;

    public GameObject smallCloseBtn;

    public GameObject okBtn;

    public UILabel getTxt;

    private UILabel okBtnTxt;

    public UIGrid grid;

    public UIScrollView scrollView;

    void Awake()
    {
        okBtnTxt = okBtn.transform.FindChild("Label").GetComponent<UILabel>();
        okBtnTxt.text = Manager.Language.GetString("BtnGetWelfare1");//领 取

        getTxt.text = Manager.Language.GetString("BtnGeted");//已领取 

        UIEventListener.Get(okBtn).onClick = onClick;
        UIEventListener.Get(smallCloseBtn).onClick = onClick;

        // The template stays hidden; each clone is activated when it is added.
        itemObj.SetActive(false);
    }

    public void OnEnable()
    {
        if (Socket)
        {
            Socket.addCallBack(CMD.League_gift, onInfo);
        }
    }

    public void OnDisable()
    {
        if (Socket)
        {
            Socket.removeCallBack(CMD.League_gift, onInfo);
        }
    }

    private void onInfo(LitJson.JsonData msg)
    {
        Socket.Send(CMD.League_getPosList, null);

        Data.role.league_gift = 0;
        gameObject.SetActive(false);
    }

    public void show()
    {
        gameObject.SetActive(true);

        CacheWrap<league_position> infoList = Cache.LeaguePositionList;

        // Old rows are cleared first, so calling show again does not duplicate them.
        TransformUtils.removeAllChilds(grid.gameObject, false);

        for (int i = 1; i <= infoList.Count; i++)
        {
            // Position keys are strings built from the loop index, so the table must use the keys
            // "1" up to its count with no gaps.
            league_position info = (league_position)Cache.LeaguePositionList[i + string.Empty];

            GameObject tmp = NGUITools.AddChild(grid.gameObject, itemObj);
            tmp.SetActive(true);

            LeagueHonorAwardItem item = tmp.GetComponent<LeagueHonorAwardItem>();
            grid.AddChild(tmp.transform);

            item.show(info);
        }

        grid.Reposition();
        // Resets the scroll view's position after the rows are rebuilt.
        scrollView.ResetPosition();

        // The claim button shows only when is_gift is 0; otherwise the claimed label shows in its
        // place.
        okBtn.SetActive(Data.league.is_gift == 0);
        getTxt.gameObject.SetActive(!okBtn.activeSelf);
    }

    private void onClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);

        if (okBtn == go)
        {
            Socket.Send(CMD.League_gift, null);
        }
        else
        {
            gameObject.SetActive(false);
        }
    }

}
