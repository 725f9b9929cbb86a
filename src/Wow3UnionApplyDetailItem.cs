/*
 * Shows one pending application to the union as a row with the applicant's name and agree and
 * reject buttons, filled by show when the detail scroll view clones it. Agree and reject each
 * record this row as the panel's selected item and send the applicant's uid to the server;
 * clicking the name opens that player's information panel.
 */
using UnityEngine;
using LitJson;

public class Wow3UnionApplyDetailItem : BaseMonoBehaviour {
    //列表
    [HideInInspector]
    public Wow3UnionApplyDetailScrollView list;

    public GameObject okBtn;
    public GameObject cancelBtn;
    public UILabel nameTxt;
    private WorldWarData.AllianceApplyInfo _info;

    public Wow3UnionApplyDetailPanel panel;

    private UILabel cancelTxt;
    private UILabel okTxt;
    private string uid;

    private void Awake() {
        cancelTxt = cancelBtn.transform.FindChild("cancelTxt").GetComponent<UILabel>();
        cancelTxt.text = Manager.Language.GetString("Wow3UnionApplyDetailItem.cancelTxt");
        okTxt = okBtn.transform.FindChild("okTxt").GetComponent<UILabel>();
        okTxt.text = Manager.Language.GetString("FirendScrollItem.agreeBtnTxt");

        UIEventListener.Get(okBtn).onClick = onClick;
        UIEventListener.Get(cancelBtn).onClick = onClick;

        UIEventListener.Get(nameTxt.gameObject).onClick = onClick;
    }

    /// <summary>
    /// One handler serves all three clickable objects and tells them apart by reference; show must
    /// have run first, since every branch reads _info or uid.
    /// </summary>
    private void onClick(GameObject go) {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        if (go == okBtn) {
            panel.selectItem = this;
            JsonData json = new JsonData();
            json["uid"] = _info.uid;
            Socket.Send(CMD.WorldWar_agree, json);
        }
        else if (go == cancelBtn) {
            panel.selectItem = this;
            JsonData json = new JsonData();
            json["uid"] = _info.uid;
            Socket.Send(CMD.WorldWar_reject, json);
        }
        else if (go == nameTxt.gameObject) {
            main.showWow3InformationPanel(uid, 1);
        }
    }

    public void show(WorldWarData.AllianceApplyInfo info) {
        gameObject.SetActive(true);

        _info = info;
        uid = info.uid;
        this.nameTxt.text = string.Format(Manager.Language.GetString("Wow3UnionApplyDetailItem.nameTxt"), info.role_name);
    }
}
