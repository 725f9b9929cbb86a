/*
 * Draws one item slot: a quality frame, an icon, an optional hero or rune background and an "x"
 * count. While the slot is pressed it shows a tooltip with the item's coloured name and
 * description. The three show overloads take a full ItemInfo, a bare icon with quality and count,
 * or a rune with a shape. Only the ItemInfo overload stores itemInfo, which the press tooltip
 * reads. openPress turns the tooltip on and off.
 */
using UnityEngine;

/**
 * 物品格子
 * */
public class ItemBox : BaseMonoBehaviour
{
    public UISprite box;
    public UISprite icon;
    public UISprite heroBg;
    public UILabel countTxt;
    public ItemInfo itemInfo;
    public bool openPress=true;

    public void Awake()
    {
            UIEventListener.Get(gameObject).onPress = onPress;
    }

    void onPress(GameObject go, bool state)
    {
        if (openPress) {
            // A slot that never received an ItemInfo shows no tooltip, because the string-based
            // overloads do not set the field.
            if (itemInfo == null) {
                return;
            }
            if (state) {
                string msg = ItemConstants.getColorNameByQuality(itemInfo) + "\n" + itemInfo.baseInfo.desc;
                UITooltip.Show(msg);
            }
            else {
                UITooltip.Hide();
            }
        }
    }

    void OnEnable()
    {

    }

    void OnDisable()
    {
        // Hides the tooltip here so that one opened by a press does not stay on screen after the
        // slot is disabled.
        if (openPress) {
            UITooltip.Hide();
        }
    }


    void onClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
    }

    public void show(ItemInfo info, bool showCount = true)
    {
        // The rune overload moves the icon per shape, so this overload resets it to the default
        // offset (1,-2).
        icon.transform.localPosition=new Vector3(1,-2,0);
        itemInfo = info;
        box.spriteName = ItemConstants.getBoxNameByQuality(info.baseInfo.appraise);
        if (info.baseInfo.type == ItemInfo.TypeHero)
        {
            Res.showHeadIcon(icon, info.baseInfo.icon, true);
            // The background sprite name comes from quality; for example, appraise 3 gives
            // "iconColor3".
            heroBg.spriteName = "iconColor" + info.baseInfo.appraise;
            heroBg.gameObject.SetActive(true);
        }
        else
        {
            Res.showItemIcon(icon, info.baseInfo.icon, true);
            // heroBg is checked before use here, while the hero branch and the rune overload use
            // it directly.
            if (heroBg)
            {
                heroBg.gameObject.SetActive(false);
            }
        }
        countTxt.gameObject.SetActive(showCount);
        countTxt.text = "x" + StringUtil.formatCount(info.num);
    }

    public void show(string iconStr, int quality, long count, bool showCount = true)
    {
        icon.transform.localPosition=new Vector3(1,-2,0);
        Res.showItemIcon(icon, iconStr, true);
        if (heroBg)
        {
            heroBg.gameObject.SetActive(false);
        }
        box.spriteName = ItemConstants.getBoxNameByQuality(quality);
        countTxt.gameObject.SetActive(showCount);
        countTxt.text = "x" + StringUtil.formatCount(count);
    }

    public void show(string runeShape, string runeIcon, int quality, int count, int shape, bool showCount = true)
    {
        Res.showItemIcon(icon, runeIcon, true);
        // In the rune overload, heroBg holds the rune shape sprite.
        Res.showItemIcon(heroBg, runeShape, true);

        // Shapes 1 and 3 share the offset (0,-2). Any value outside 1 to 4 falls back to the
        // default (1,-2).
        switch (shape)
        {
            case 1:
                //表1
                icon.transform.localPosition = new Vector3(0, -2, 0);
                break;
            case 2:
                //表2
                icon.transform.localPosition = new Vector3(0, -12, 0);
                break;
            case 3:
                icon.transform.localPosition = new Vector3(0, -2, 0);
                break;
            case 4:
                icon.transform.localPosition = new Vector3(1, 3, 0);
                break;
            default:
                icon.transform.localPosition = new Vector3(1, -2, 0);
                break;
        }
        heroBg.gameObject.SetActive(true);
        box.spriteName = ItemConstants.getBoxNameByQuality(quality);
        countTxt.gameObject.SetActive(showCount);
        countTxt.text = "x" + StringUtil.formatCount(count);
    }
}
