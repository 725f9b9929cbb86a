/*
 * Shows one row of the selection list, with a check mark (gou). In selection mode a click updates
 * the shared Data.mergy.select count and selectList, while in decompose mode it only toggles the
 * mark. show fills the row's frame, icon, name and counters from an ItemInfo and leaves the row
 * unchecked.
 */
using System;
using System.Collections;
using UnityEngine;

public class MergyListItem : BaseMonoBehaviour {

  public ItemInfo info { get; set; }
  public GameObject gou;
  public UISprite heroBg;
  public UISprite box;
  public UISprite icon;
  public UISprite star;
  public UISprite classSign;
  public UILabel starTxt;
  public UILabel levelTxt;
  public UILabel nameTxt;
  public UILabel countTxt;

  private bool _isDecompose;

  public void Awake() {
    UIEventListener.Get(gameObject).onClick = onClick;
  }

  private void onClick(GameObject go) {
    if (!_isDecompose) {
      if (Data.mergy.selectList == null) {
        Data.mergy.selectList = new ArrayList();
      }

      // Once something is selected, further equipment must match its equip_type and further heroes
      // its hero_compose_index; a mismatching click does nothing.
      if (info.baseInfo.type == ItemInfo.TypeEquip && Data.mergy.selectList.Count > 0) {
        ItemInfo item = (ItemInfo)Data.mergy.selectList[0];
        if (item.baseInfo.equip_type != info.baseInfo.equip_type) {
          return;
        }
      }

      if (info.baseInfo.type == ItemInfo.TypeHero && Data.mergy.selectList.Count > 0) {
        ItemInfo item = (ItemInfo)Data.mergy.selectList[0];
        if (item.baseInfo.hero_compose_index != info.baseInfo.hero_compose_index) {
          return;
        }
      }

      int count = Data.mergy.select;
      // Unchecking is always allowed, but checking stops at the maximum: with max 5 and five rows
      // checked, a click on a sixth row is ignored.
      if (!gou.activeSelf && count >= Data.mergy.max) {
        return;
      }
      if (gou.activeSelf) {
        count--;
        Data.mergy.selectList.Remove(info);
      } else {
        count++;
        Data.mergy.selectList.Add(info);
      }

      Data.mergy.select = count;
      gou.SetActive(!gou.activeSelf);
    } else {
      gou.SetActive(!gou.activeSelf);
    }
  }

  /// <summary>
  /// 显示一个item.
  /// </summary>
  public void show(ItemInfo finfo, bool isDecompose = false) {
    info = finfo;
    _isDecompose = isDecompose;
    if (finfo.baseInfo.type == ItemInfo.TypeEquip) {
      box.spriteName = ItemConstants.getBoxNameByQuality(info.quality);
      Res.showItemIcon(icon, info.baseInfo.icon + string.Empty, true);
      star.gameObject.SetActive(true);
      heroBg.gameObject.SetActive(false);
      starTxt.text = "+" + info.level;
    } else {
      box.spriteName = ItemConstants.getBoxNameByQuality(info.baseInfo.appraise);
      Res.showHeadIcon(icon, info.baseInfo.icon + string.Empty, true);
      star.gameObject.SetActive(false);
      heroBg.gameObject.SetActive(true);
      // HBox 相框
      heroBg.spriteName = "iconColor" + finfo.baseInfo.appraise;

      // 拆英雄，获得兵种
      string[] list = finfo.baseInfo.loot_id.Split(':');
      // The hero's class comes from the number after the first ':' in loot_id, so "x:7"
      // initialises hero 7; a loot_id without ':' makes this throw.
      int value = Convert.ToInt32(list[1]);
      HeroInfo hinfo = new HeroInfo();
      hinfo.initHero(value);
      classSign.spriteName = HeroConstants.getClassStr(hinfo.baseInfo);
    }
    levelTxt.text = string.Empty + info.cpi;
    levelTxt.gameObject.SetActive(ItemInfo.TypeEquip == info.baseInfo.type);
    countTxt.text = finfo.num + string.Empty;
    // The stack count appears only when at most one item may be picked, which is the stone mode
    // that MergyItemPanel sets before it adds rows.
    countTxt.gameObject.SetActive(Data.mergy.max == 1);
    // For type 4 the first six characters of the name are dropped before colouring; the colour
    // index is effect_base plus one.
    nameTxt.text = info.baseInfo.type==4?ItemConstants.getColorNameByQuality(info.baseInfo.name.Substring(6), info.baseInfo.effect_base + 1)  :  ItemConstants.getColorNameByQuality(info.baseInfo.name, info.baseInfo.effect_base + 1);
    gou.SetActive(false);
  }
}
