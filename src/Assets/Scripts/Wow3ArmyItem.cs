/*
 * Shows one hero of a troop formation. show keeps the record, sets the lock mark and the drag
 * handle, fills the name and the num/max count only when heroid is not 0, and clears the
 * selection; showSelect lights the selection only for a filled slot.
 */
using UnityEngine;

/// <summary>
/// 部队布阵中的一个英雄: 上方阵位(pos 为阵位号)或下方英雄列表(downPos 为列表序号, pos 为 0)
/// </summary>
public class Wow3ArmyItem : BaseMonoBehaviour
{
    public UILabel nameTxt;
    public UILabel numTxt;
    public GameObject selectSp;
    public GameObject lockSp;
    public Wow3ArmyDragItem dragItem;

    public int pos;
    public int downPos;
    public bool isLock;
    public WorldWarData.NewTroopHeroInfo _info;

    public void show(WorldWarData.NewTroopHeroInfo info)
    {
        _info = info;
        lockSp.SetActive(isLock);
        dragItem.gameObject.SetActive(info.heroid != 0);
        hero_info hero = (hero_info)Cache.HeroList[info.heroid];
        nameTxt.text = hero != null ? hero.name : string.Empty;
        numTxt.text = info.heroid != 0 ? string.Format("{0}/{1}", info.num, info.max) : string.Empty;
        selectSp.SetActive(false);
    }

    public void showSelect()
    {
        selectSp.SetActive(_info != null && _info.heroid != 0);
    }
}
