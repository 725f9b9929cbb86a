/*
 * Drives a merge screen with two tabs, one for equipment and one for heroes. Enabling the panel
 * registers a socket callback, requests merge info and binds guide steps; disabling it removes
 * these and hides both sub-panels. show picks which tab to open from its argument and the player's
 * level compared with each tab's unlock level.
 */
using System.Collections;
using UnityEngine;

public class MergyPanel : BaseMonoBehaviour {

  public GameObject returnBtn;

  public UIToggle equipToggle;
  public UIToggle heroToggle;

  public GameObject equipPanel;
  public MergyHerosPanel herosPanel;

  public TipSign tipEquip;
  public TipSign tipHero;
  public TipSign tipAutoHero;

  private UILabel title;

  public void Awake() {
    title = transform.FindChild("bg/title").GetComponent<UILabel>();
    title.text = Manager.Language.GetString("MergyPanel.title",string.Empty);
    
    // All three controls share one handler, which tells them apart by comparing the clicked
    // object.
    UIEventListener.Get(returnBtn).onClick = onClick;
    UIEventListener.Get(equipToggle.gameObject).onClick = onClick;
    UIEventListener.Get(heroToggle.gameObject).onClick = onClick;

  }

  private void onClick(GameObject go) {
    SoundUtils.PlaySFX(SoundUtils.effect.click);
    if (returnBtn == go) {
      main.hideMergePanel1();
      main.showIndexPanel();
    } else if (equipToggle.gameObject == go) {
      tipEquip.hide();
    } else if (heroToggle.gameObject == go) {
      tipHero.hide();
    }
  }


  private void OnEnable() {
    if ((Socket != null))
    {
      // The callback is registered before the request is sent so the reply has a handler;
      // OnDisable removes the same pair.
      Socket.addCallBack(CMD.RoleMerge_info,InfoBack);
      Socket.Send(CMD.RoleMerge_info);
      main.gameGuide.bind(returnBtn, new ArrayList() { 18005 });
      main.gameGuide.bind(heroToggle.gameObject, new ArrayList() { 18002 });
    }
  }

  public void show(int count = 0) {
    tipEquip.show(Data.mergy.equipTip, true);
    tipHero.show(Data.mergy.heroTip, true);
    tipAutoHero.show(Data.mergy.heroTip, true);

    // The hero tab is forced when the equipment toggle is already hidden or its unlock level is
    // not reached, e.g. show(0) at too low a level opens heroes.
    if(!equipToggle.gameObject.activeSelf || Data.role.level < ((menus)Cache.MenusList["MergePanel_EquipMergy"]).level)
    {
      equipPanel.gameObject.SetActive(false);
      count = 1;
    }

    // Only 0 and 1 open a sub-panel; any other value opens neither.
    switch (count) {
      case 0:
        equipToggle.value = true;
        tipEquip.hide();
        equipPanel.gameObject.SetActive(true);
        break;
      case 1:
        heroToggle.value = true;
        tipHero.hide();
        herosPanel.gameObject.SetActive(true);
        break;
    }

    menus mergyEquip = (menus)Cache.MenusList["MergePanel_EquipMergy"];
    if (Data.role.level < mergyEquip.level)
    {
      equipToggle.gameObject.SetActive(false);
    }

    menus mergyHero = (menus)Cache.MenusList["MergePanel_HeroMergy"];
    if (Data.role.level < mergyHero.level)
    {
      heroToggle.gameObject.SetActive(false);
    }
  }

  private void InfoBack(LitJson.JsonData msg) {
    // Loads the reply's data field into Data.mergy, then calls its init.
    Data.mergy.initData(msg["data"]);
    Data.mergy.init();
  }

  private void OnDisable() {
    if (Socket != null) {
      Socket.removeCallBack(CMD.RoleMerge_info,InfoBack);
      main.gameGuide.unbind(returnBtn);
      main.gameGuide.unbind(heroToggle.gameObject);
      equipPanel.gameObject.SetActive(false);
      herosPanel.gameObject.SetActive(false);
    }
  }
}
