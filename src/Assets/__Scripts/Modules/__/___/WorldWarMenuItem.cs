/*
 * A single icon-and-text entry. Each show method sets a sprite name, either fixed or taken from
 * the item, and a label, then activates the object, so one prefab can show a role name, an
 * alliance, a level or a per-hour resource income.
 */
using UnityEngine;
using LitJson;

public class WorldWarMenuItem : BaseMonoBehaviour {
    UISprite iconSp;
    UILabel getTxt;

    void Awake()
    {
        InitPanel();
    }

    void InitPanel()
    {
        iconSp = transform.FindChild("iconSp").GetComponent<UISprite>();
        getTxt = transform.FindChild("getTxt").GetComponent<UILabel>();
    }

    public void OnEnable()
    {
    }

    public void OnDisable()
    {
    }

    public void showRoleName(string nameStr)
    {
        iconSp.spriteName = "Troops";
        getTxt.text = nameStr;
        this.gameObject.SetActive(true);
    }

    public void showAlliance(string nameStr)
    {
        iconSp.spriteName = "banner_red";
        getTxt.text = nameStr;
        this.gameObject.SetActive(true);
    }

    public void showLevel(int level)
    {
        iconSp.spriteName = "garrison";
        // The level is appended straight after the localized text with no separator, so level 5
        // ends the label in "5".
        getTxt.text = Manager.Language.GetString("WorldWarMenuItem.getTxt", string.Empty) + level;
        this.gameObject.SetActive(true);
    }

    public void showRes(ItemInfo resInfo)
    {
        iconSp.spriteName = resInfo.baseInfo.icon;
        // Uses NGUI colour markup: [ffff00] turns the name yellow and [-] restores the previous
        // colour. For example, a name "Wood" with num 120 gives "[ffff00]Wood[-] +120/h".
        getTxt.text = "[ffff00]" + resInfo.baseInfo.name + "[-] +" + resInfo.num + "/h";
        this.gameObject.SetActive(true);
    }
}
