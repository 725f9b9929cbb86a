/*
 * Draws one collection entry. show() sets its ring sprite, name and icon, marks it done, and turns
 * on a tip badge when Data.collect.canTip says so. A tap highlights it, passes its info and itself
 * to the panel, and hides the badge.
 */
using UnityEngine;

public class CollectItem : BaseMonoBehaviour
{
    public UISprite bg;
    public UISprite icon;

    public UILabel nameTxt;

    public TipSign tipNum;

    public GameObject select;
    public GameObject done;

    private hero_collect_info info;

    public CollectPanel panel;

    public void Awake()
    {
        UIEventListener.Get(gameObject).onClick = onClick;
    }

    private void onClick(GameObject go)
    {
        select.SetActive(true);
        panel.showSelect(info, this);
        tipNum.hide();
    }

    public void show(hero_collect_info minfo)
    {
        info = minfo;
        // The ring sprite follows appraise, so appraise 3 uses fettersring3.
        bg.spriteName = "fettersring"+info.appraise;
        nameTxt.text = HeroConstants.getHeroName(info.name, info.appraise);
        done.SetActive(Data.collect.isDone(minfo));

        // show() only ever switches the badge on; a tap is what hides it.
        if (Data.collect.canTip(minfo))
        {
            tipNum.show(1, true);
        }

        icon.spriteName = minfo.icon + "";
    }
}
