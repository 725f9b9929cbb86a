/*
 * One attachment slot in a mail. show fills the slot's frame, icon, optional hero background and
 * quantity from an ItemInfo. While the slot is held down, a tooltip shows the item's
 * quality-coloured name and its description, and the tooltip is hidden on release.
 */
using UnityEngine;

/// <summary>
/// 邮件内容
/// </summary>
public class EmailContentItem : BaseMonoBehaviour
{
    public UISprite box;
    public UISprite icon;
    public UISprite heroBg;
    public UILabel nameTxt;
    public UILabel countTxt;

    /// <summary>
    /// onPress reads this property, so pressing a slot before show has set it has nothing to
    /// describe.
    /// </summary>
    public ItemInfo info { get; set; }

    public void Awake()
    {
        UIEventListener.Get(this.gameObject).onClick = onClick;
        UIEventListener.Get(this.gameObject).onPress = onPress;

        nameTxt.gameObject.SetActive(false);
    }

    private void onClick(GameObject go)
    {
    }

    private void onPress(GameObject go, bool state)
    {
        if (state)
        {
            string tips = ItemConstants.getColorNameByQuality(info) + "\n" + info.baseInfo.desc;
            UITooltip.Show(tips);
        }
        else
        {
            UITooltip.Hide();
        }
    }

    public void show(ItemInfo finfo)
    {
        this.gameObject.SetActive(true);
        info = finfo;
        box.spriteName = ItemConstants.getBoxNameByQuality(info.baseInfo.appraise);
        Res.showItemIcon(icon, info, true);

        // heroBg is optional; slots without one skip the hero styling entirely.
        if (heroBg != null)
        {
            if (info.baseInfo.type == ItemInfo.TypeHero)
            {
                heroBg.gameObject.SetActive(true);
                // The hero background sprite name is built from the appraise value, for example
                // "iconColor3" when appraise is 3.
                heroBg.spriteName = string.Format("iconColor{0}", info.baseInfo.appraise);
            }
            else
            {
                heroBg.gameObject.SetActive(false);
            }
        }
        countTxt.text = "x" + finfo.num;
    }
}
