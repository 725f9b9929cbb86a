/*
 * Shows one row of the material picker: the rune's quality-colored name, enchant count, upgrade
 * level, icon and a selection border. Clicking flips the border, stores the new state in the
 * rune's devSelect flag and reports the id to the owning RuneDevSelPanel. show sets the border
 * from devSelect, so a recycled row reflects the current choice.
 */
using LitJson;
using UnityEngine;

public class RuneDevSelectItem : BaseMonoBehaviour
{
	public WorldWarRuneData.RuneInfo _info;

	public UISprite runeBg;

	public UISprite runeIcon;

	public GameObject boxBorder;

	public UILabel runeNameTxt;

	public UILabel runeFumoValue;

	public UILabel runeUpValue;

	private bool select;

	private RuneDevSelPanel _panel;

	private void Start()
	{
		UIEventListener.Get(base.gameObject).onClick = OnClicked;
	}

	private void OnClicked(GameObject go)
	{
		boxBorder.SetActive(!boxBorder.activeSelf);
		_info.devSelect = boxBorder.activeSelf;
		_panel.setRune(_info.id, boxBorder.activeSelf);
	}

	public void show(WorldWarRuneData.RuneInfo info, RuneDevSelPanel panel)
	{
		base.gameObject.SetActive(true);
		_panel = panel;
		_info = info;
		wow_rune_info wow_rune_info = (wow_rune_info)Cache.WowRuneInfoList[info.sysid];
		runeNameTxt.text = ItemConstants.getColorNameByQuality(wow_rune_info.name, wow_rune_info.quality);
		runeFumoValue.text = info.enchant.ToString();
		runeUpValue.text = "+" + info.upgrade;
		runeBg.spriteName = wow_rune_info.icon_2.ToString();
		runeBg.MakePixelPerfect();
		runeIcon.spriteName = wow_rune_info.icon_1.ToString();
		runeIcon.MakePixelPerfect();
		runeIcon.transform.localPosition = Data.worldwarrune.GetIconLocalPos(wow_rune_info.shape);
		boxBorder.SetActive(info.devSelect);
	}
}
