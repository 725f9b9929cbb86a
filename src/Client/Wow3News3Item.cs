/// <summary>
/// Fills one news row for type 1 and type 2 entries, showing the matching type line, the time, the
/// country, alliance names with a localized fallback when empty, and a building name and level.
/// Awake does the lookups once, and show calls Awake itself when it has not yet run, so a row can
/// be filled right after it is created.
/// </summary>
public class Wow3News3Item : BaseMonoBehaviour
{
    UILabel timeTxt3;
    UILabel countryTxt3;
    UILabel allianceTxt3;
    UILabel type3Txt;
    UILabel type4Txt;
    UILabel cityTxt3;
    UILabel cityTxt4;
    UILabel allianceTxt4;

    bool initAwake;

    void Awake()
    {
        if (initAwake) return;

        InitPanel();

        initAwake = true;
    }

    void InitPanel()
    {
        timeTxt3 = transform.FindChild("timeTxt3").GetComponent<UILabel>();
        countryTxt3 = transform.FindChild("countryTxt3").GetComponent<UILabel>();
        allianceTxt3 = transform.FindChild("allianceTxt3").GetComponent<UILabel>();
        type3Txt = transform.FindChild("type3Txt").GetComponent<UILabel>();
        type4Txt = transform.FindChild("type4Txt").GetComponent<UILabel>();
        cityTxt3 = transform.FindChild("type3Txt/cityTxt3").GetComponent<UILabel>();
        cityTxt4 = transform.FindChild("type4Txt/cityTxt4").GetComponent<UILabel>();
        allianceTxt4 = transform.FindChild("type4Txt/allianceTxt4").GetComponent<UILabel>();
        type3Txt.text = Manager.Language.GetString("Wow3News3Item.type3Txt");
        type4Txt.text = Manager.Language.GetString("Wow3News3Item.type4Txt");

    }

    public void show(WorldWarData.News56List info)
    {
        if (!initAwake) Awake();
        gameObject.SetActive(true);

        // Type 2 shows type3Txt and type 1 shows type4Txt; any other type hides both.
        type3Txt.gameObject.SetActive(info.type == 2);
        type4Txt.gameObject.SetActive(info.type == 1);

        timeTxt3.text = StringUtil.timeFormat(info.time, false, false);
        countryTxt3.text = string.Format("[c92828]{0}", info.country_name);
        // Type 2 takes the alliance from name and other types from name_a; the empty check below
        // makes the same choice.
        allianceTxt3.text = info.type == 2 ? string.Format("[c92828]{0}", info.name) : string.Format("[c92828]{0}", info.name_a);
        allianceTxt4.text = string.Format("[c92828]{0}", info.name_b);

        if (string.IsNullOrEmpty(info.type == 2 ? info.name : info.name_a)) allianceTxt3.text = Manager.Language.GetString("Wow3News3Item.allianceTxt3");
        if (string.IsNullOrEmpty(info.name_b)) allianceTxt4.text = Manager.Language.GetString("Wow3News3Item.allianceTxt3");

        // Both city labels show the same building found by city_id, so a level 3 building reads as
        // its name followed by Lv.3.
        wow_alliance_building_info building = (wow_alliance_building_info)Cache.WowAllianceBuildingInfoList[info.city_id];
        cityTxt3.text = string.Format("[c92828]{0}Lv.{1}", building.name, building.level);
        cityTxt4.text = string.Format("[c92828]{0}Lv.{1}", building.name, building.level);
    }
}
