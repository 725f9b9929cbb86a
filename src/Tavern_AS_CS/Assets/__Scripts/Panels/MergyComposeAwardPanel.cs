/*
 * Shows the result card for a composed item: its quality frame, coloured name with level, icon,
 * description, score, score difference against what is equipped, and its summed properties. Awake
 * gathers the eight property labels and wires the backdrop click. show fills everything from one
 * ItemInfo. Clicking the backdrop turns three items on the linked NewEquipMergePanel back on and
 * hides this card again.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MergyComposeAwardPanel : BaseMonoBehaviour
{
	public GameObject mBg;
	public GameObject infoBg;
    public GameObject black;
    public UISprite box;
    public UISprite icon;
    public UILabel itemName;
    public UILabel scoreTxt;
    public UILabel defTxt;
    public UILabel propTxt1;
    public UILabel propTxt2;
    public UILabel propTxt3;
    public UILabel propTxt4;
    public UILabel propTxt5;
    public UILabel propTxt6;
    public UILabel propTxt7;
	public UILabel propTxt8;
	public UILabel descTxt;
	public UISpriteAnimation effect1;
	public UISpriteAnimation effect2;
	public GameObject effectRound;
	public UISpriteAnimation effectStar;
    public NewEquipMergePanel newEquipMergePanel;

	private List<UILabel> propList;
	private UILabel defaultTxt;

	public void Awake()
	{
		defaultTxt = transform.FindChild("mBg/bg/Label").GetComponent<UILabel>();
		defaultTxt.text = Manager.Language.GetString("ClickCancelTip");

		// List order sets display order: the highest property total goes into propTxt1, the next
		// into propTxt2, and so on.
		propList   = new List<UILabel>(){ propTxt1, propTxt2, propTxt3, propTxt4,propTxt5,propTxt6,propTxt7,propTxt8};
		UIEventListener.Get(black).onClick = onClick;
	}

    /// <summary>
    /// Dismisses the card; the merge panel's three items are reactivated before this panel hides
    /// itself.
    /// </summary>
    private void onClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        newEquipMergePanel.item1.SetActive(true);
        newEquipMergePanel.item2.SetActive(true);
        newEquipMergePanel.item3.SetActive(true);
        gameObject.SetActive(false);
    }

    public void show(ItemInfo info)
    {
        gameObject.SetActive(true);
        box.spriteName   = ItemConstants.getBoxNameByQuality(info.quality);
        itemName.text = ItemConstants.getColorNameByQuality(info.baseInfo.name, Convert.ToInt32(info.baseInfo.effect_base) + 1) + " + " + info.level;
        Res.showItemIcon(icon, info, true);
		descTxt.text = info.baseInfo.desc;
        scoreTxt.text = Manager.Language.GetString("MergyComposeAwardPanel.scoreTxt", info.cpi);

        // Collects whatever is equipped in slots 1 to 5 for the same equip type. After the
        // ascending sort, list[0] is the lowest score, so the difference is measured against the
        // weakest equipped piece, or against 0 when nothing is equipped.
        ArrayList list = new ArrayList();
        for (int i = 1; i <= 5; i++)
        {
            var eq = Data.equip.getEquipOn(info.baseInfo.equip_type, i);
            if (eq != null) list.Add(eq); 
        }
        list.Sort(new CpiCompare());

	    var equip = list.Count > 0 ? (ItemInfo) list[0] : null;
        var defValue = equip == null ? 0 : equip.cpi;
        var curValue = info.cpi - defValue;
        // E.g. cpi 1200 against a lowest equipped 1000 shows a green "+200", against 1500 it shows
        // a red "-300", and equal scores leave the label empty.
        if (curValue > 0)
        {
            defTxt.text = "[00FF00] +" + curValue + "[-]";
        }
        else if (curValue < 0)
        {
            defTxt.text = "[FF0000] " + curValue + "[-]";
        }
        else
        {
            defTxt.text = string.Empty;
        }
        // Blanks all eight labels first so lines from a previously shown item do not linger.
        foreach (var item in propList)
        {
            item.text = string.Empty;
        }
        var majorTable = info.getMajorProps();
        var minorTable = info.getMinorProps();
        // Adds each major property into the minor table, so minorTable ends up holding the total
        // per property. E.g. major atk 50 plus minor atk 20 gives atk 70; a key found only in the
        // major table is added with its major value.
        foreach (DictionaryEntry item in majorTable)
        {
            int minorValue = minorTable.ContainsKey(item.Key) ? (int) minorTable[item.Key] : 0;
            var value = (int) item.Value + minorValue;
            minorTable[item.Key] = value;
        }
        var j = 0;
        var names = new string[minorTable.Count];
        var values = new int[minorTable.Count];
        minorTable.Keys.CopyTo(names, 0);
        minorTable.Values.CopyTo(values, 0);
        // Sorts values ascending while carrying names along, then reverses both, so names[i] still
        // belongs to values[i] and the largest total comes first.
        Array.Sort(values, names);
        Array.Reverse(values);
        Array.Reverse(names);
        for (var i = 0; i < names.Length; i++)
        {
            var prop = propList[j];
            prop.gameObject.SetActive(true);
            prop.text = Manager.Language.GetString("Equip.prop." + names[i]) + "+" + values[i];
            j++;
        }
    }

    class CpiCompare : IComparer
    {
        public int Compare(object x, object y)
        {
            var item1 = (ItemInfo)x;
            var item2 = (ItemInfo)y;
            // Subtraction gives ascending order by cpi: 300 against 500 returns -200, placing 300
            // first.
            return item1.cpi - item2.cpi;
        }
    }
}
