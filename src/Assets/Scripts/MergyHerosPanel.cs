/*
 * Runs the hero-merge screen: clicking one of five slots opens selectPanel, whose callback places
 * the picks read from Data.mergy.selectList into the slots. OK sends the ids of the filled slots
 * under CMD.RoleMerge_hero, and the reply is shown by a two-stage animation. Each slot's id lives
 * on its MergyEqipItem component, and showItemName reads it back from there. The reply callback,
 * the guide bindings and the hero_soul label binding are attached in OnEnable and removed in
 * OnDisable, so they exist only while the panel is active.
 */
using System;
using System.Collections;
using UnityEngine;

public class MergyHerosPanel : BaseMonoBehaviour {

  public UIButton autoBtn;
  public UIButton okBtn;
  public UIButton callBtn;
  public GameObject item1;
  public GameObject item2;
  public GameObject item3;
  public GameObject item4;
  public GameObject item5;

  public MergyItemPanel selectPanel;
  public QuickPanel quickPanel;
  public TipSign tipAuto;

  public ItemBox getItem;
  public ItemBox getItem2;
  public UILabel itemNameTxt;
  public UILabel soulTxt;

  public GameObject black;
  public GameObject effect;
  public UISpriteAnimation winStar;

  private ItemInfo getItemInfo;
  private int soulCount;

  private UILabel callBtnTxt;
  private UILabel autoBtnTxt;
  private UILabel okBtnTxt;
  private UILabel defaultTxt1;
  private UILabel defaultTxt2;
  private UILabel getItem2NameTxt;
  private UILabel continueTxt;

  /// <summary>
  /// Caches labels by fixed child paths; a renamed child makes FindChild return null and the
  /// GetComponent call throw.
  /// </summary>
  private void InitPanel(){
    callBtnTxt = callBtn.transform.FindChild("Label").GetComponent<UILabel>();
    autoBtnTxt = autoBtn.transform.FindChild("Label").GetComponent<UILabel>();
    okBtnTxt = okBtn.transform.FindChild("Label").GetComponent<UILabel>();
    defaultTxt1 = transform.FindChild("Label").GetComponent<UILabel>();
    defaultTxt2 = transform.FindChild("descTxt").GetComponent<UILabel>();
    getItem2NameTxt = getItem2.transform.FindChild("nameTxt").GetComponent<UILabel>();
    continueTxt = transform.FindChild("Panel/black/Label").GetComponent<UILabel>();
    InitDefaultUIlabel();
  }

  private void InitDefaultUIlabel(){
    callBtnTxt.text = Manager.Language.GetString("MergyHerosPanel.callBtnTxt",string.Empty);
    autoBtnTxt.text = Manager.Language.GetString("MergyHerosPanel.autoBtnTxt",string.Empty);
    okBtnTxt.text = Manager.Language.GetString("MergyHerosPanel.okBtnTxt",string.Empty);
    defaultTxt1.text = Manager.Language.GetString("MergyHerosPanel.defaultTxt1",string.Empty);
    defaultTxt2.text = Manager.Language.GetString("MergyHerosPanel.defaultTxt2",string.Empty);
    getItem2NameTxt.text = Manager.Language.GetString("MergyHerosPanel.getItem2NameTxt",string.Empty);
    continueTxt.text = Manager.Language.GetString("ClickCancelTip",string.Empty);
  }

  /// <summary>
  /// One handler serves all nine objects; anything that is not a button or the overlay is treated
  /// as a slot.
  /// </summary>
  public void Awake() {
    InitPanel();
    UIEventListener.Get(autoBtn.gameObject).onClick = onClick;
    UIEventListener.Get(okBtn.gameObject).onClick = onClick;
    UIEventListener.Get(black).onClick = onClick;
    UIEventListener.Get(callBtn.gameObject).onClick = onClick;
    UIEventListener.Get(item1).onClick = onClick;
    UIEventListener.Get(item2).onClick = onClick;
    UIEventListener.Get(item3).onClick = onClick;
    UIEventListener.Get(item4).onClick = onClick;
    UIEventListener.Get(item5).onClick = onClick;
  }

