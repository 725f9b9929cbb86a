/*
 * Scroll list that clones a KeepScrollItem prefab under its grid on each call. A given message is
 * read for a uid, which is looked up in Cache.HeroList, and for an expire value.
 */
using UnityEngine;

public class RecuitHeroList : DynamicScrollView
{

    public KeepScrollItem itemObject;

    public GameObject addItem(LitJson.JsonData msg, bool locked = false)
    {
        hero_info hi_info = msg == null ? null : (hero_info)Cache.HeroList[(int)msg["uid"]];

        var expire = msg == null ? 0 : (int)msg["expire"];
        GameObject newObject = NGUITools.AddChild(grid.gameObject, itemObject.gameObject);
        KeepScrollItem kitem = newObject.GetComponent<KeepScrollItem>();
        return newObject;
    }
}
