/*
 * Shows one equipment group of a viewed player: the slot icon, a localized title, the group rating
 * and up to five item boxes. A null group still shows the icon and title for its slot type, but
 * every box is hidden and the rating reads 0.
 */
using UnityEngine;

public class PlayerInfoEquipItem : BaseMonoBehaviour
{
    public UISprite major;
    public UILabel titleTxt;
    public UILabel cpiTxt;

    public ItemBox item1;
    public ItemBox item2;
    public ItemBox item3;
    public ItemBox item4;
    public ItemBox item5;

    private UILabel defaultTxt;
    private void Awake()
    {
        // The child named txt is looked up once and given its localized default text.
        defaultTxt = transform.FindChild("txt").GetComponent<UILabel>();
        defaultTxt.text = Manager.Language.GetString("PlayerInfoEquipItem.defaultTxt", "");
    }
    // Use this for initialization
    void Start()
    {

    }

    public void show(PlayerInfoPanel.EquipInfo equip, int type)
    {
        if (equip == null)
        {
            major.spriteName = HeroConstants.getMajor(type);
            // The title joins a key built from the slot type with a shared suffix key, the same
            // way as for a filled group below.
            titleTxt.text = Manager.Language.GetString("Equip.type." + type, "") + Manager.Language.GetString("PlayerInfoEquipItem.titleTxt", "");
            hide();
            return;
        }
   
        major.spriteName = HeroConstants.getMajor(equip.type);
        titleTxt.text = Manager.Language.GetString("Equip.type."+equip.type,"") + Manager.Language.GetString("PlayerInfoEquipItem.titleTxt","");
        cpiTxt.text = equip.cpi + "";

        showEquip(item1, equip.equip.s1);
        showEquip(item2, equip.equip.s2);
        showEquip(item3, equip.equip.s3);
        showEquip(item4, equip.equip.s4);
        showEquip(item5, equip.equip.s5);

    }

    /// <summary>
    /// A null item hides its box. Otherwise initItem prepares the item before the box draws it.
    /// </summary>
    void showEquip(ItemBox box, ItemInfo info) 
    {
        box.gameObject.SetActive(info != null);
        if (info != null)
        {
            info.initItem();
            box.show(info,true);
        }
    }
    private void hide()
    {
        item1.gameObject.SetActive(false);
        item2.gameObject.SetActive(false);
        item3.gameObject.SetActive(false);
        item4.gameObject.SetActive(false);
        item5.gameObject.SetActive(false);
        cpiTxt.text = "0";
    }

}