  private void onClick(GameObject go) {
    SoundUtils.PlaySFX(SoundUtils.effect.click);
    if (black == go) {
      black.SetActive(false);
    } else if (go == autoBtn.gameObject) {
      quickPanel.show();
      tipAuto.hide();
    } else if (go == okBtn.gameObject) {
      // Joins the ids of filled slots in slot order, skipping empty ones: slots 1, 3 and 4 holding
      // a, b and c give "a,b,c".
      string ids = string.Empty;
      for (int i = 1; i <= 5; i++) {
        string id = showItemName(i);
        if (!string.IsNullOrEmpty(id)) {
          if (!string.IsNullOrEmpty(ids)) {
            ids += ",";
          }
          ids += showItemName(i);
        }
      }
      LitJson.JsonData jsonData = new LitJson.JsonData();
      jsonData["data"] = ids;
      Socket.Send(CMD.RoleMerge_hero,jsonData);
    } else if (callBtn.gameObject == go) {
      main.hideMergePanel1();
      main.showTavernPanel();
    } else {
      // Slot objects are named "ItemBox" plus their number, so "ItemBox3" gives 3.
      int index = Convert.ToInt32(go.name.Substring("ItemBox".Length));
      // The first pick goes to the clicked slot and the rest fill the other slots in ascending
      // order, each removed from selectList as it is placed; clicking slot 3 with picks A and B
      // puts A in 3 and B in 1, and clears 2, 4 and 5.
      selectPanel.show(MergyItemPanel.MergyType.hero, delegate() {
        ArrayList list = Data.mergy.selectList;
        // Merging needs exactly five picks.
        okBtn.isEnabled = list.Count == 5;
        if (list.Count > 0) {
          showItem(index, (ItemInfo)list[0]);
          list.RemoveAt(0);
        }
        for (int i = 0; i < 5; i++) {
          if (i + 1 == index) {
            continue;
          }
          if (list.Count == 0) {
            showItem(i + 1, null);
          } else {
            showItem(i + 1, (ItemInfo)list[0]);
            list.RemoveAt(0);
          }
        }
      });
    }

  }

  /// <summary>
  /// Every opening starts with empty slots and OK disabled.
  /// </summary>
  private void OnEnable() {
    okBtn.isEnabled = false;
    clear();
    // Subscriptions depend on Socket both here and in OnDisable, which keeps each add paired with
    // its remove.
    if ((Socket != null)){
      Socket.addCallBack(CMD.RoleMerge_hero,InfoBack);
      main.gameGuide.bind(autoBtn.gameObject, new ArrayList() { 18003 });
      main.gameGuide.bind(callBtn.gameObject, new ArrayList() { 18006 });
      main.gameGuide.bind(quickPanel.closeBtn.gameObject, new ArrayList() { 18010 });
      Data.role.bind("hero_soul", soulTxt, true);
    }
  }

  /// <summary>
  /// Stores the merged hero, built from the returned base id with count 1, and the soul amount,
  /// then starts the result animation.
  /// </summary>
  private void InfoBack(LitJson.JsonData msg) {
    Data.collect.update("collectTip", 0);
    string id = msg["data"]["heroid"].ToString();
    getItemInfo = ItemInfo.createItemInfoByBaseId(id, 1);
    soulCount = Convert.ToInt32(msg["data"]["soul"].ToString());
    showMergyMovie();
  }

  private void OnDisable() {
    if (Socket != null) {
      Socket.removeCallBack(CMD.RoleMerge_hero,InfoBack);
      main.gameGuide.unbind(autoBtn.gameObject);
      main.gameGuide.unbind(callBtn.gameObject);
      main.gameGuide.unbind(quickPanel.closeBtn.gameObject);
      Data.role.unbind("hero_soul", soulTxt);
      // Hides the result overlay so it is not shown again when the panel reopens.
      black.SetActive(false);
    }
  }

