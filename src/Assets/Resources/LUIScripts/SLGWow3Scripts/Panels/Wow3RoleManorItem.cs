/*
 * A single row in the fortress and manor lists, filled by the two show overloads that the list
 * panels call while initializing rows. Each overload stores the entry's map coordinates. The
 * position button later uses them to hide the parent panel and open the world-war view at that
 * spot. Because the latest show call overwrites x and y, a reused row always navigates to the
 * entry it currently displays. The fortress overload shows the army count. The field overload
 * hides it and takes name, level, durability and reward icons from cached building tables, chosen
 * by field type.
 */
using UnityEngine;
using PathologicalGames;
using System.Collections.Generic;
using LitJson;

public class Wow3RoleManorItem : BaseMonoBehaviour {
    #region 引用

    UILabel nameTxt;
    UILabel levelTxt;
    UILabel durTxt;
    GameObject posBtn;
    UISprite resSp;
    UILabel posTxt;
    UILabel armyTxt;
    /// <summary>
    /// These two sprites are optional: they are null when the prefab has no Yuan1 or Yuan2 child,
    /// so each use checks them first.
    /// </summary>
    UISprite resSp1;
    UISprite resSp2;
    #endregion 引用
    int x;
    int y;
    /// <summary>
    /// Assigned outside this class; the click handler deactivates it before navigating.
    /// </summary>
    public GameObject parent;
    void Awake() {
        InitPanel();
    }
    void InitPanel() {
        nameTxt = transform.FindChild("nameTxt").GetComponent<UILabel>();
        levelTxt = transform.FindChild("typeTxt").GetComponent<UILabel>();
        durTxt = transform.FindChild("durTxt").GetComponent<UILabel>();
        posBtn = transform.FindChild("posBtn").gameObject;
        resSp = transform.FindChild("Yuan/resSp").GetComponent<UISprite>();
        posTxt = transform.FindChild("posBtn/posTxt").GetComponent<UILabel>();
        armyTxt = transform.FindChild("armyTxt").GetComponent<UILabel>();
        // The conditional uses Unity's object truth test: a missing child gives null, and the
        // field then stays null instead of throwing.
        resSp1 = transform.FindChild("Yuan1/resSp") ? transform.FindChild("Yuan1/resSp").GetComponent<UISprite>() : null;
        resSp2 = transform.FindChild("Yuan2/resSp") ? transform.FindChild("Yuan2/resSp").GetComponent<UISprite>() : null;
        UIEventListener.Get(posBtn).onClick = onMouseClick;
    }
    void onMouseClick(GameObject go) {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        if(go == posBtn) {
            // Order of steps: the list's parent is hidden first, then the stored coordinates are
            // passed on, then the world-war panel is opened.
            parent.SetActive(false);
            main.showWorldWarPos(x, y);
            main.showWorldWarPanel();
        }
    }
    public void OnEnable() {
    }

    public void OnDisable() {
    }

    public void show(WorldWarData.FortressBasicInfo info) {
        gameObject.SetActive(true);
        x = info.x;
        y = info.y;

        armyTxt.gameObject.SetActive(true);
        // The reward icon frame is hidden for fortresses; this overload never fills any sprite.
        resSp.transform.parent.gameObject.SetActive(false);

        nameTxt.text = info.name;
        // For example, level 3 becomes "Lv.3"; the [u] tags underline the coordinate text, such as
        // "(12,7)".
        levelTxt.text = string.Format("Lv.{0}", info.level);
        posTxt.text = string.Format("[u]({0},{1})[/u]", x, y);
        armyTxt.text = info.num.ToString();
        // Shows current over maximum durability, both taken from the fortress info, for example
        // "40/100".
        durTxt.text = string.Format("{0}/{1}", info.durable, info.durable_max);
    }   
    public void show(WorldWarData.FieldInfo info) {
        gameObject.SetActive(true);
        x = info.x;
        y = info.y;

        // All optional parts are hidden first, so a reused row does not keep icons from an entry
        // of another type. A field type other than 2 or 8 ends with these parts hidden and its
        // texts unchanged.
        armyTxt.gameObject.SetActive(false);
        if(resSp)
            resSp.transform.parent.gameObject.SetActive(false);
        if (resSp1)
            resSp1.transform.parent.gameObject.SetActive(false);
        if (resSp2)
            resSp2.transform.parent.gameObject.SetActive(false);
        if(info.type == 2) {
            //个人领地
            resSp.transform.parent.gameObject.SetActive(true);
            // The field id is the key into the personal building table; the maximum durability
            // comes from that table, not from the field info.
            wow_personal_building_info bInfo = (wow_personal_building_info)Cache.WowPersonalBuildingInfoList[info.id];
            nameTxt.text = bInfo.name;
            levelTxt.text = string.Format("Lv.{0}", bInfo.level);
            resSp.spriteName = bInfo.type;
            durTxt.text = string.Format("{0}/{1}", info.durable, bInfo.durable);
            posTxt.text = string.Format("[u]({0},{1})[/u]", x, y);
        } else if(info.type == 8) {
            //军团领地
            wow_alliance_building_info bInfo = (wow_alliance_building_info)Cache.WowAllianceBuildingInfoList[info.id];
            // Type 3 buildings show their plain name; every other type is wrapped in the localized
            // alliance template.
            nameTxt.text = bInfo.type == 3 ? bInfo.name : string.Format(Manager.Language.GetString("Wow3RoleManorItem.allianceTxt", string.Empty), bInfo.name);
            levelTxt.text = string.Format("Lv.{0}", bInfo.level);
            durTxt.text = string.Format("{0}/{1}", info.durable, bInfo.wall_durable);
            posTxt.text = string.Format("[u]({0},{1})[/u]", x, y);
            // Icons appear only when the building defines a wall reward. Entries 0, 1 and 2 of the
            // parsed list feed resSp, resSp1 and resSp2.
            if(!string.IsNullOrEmpty(bInfo.wall_reward)) {
                List<ResInfo> resInfoList = ResInfo.str2list(bInfo.wall_reward);
                if (resSp) {
                    resSp.transform.parent.gameObject.SetActive(true);
                    resSp.spriteName = resInfoList[0].key;
                    // Resizes the sprite to its native size, since each reward icon can differ.
                    resSp.MakePixelPerfect();
                }
                if(resSp1) {
                    resSp1.transform.parent.gameObject.SetActive(true);
                    resSp1.spriteName = resInfoList[1].key;
                    resSp1.MakePixelPerfect();
                }
                if(resSp2) {
                    resSp2.transform.parent.gameObject.SetActive(true);
                    resSp2.spriteName = resInfoList[2].key;
                    resSp2.MakePixelPerfect();
                }
            }
        }
    }
}
