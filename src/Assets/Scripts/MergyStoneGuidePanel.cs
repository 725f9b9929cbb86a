/*
 * Lists the exchange offers whose visible_level the player's level has reached. show sorts the
 * cached offers in place by visible_level in descending order, then rebuilds the scroll rows. It
 * keeps each row's component so that getStoneItemById can find a row by offer id later.
 */
using System.Collections.Generic;

using UnityEngine;

public class MergyStoneGuidePanel : BaseMonoBehaviour {

  public GameObject closeBtn;
  public MergyStoneGuideScrollView scroll;
  
  private List<MergyStoneGuideItem> mergyStoneGuideItemList;

  private UILabel title;

  public void Awake() {
    title = transform.FindChild("bg/Label").GetComponent<UILabel>();
    title.text = Manager.Language.GetString("MergyStoneGuidePanel.title",string.Empty);
    mergyStoneGuideItemList = new List<MergyStoneGuideItem>();
    UIEventListener.Get(closeBtn).onClick = onClick;
  }

  private void onClick(GameObject go) {
    SoundUtils.PlaySFX(SoundUtils.effect.click);
    if (go == closeBtn) {
      gameObject.SetActive(false);
    }
  }

  public void show() {
    gameObject.SetActive(true);
    
    // Bubble sort on the shared Cache.NewEquipExchangeList, indexed from 1 to Count; it swaps
    // neighbours whose left level is lower, so levels 5, 20, 10 end as 20, 10, 5.
    for (int i = 1; i <= Cache.NewEquipExchangeList.Count; i++) {
      for (int j = 1; j <= Cache.NewEquipExchangeList.Count - i; j++) {
        if (((new_equip_exchange)(Cache.NewEquipExchangeList[j])).visible_level < ((new_equip_exchange)(Cache.NewEquipExchangeList[j + 1])).visible_level) {
          new_equip_exchange temp = (new_equip_exchange)(Cache.NewEquipExchangeList[j]);
          Cache.NewEquipExchangeList[j] = (new_equip_exchange)(Cache.NewEquipExchangeList[j + 1]);
          Cache.NewEquipExchangeList[j + 1] = temp;
        }
      }
    }
    
    scroll.removeItems();
    // The lookup list is replaced on each show, so it holds only the rows from the latest call.
    mergyStoneGuideItemList = new List<MergyStoneGuideItem>();
    for (int i = 1; i <= Cache.NewEquipExchangeList.Count; i++) {
      new_equip_exchange item = (new_equip_exchange)(Cache.NewEquipExchangeList[i]);
      if (Data.role.level >= item.visible_level ) {
        GameObject itemObj = scroll.addItem(item);
        mergyStoneGuideItemList.Add(itemObj.GetComponent<MergyStoneGuideItem>());
        itemObj.SetActive(true);
      }
    }
    scroll.Reposition();
  }

  /// <summary>
  /// Returns null when no visible row has this id.
  /// </summary>
  public MergyStoneGuideItem getStoneItemById(int id) {
    for (int i = 0; i < mergyStoneGuideItemList.Count; i++) {
      MergyStoneGuideItem item = mergyStoneGuideItemList[i];
      if (item._info.id == id) {
        return item;
      }
    }
    return null;
  }
}