  /// <summary>
  /// A null info clears the slot's id, which is how the OK handler sees the slot as empty; heroes
  /// show through the slot's HeroBox, other items through the box icon.
  /// </summary>
  public void showItem(int index, ItemInfo info = null) {

    GameObject box = transform.FindChild("ItemBox" + index + "/box").gameObject;
    UISprite ui = box.GetComponent<UISprite>();
    HeroBox heroBox = transform.FindChild("ItemBox" + index + "/HeroBox").GetComponent<HeroBox>();
    MergyEqipItem equipInfo = box.GetComponent<MergyEqipItem>();
    if (info == null) {
      equipInfo.id = string.Empty;
      ui.gameObject.SetActive(false);
      heroBox.hide();
      return;
    }

    equipInfo.id = info.id + string.Empty;
    equipInfo.box.spriteName = ItemConstants.getBoxNameByQuality(info.baseInfo.appraise);

    if (info.baseInfo.type == ItemInfo.TypeHero) {
      ui.gameObject.SetActive(false);
      heroBox.show(info, true);
    } else {
      ui.gameObject.SetActive(true);
      Res.showItemIcon(equipInfo.icon, info.baseInfo.icon + string.Empty, true);
    }
  }

  private string showItemName(int index) {
    GameObject box = gameObject.transform.FindChild("ItemBox" + index + "/box").gameObject;
    MergyEqipItem equipInfo = box.GetComponent<MergyEqipItem>();
    return equipInfo.id;
  }

  /// <summary>
  /// 自动组装红卡
  /// </summary>
  private void showAutoSelect() {
    // Takes the first five bag heroes in bag order; with three heroes, slots 4 and 5 are cleared
    // and OK stays disabled.
    ArrayList heros = Data.bag.getItemByType(ItemInfo.TypeHero);
    for (int i = 0; i < 5; i++) {
      if (i >= heros.Count) {
        showItem(i + 1);
      } else {
        showItem(i + 1, (ItemInfo)heros[i]);
      }
    }
    okBtn.isEnabled = heros.Count >= 5;
  }

  private void clear() {
    for (int i = 0; i < 5; i++) {
      showItem(i + 1);
    }
  }

  /// <summary>
  /// Shows the overlay with both result boxes hidden and restarts the star animation; Invoke calls
  /// delayShowMovie by name after 0.3 seconds, so renaming that method breaks the sequence.
  /// </summary>
  private void showMergyMovie() {
    black.SetActive(true);
    getItem.gameObject.SetActive(false);
    getItem2.gameObject.SetActive(false);
    effect.SetActive(false);
    winStar.ResetToBeginning();
    winStar.Play();
    Invoke("delayShowMovie",0.3f);
  }

  private void delayShowMovie() {
    clear();
    if (getItemInfo != null) {
      getItem.show(getItemInfo, true);
      itemNameTxt.text = ItemConstants.getColorNameByQuality(getItemInfo);
    }
    // The soul box is filled only for a non-zero amount, so 12 souls show "x12".
    if(soulCount!=0)
    {
      getItem2.show(ItemInfo.createItemInfoByBaseId("hero_soul",1),true);
      getItem2.countTxt.text = "x"+soulCount;
    }
    getItem.gameObject.SetActive(true);
    getItem2.gameObject.SetActive(true);
    effect.SetActive(true);
    TweenScale tween = MovieUtils.getComponent<TweenScale>(effect);
    tween.from = new Vector3(1.2f, 1.2f);
    tween.to = new Vector3(1f, 1f);
    tween.duration = 0.2f;
    tween.delay = 0;
    // Resetting first makes the 1.2-to-1 pop replay on every merge.
    tween.ResetToBeginning();
    tween.PlayForward();
  }
}
