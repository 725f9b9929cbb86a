/*
 * Shows a selection dialog listing the unlocked bag items of one kind (equipment, heroes or wake
 * stones) and reports the checked rows back to the caller. show resets the shared Data.mergy
 * counters and sets how many rows may be checked, and the rows themselves enforce that limit.
 * Pressing OK gathers the checked rows into Data.mergy.selectList and runs the stored callback
 * once.
 */
using System;
using System.Collections;
using UnityEngine;

public class MergyItemPanel : BaseMonoBehaviour {

  public enum MergyType
  {
    equip,
    hero,
    stone
  }

  public GameObject returnBtn;
  public GameObject okBtn;
  public UILabel titleTxt;
  public UILabel countTxt;
  public MergyItemList scroll;

  public Action callback;

  public GameObject bg;

  private UILabel descTxt;
  private UILabel okBtnTxt;

  public void Awake() {
    descTxt = transform.FindChild("bg1/descTxt").GetComponent<UILabel>();
    okBtnTxt = okBtn.transform.FindChild("Label").GetComponent<UILabel>();
    descTxt.text = Manager.Language.GetString("MergyItemPanel.descTxt",string.Empty);
    okBtnTxt.text = Manager.Language.GetString("BtnEnsure",string.Empty);
    
    UIEventListener.Get(returnBtn).onClick = onClick;
    UIEventListener.Get(okBtn).onClick = onClick;
  }

  private void onClick(GameObject go) {
    // Both buttons close the dialog and restore bg, which show hides while the dialog is open.
    bg.SetActive(true);
    SoundUtils.PlaySFX(SoundUtils.effect.click);
    if (go == okBtn) {
      // Rebuilds the selection from the rows' check marks, replacing the list the rows kept while
      // being clicked; after the callback reads it, both the callback and the list are cleared, so
      // one show serves one callback.
      Data.mergy.selectList = getGouItem();
      if (callback != null) {
        callback();
        callback = null;
        Data.mergy.selectList = null;
      }
    }
    gameObject.SetActive(false);
  }

  /// <summary>
  /// 显示对应类别的 MergyItemPanel 窗口
  /// </summary>
  /// <param name="type">1.装备 2.红卡 3.升星石</param>
  /// <param name="act">回调函数</param>
  public void show(MergyType type, Action act) {
    bg.SetActive(false);
    ArrayList list = null;
    callback = act;
    Data.mergy.select = 0;
    Data.mergy.selectList = null;

    if (type == MergyType.equip) {
      // The limit is 6 for equipment, 5 for heroes and 1 for stones; MergyListItem ignores further
      // checks once Data.mergy.select reaches it.
      Data.mergy.max = 6;
      titleTxt.text = Manager.Language.GetString("MergyItemPanel.title.1",string.Empty);
      list = Data.bag.getEquipByType(ItemInfo.EquipAll);
      list.Sort(new ItemCpiCompare());
    } else if (type == MergyType.hero) {
      Data.mergy.max = 5;
      titleTxt.text = Manager.Language.GetString("MergyItemPanel.title.2",string.Empty);
      list = Data.bag.getItemByType(ItemInfo.TypeHero);
      list.Sort(new HeroComposeCompare());
    } else if (type == MergyType.stone) {
      titleTxt.text = Manager.Language.GetString("MergyItemPanel.title.3",string.Empty);
      Data.mergy.max = 1;
      list = Data.bag.getItemBySysId("wake_stone_");
    }

    gameObject.SetActive(true);
    scroll.removeItems();
    if (list != null) {
      int len = list.Count;

      for (int i = 0; i < len; i++) {
        ItemInfo info = (ItemInfo)list[i];
        // Locked items (is_lock not 0) are never offered.
        if (info.is_lock == 0) {
          scroll.addItem(info);
        }
      }
    }
    scroll.Reposition();
  }

  // 获取已选择的
  public ArrayList getGouItem() {
    MergyListItem[] items = scroll.GetComponentsInChildren<MergyListItem>();
    ArrayList list = new ArrayList();
    for (int i = 0; i < items.Length; i++) {
      if (items[i].gou.activeSelf) {
        list.Add(items[i].info);
      }
    }
    return list;
  }

  public void hide() {
    gameObject.SetActive(false);
    bg.SetActive(true);
  }

  /// <summary>
  /// Both comparers compare y against x, so lists sort in descending order: cpi 50 comes before cpi
  /// 30.
  /// </summary>
  class ItemCpiCompare : IComparer {
    public int Compare(object x, object y) {
      ItemInfo xx = (ItemInfo)y;
      ItemInfo yy = (ItemInfo)x;
      return xx.cpi - yy.cpi;
    }
  }

  class HeroComposeCompare : IComparer {
    public int Compare(object x, object y) {
      ItemInfo xx = (ItemInfo)y;
      ItemInfo yy = (ItemInfo)x;
      return xx.baseInfo.hero_compose_index - yy.baseInfo.hero_compose_index;
    }
  }
}
