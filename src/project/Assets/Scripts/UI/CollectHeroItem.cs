/*
 * Draws one hero card in the collection view. show() stores the item, collection id and position,
 * draws the hero and its name, and sets the masks. update() then checks whether that slot is
 * already collected. mask1 marks a hero held in the bag, mask2 one not held, and both hide once
 * the slot is collected. A tap confirms through a dialog and sends Collect_set with type 2 for a
 * collected slot or type 1 while mask1 is up; any other tap does nothing.
 */
using UnityEngine;
using LitJson;
using System;

public class CollectHeroItem : BaseMonoBehaviour
{
    public HeroBox hero;
    public UISprite major;
    public GameObject mask1;
    public GameObject mask2;

    private ItemInfo _info;

    /// <summary>
    /// id and pos are sent unchanged in every Collect_set request from this card.
    /// </summary>
    public int id = 0;
    public int pos = 0;
    /// <summary>
    /// Set by update(); chooses which dialog a tap opens.
    /// </summary>
    public bool has = false;

    private UILabel heroNameTxt;
    public UILabel nameTxt;

    public void Awake()
    {
        heroNameTxt = transform.FindChild("mask1/heroNameTxt").GetComponent<UILabel>();

        heroNameTxt.text = Manager.Language.GetString("CollectHeroItem.heroNameTxt");

        UIEventListener.Get(gameObject).onClick = ButtonClick;
    }

    private void ButtonClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        // One request object is built per tap and filled only if the player confirms.
        JsonData data = new JsonData();

        if (has)
        {
            Dialog.show(Manager.Language.GetString("DialogDefaultTitle"), string.Format( Manager.Language.GetString("CollectHeroItem.Dialog"),nameTxt.text), delegate(bool yes)
            {
                if (yes)
                {
                    data["type"] = 2;
                    data["id"] = id;
                    data["pos"] = pos;
                    Socket.Send(CMD.Collect_set, data);
                }
            });
        }
        else
        {
            if (mask1.activeSelf)
            {
                Dialog.show(Manager.Language.GetString("DialogDefaultTitle"), string.Format (Manager.Language.GetString("CollectHeroItem.Dialog1"),nameTxt.text), delegate(bool yes)
                {
                    if (yes)
                    {
                        data["type"] = 1;
                        data["id"] = id;
                        data["pos"] = pos;
                        Socket.Send(CMD.Collect_set, data);
                    }
                });
            }
        }
    }

    public void show(ItemInfo info, int sid, int spos)
    {
        _info = info;
        id = sid;
        pos = spos;
        // The hero id is the second colon-separated field of loot_id, so x:105 gives 105.
        int heroId = Convert.ToInt32(StringUtil.Split(info.baseInfo.loot_id, ":")[1]);
        hero_info hinfo = (hero_info)Cache.HeroList[heroId];

        major.spriteName = HeroConstants.getMajor(hinfo);

        hero.show(info, true);

        nameTxt.text = ItemConstants.getColorNameByQuality(info);

        gameObject.SetActive(true);

        // First guess from the bag count; update() clears both masks right after if the slot is
        // already collected.
        mask1.SetActive(Data.bag.getItemCount(info.sysid) > 0);
        mask2.SetActive(!mask1.activeSelf);

        update();
    }

    public void update() 
    {
        // Before show() or without collection data the masks are left as they are.
        if (_info == null || Data.collect == null) { return; }

        has = Data.collect.checkHas(id, pos);

        if (has)
        {
            mask1.SetActive(false);
            mask2.SetActive(false);
        }
        else
        {
            mask1.SetActive(Data.bag.getItemCount(_info.sysid) > 0);
            mask2.SetActive(!mask1.activeSelf);
        }
    } 

    /// <summary>
    /// type 1 hides both masks; any other value shows mask1 and hides mask2.
    /// </summary>
    public void updateHero(int type)
    { 
        if (type==1)
        {
            mask1.SetActive(false);
            mask2.SetActive(false);
        }
        else
        {
            mask1.SetActive(true);
            mask2.SetActive(!mask1.activeSelf);
        }
    }

    public void hide()
    {
        gameObject.SetActive(false);
    }
}
