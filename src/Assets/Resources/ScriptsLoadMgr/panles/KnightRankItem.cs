/*
 * Shows one row of the union ranking. show stores the RankInfo, fills the labels, marks ranks 1 to
 * 3 with a "rankN" sprite in place of the number, and highlights the row when it is the player's
 * own union. showLike then enables the like button only while Data.knight.like is 1. Both buttons
 * send the stored row's id to the server with Union_like or Union_view, and KnightRankPanel
 * registers the callbacks that handle those replies.
 */
using System;
using System.Text;
using UnityEngine;
using LitJson;

/// <summary>
/// 武联排行榜item
/// </summary>
public class KnightRankItem : BaseMonoBehaviour
{
    public UISprite guanSign;
    public UILabel rankTxt;
    public UILabel shortName;
    public UILabel leagueName;
    public UILabel nameTxt;
    public UILabel levelTxt;
    public UILabel numTxt;
    public UILabel starTxt;
    public GameObject yellowBox;
    public GameObject goodBtn;
    public GameObject lookBtn;

    /// <summary>
    /// Set by show and read by onClick, so a button sends the id of whichever row was last shown on
    /// this item.
    /// </summary>
    private KnightData.RankInfo _info;

    public void Awake()
    {
        UIEventListener.Get(goodBtn).onClick = onClick;
        UIEventListener.Get(lookBtn).onClick = onClick;
    }

    private void onClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        // One handler serves both buttons and branches on which GameObject raised the click.
        if (go == goodBtn)
        {
            JsonData jd = new JsonData();
            jd["unionid"] = _info.id;
            Socket.Send(CMD.Union_like, jd);
        }
        else if (go == lookBtn)
        {
            JsonData jd2 = new JsonData();
            jd2["unionid"] = _info.id;
            Socket.Send(CMD.Union_view, jd2);
        }
    }

    /// <summary>
    /// 展示信息
    /// </summary>
    /// <param name="info"></param>
    public void show(KnightData.RankInfo info)
    {
        _info = info;

        gameObject.SetActive(true);

        // The sprite appears for ranks up to 3; for rank 2 the sprite name becomes "rank2" and the
        // number label is hidden.
        guanSign.gameObject.SetActive(info.rank <= 3);
        if (info.rank <= 3)
        {
            guanSign.spriteName = "rank" + info.rank;
            guanSign.MakePixelPerfect();
            rankTxt.gameObject.SetActive(false);
        }
        // Mathf.Abs turns a negative rank into a positive number, so -5 would display as "5". The
        // text is filled even when the label was just hidden.
        rankTxt.text = Mathf.Abs(info.rank) + string.Empty;

        // Only the top three rows show a like button.
        goodBtn.gameObject.SetActive(info.rank <= 3);
        this.shortName.text = info.short_name;
        this.leagueName.text = Data.knight.getLeagueColor(info.league_id) + "[" + info.league + "]";
        this.nameTxt.text = String.Format(Manager.Language.GetString("KnightPanel.knightNameTxt", string.Empty), info.name);
        this.levelTxt.text = info.level.ToString();
        this.numTxt.text = info.num + "/" + info.max;
        this.starTxt.text = "x" + info.star + "[-]";
        // The yellow box marks the row whose union id equals the player's own union_id.
        yellowBox.SetActive(Data.role.union_id == info.id);

        showLike();
    }


    public void showLike()
    {

        // The button is clickable only when the like flag is 1. After a like reply, the panel sets
        // the flag to 0 and calls this on every row, which disables all the like buttons together.
        goodBtn.GetComponent<UIButton>().isEnabled = Data.knight.like == 1;
    }
}
