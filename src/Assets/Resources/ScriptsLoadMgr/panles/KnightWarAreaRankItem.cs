/*
 * Shows one union row of the king war area ranking. Awake fills the fixed labels with localized
 * text. show fills the row from an AreaRankListinfo, showing ranks 1 to 3 as a sprite and any
 * other rank as a number. The occupy button asks the server for details, sending the current area
 * id and this row's union id.
 */
using UnityEngine;
using LitJson;

/// <summary>
/// 武王战排行榜item
/// </summary>
public class KnightWarAreaRankItem : BaseMonoBehaviour
{
    public UILabel rankTxt;
    public UILabel shortName;
    public UILabel normalName;
    public UILabel cpiTxt;
    public UILabel starTxt;
    public UISprite rankImg;
    public GameObject occupyBtn;
    private UILabel occupyTxt;
    private UILabel combatTxt;
	private UILabel leagueNameTxt;

    private KingWarData.AreaRankListinfo currentInfo;

    void Awake()
    {
		// The labels are found by fixed child names. A renamed child makes GetComponent throw in
		// Awake.
		occupyTxt = occupyBtn.transform.FindChild("occupyTxt").GetComponent<UILabel>();
		combatTxt = transform.FindChild("combatTxt").GetComponent<UILabel>();
		leagueNameTxt = transform.FindChild("leagueNameTxt").GetComponent<UILabel>();
		
		occupyTxt.text = Manager.Language.GetString("KnightWarAreaRankItem.occupyTxt", string.Empty);
			combatTxt.text = Manager.Language.GetString("KnightWarAreaRankItem.combatTxt", string.Empty);
			leagueNameTxt.text = Manager.Language.GetString("KnightWarAreaRankItem.leagueNameTxt", string.Empty);
        
    }

    public void show(KingWarData.AreaRankListinfo info)
    {
        currentInfo = info;
        // Exactly one of the sprite and the label is active. Rank 2 shows the "rank2" sprite, and
        // rank 7 shows the text "7".
        rankImg.gameObject.SetActive(info.rank <= 3);
        rankTxt.gameObject.SetActive(info.rank > 3);
        if (info.rank <= 3)
        {
            rankImg.spriteName = "rank" + info.rank;
        }
        else
        {
            rankTxt.text = info.rank.ToString();
        }

        shortName.text = info.union_short;
        normalName.text = info.union_name;
        starTxt.text = info.star.ToString();
        cpiTxt.text = StringUtil.formatCount(info.cpi);
        // Assigning onClick replaces the previous handler, so calling show again does not stack
        // handlers.
        UIEventListener.Get(occupyBtn).onClick = GetOccupyMsg;
    }

    private void GetOccupyMsg(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        JsonData jd = new JsonData();
        // The area id is read from Data.kingwar.areaRank at click time, not from the row's own
        // data.
        jd["areaid"] = Data.kingwar.areaRank.areaid;
        jd["unionid"] = currentInfo.union_id;
        Socket.Send(CMD.KingWar_details, jd);
    }
}
