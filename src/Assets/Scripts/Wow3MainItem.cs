/*
 * Fills one troop card. show hides the lock mark and writes the id, power and num/max labels.
 * showLock drops the record, sets isLock and shows the lock mark without touching the labels.
 */
using UnityEngine;

/// <summary>
/// 一支部队: 编号、战力与兵力; 未开放时显示锁
/// </summary>
public class Wow3MainItem : BaseMonoBehaviour
{
    public UILabel nameTxt;
    public UILabel powerTxt;
    public UILabel numTxt;
    public GameObject black;
    public UILabel blackTxt;
    public GameObject lockSp;

    public bool isLock;
    public WorldWarData.NewTroopInfo _info;

    public void show(WorldWarData.NewTroopInfo info)
    {
        _info = info;
        lockSp.SetActive(false);
        nameTxt.text = string.Format(Manager.Language.GetString("Wow3MainItem.nameTxt"), info.id);
        powerTxt.text = string.Format(Manager.Language.GetString("Wow3MainItem.powerTxt"), info.power);
        numTxt.text = string.Format("{0}/{1}", info.num, info.max);
    }

    public void showLock()
    {
        _info = null;
        isLock = true;
        lockSp.SetActive(true);
    }
}
