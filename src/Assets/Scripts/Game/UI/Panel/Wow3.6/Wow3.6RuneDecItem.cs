/*
 * One rune row in a multi-select list. show draws the rune's name, enchant and upgrade from cached
 * config and restores its highlight from decSelect. A click flips the highlight, stores it in
 * decSelect and reports the id and new state to the panel.
 */
using UnityEngine;

public class RuneDecItem : BaseMonoBehaviour
{
    public WorldWarRuneData.RuneInfo _info;
    public UISprite runeBg;
    public UISprite runeIcon;
    public UILabel runeNameTxt;
    public UILabel runeFumoValue;
    public UILabel runeUpValue;
    public GameObject yellowBox;


    private RuneDecPanel _panel;

    void Start()
    {
        UIEventListener.Get(gameObject).onClick = OnClicked;
    }

    private void OnClicked(GameObject go)
    {
        yellowBox.SetActive(!yellowBox.activeSelf);
        // The state is read after the toggle, so the info and the panel both get the new value.
        // _panel must already have been set by show.
        _info.decSelect = yellowBox.activeSelf;
        _panel.setRune(_info.id, yellowBox.activeSelf);
    }

    public void show(WorldWarRuneData.RuneInfo info, RuneDecPanel panel)
    {
        gameObject.SetActive(true);
        _panel = panel;
        _info = info;
        wow_rune_info itemData = (wow_rune_info) Cache.WowRuneInfoList[info.sysid];
        // 魔符名
        runeNameTxt.text = ItemConstants.getColorNameByQuality(itemData.name, itemData.quality);
        // 魔符附魔
        wow_rune_enchant enchantData = (wow_rune_enchant) Cache.WowRuneEnchantList[itemData.quality];
        runeFumoValue.text = string.Format("{0}/{1}", info.enchant, enchantData.enchant_num);
        runeUpValue.text = "+" + info.upgrade;

        runeBg.spriteName = itemData.icon_2.ToString();
        runeBg.MakePixelPerfect();
        runeIcon.spriteName = itemData.icon_1.ToString();
        runeIcon.MakePixelPerfect();
        runeIcon.transform.localPosition = Data.worldwarrune.GetIconLocalPos(itemData.shape);
        yellowBox.SetActive(_info.decSelect);

    }

}
