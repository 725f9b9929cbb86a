/*
 * Fills one row of an alliance ranking list from an AllianceRankInfo: power, level, name, a count
 * and an optional city name, with a top rank shown as a sprite and any other rank as a number.
 * Clicking the name opens the union panel for the row's stored id.
 */
using System;
using UnityEngine;
public class Wow3UnRankItem : BaseMonoBehaviour
{
    //未结盟
    private UILabel powerTxt;//战力
    private UILabel levelTxt;//等级
    private UILabel heroNameTxt;//盟名
    private UILabel zldTxt;//主领地
    private UILabel ssTxt;//宗室领地

    private UISprite guanSign;
    private GameObject yellowBox;
    private UILabel rankTxt;
    /// <summary>
    /// Id of the shown entry, set in show and passed to main.showWow3UnionPanel by the name click;
    /// it is null until show runs.
    /// </summary>
    private string _id;
    private void Awake()
    {
        InitPanel();
    }
    private void InitPanel()
    {
        powerTxt = transform.FindChild("powerTxt").GetComponent<UILabel>();
        levelTxt = transform.FindChild("levelTxt").GetComponent<UILabel>();
        heroNameTxt = transform.FindChild("heroNameTxt").GetComponent<UILabel>();
        zldTxt = transform.FindChild("zldTxt").GetComponent<UILabel>();
        ssTxt = transform.FindChild("ssTxt").GetComponent<UILabel>();
        guanSign = transform.FindChild("guanSign").GetComponent<UISprite>();
        yellowBox = transform.FindChild("yellowBox").gameObject;
        rankTxt = transform.FindChild("rankTxt").GetComponent<UILabel>();

        UIEventListener.Get(heroNameTxt.gameObject).onClick = onClick;
    }
    public void OnEnable()
    {
    }

    public void OnDisable()
    {
    }
    private void onClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        if (heroNameTxt.gameObject == go)
        {
            main.showWow3UnionPanel(_id);
        }
    }

    public void show(WorldWarData.AllianceRankInfo info, string _name)
    {
        gameObject.SetActive(true);
        _id = info.id;
        powerTxt.text = Convert.ToString(info.power);
        levelTxt.text = Convert.ToString(info.level);
        heroNameTxt.text = info.name;
        zldTxt.text = Convert.ToString(info.num);

        // City 0 means no city and clears the label; any other value is looked up in
        // Cache.WowCityMapList and cast to wow_city_map.
        if (info.city != 0)
        {
            wow_city_map _map = (wow_city_map)Cache.WowCityMapList[info.city];
            ssTxt.text = _map.name;
        }
        else
        {
            ssTxt.text = "";
        }
        // Ranks up to 3 pick a sprite by concatenation, so rank 2 gives "rank2"; rank 4 and above
        // hide the sprite and print the number instead.
        if (info.rank <= 3)
        {
            guanSign.gameObject.SetActive(true);
            rankTxt.gameObject.SetActive(false);
            guanSign.spriteName = "rank" + Convert.ToString(info.rank);
        }
        else
        {
            guanSign.gameObject.SetActive(false);
            rankTxt.gameObject.SetActive(true);
            rankTxt.text = Convert.ToString(info.rank);
        }
        // These rows never show the highlight box.
        yellowBox.gameObject.SetActive(false);
    }
}
