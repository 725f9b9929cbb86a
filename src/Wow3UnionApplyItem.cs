/*
 * Shows one union in the list a player can apply to, with its name, level, member count and city,
 * and apply and cancel-application buttons. Both buttons send the same WorldWar_apply command,
 * differing only in type, and record this row and that type on the parent panel; apply then
 * switches the buttons to match a type. Clicking the name opens that union's panel.
 */
using UnityEngine;
using LitJson;

public class Wow3UnionApplyItem : BaseMonoBehaviour {

    public UILabel nameTxt;
    public UILabel levelTxt;
    public UILabel memberTxt;
    public UILabel cityTxt;
    public GameObject applyBtn;
    public GameObject cancelBtn;

    private UILabel applyBtnTxt;
    private UILabel cancelBtnTxt;

    public UILabel applyTxt;

    public Wow3UnionApplyPanel panel;

    public WorldWarData.AllianceCheckInfo _info;

    /// <summary>
    /// Last action requested from this row: 1 for apply, 2 for cancel; it is set before the request
    /// is sent.
    /// </summary>
    public int type;

    private void Awake() {
        applyBtnTxt = applyBtn.transform.FindChild("Label").GetComponent<UILabel>();
        cancelBtnTxt = cancelBtn.transform.FindChild("Label").GetComponent<UILabel>();

        applyBtnTxt.text = Manager.Language.GetString("Wow3RankingPanel.applyTxt");
        cancelBtnTxt.text = Manager.Language.GetString("BtnCancel");
        applyTxt.text = Manager.Language.GetString("Wow3UnionApplyItem.applyTxt");

        UIEventListener.Get(applyBtn).onClick = onClick;
        UIEventListener.Get(cancelBtn).onClick = onClick;

        UIEventListener.Get(nameTxt.gameObject).onClick = onClick;
    }

    private void onClick(GameObject go) {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        if (applyBtn == go) {
            type = 1;
            panel.selectItem = this;
            JsonData json = new JsonData();
            json["type"] = 1;
            json["id"] = _info.id;
            Socket.Send(CMD.WorldWar_apply, json);
        }
        else if (cancelBtn == go) {
            type = 2;
            panel.selectItem = this;
            JsonData json = new JsonData();
            json["type"] = 2;
            json["id"] = _info.id;
            Socket.Send(CMD.WorldWar_apply, json);
        }
        else if (nameTxt.gameObject == go) {
            main.showWow3UnionPanel(_info.id);
        }
    }

    public void show(WorldWarData.AllianceCheckInfo info) {
        gameObject.SetActive(true);
        _info = info;
        // NGUI's [u] tag underlines the name, which Awake makes clickable.
        this.nameTxt.text = "[u]" + info.name;
        this.levelTxt.text = info.level;
        // Shown as current over maximum, for example 12/30.
        this.memberTxt.text = info.num + "/" + info.max;

        if (info.apply == 1) {//申请过
            cancelBtn.gameObject.SetActive(true);
            applyTxt.gameObject.SetActive(true);
            applyBtn.gameObject.SetActive(false);
        }
        else {//未申请过
            cancelBtn.gameObject.SetActive(false);
            applyTxt.gameObject.SetActive(false);
            applyBtn.gameObject.SetActive(true);
        }

        // A city of 0 leaves cityTxt untouched; otherwise the id is looked up in
        // Cache.WowCityMapList and cast to wow_city_map for its name.
        if (info.city != 0) {
            wow_city_map wow_city_map = (wow_city_map)Cache.WowCityMapList[info.city];
            cityTxt.text = wow_city_map.name;
        }
    }

    /// <summary>
    /// Uses the same layout as show: 1 shows the cancel button and applied label, and any other
    /// value shows only the apply button.
    /// </summary>
    public void apply(int _type) {
        if (_type == 1) {
            cancelBtn.gameObject.SetActive(true);
            applyTxt.gameObject.SetActive(true);
            applyBtn.gameObject.SetActive(false);
        }
        else {
            cancelBtn.gameObject.SetActive(false);
            applyTxt.gameObject.SetActive(false);
            applyBtn.gameObject.SetActive(true);
        }
    }
}
