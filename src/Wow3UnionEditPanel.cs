/*
 * Officer-management dialog for one union member, opened by show with that member's name and
 * position. The OK button acts on the first checked toggle in the order box1, box5, box4, box3,
 * box2, box6, and each choice becomes a WorldWar_op request built by operation for the member
 * selected on the member panel. Transferring goes through a nested confirmation panel that needs a
 * typed value, and dissolving goes through a yes/no dialog; textup refreshes the per-position
 * counts from Data.worldWar.
 */
using UnityEngine;
using LitJson;

public class Wow3UnionEditPanel : BaseMonoBehaviour {

    public UIToggle box1;
    public UIToggle box2;
    public UIToggle box3;
    public UIToggle box4;
    public UIToggle box5;
    public UIToggle box6;

    public GameObject closeBtn;
    public GameObject okBtn;

    public UILabel descTxt;

    public UILabel num1;
    public UILabel num2;
    public UILabel num3;

    public UIInput inputTxt;
    public GameObject orangeBtn;
    public GameObject onBtn;
    public GameObject closeBtn2;

    /// <summary>
    /// Nested confirmation panel for the transfer; its title, tip and button labels are read from
    /// it in Awake, and it is hidden on each show.
    /// </summary>
    public GameObject Wow3UnionTransferPanel;

    private UILabel titleTxt;
    private UILabel orangeTxt;
    private UILabel Content1;
    private UILabel Content2;
    private UILabel Content3;
    private UILabel Content4;
    private UILabel Content5;
    private UILabel Content6;
    private UILabel Content11;
    private UILabel Content22;
    private UILabel Content33;
    private UILabel Content44;
    private UILabel Content55;
    private UILabel Content66;

    private UILabel titleTxt2;
    private UILabel tipTxt;
    private UILabel closeTxt;
    private UILabel okTxt;

    public Wow3UnionMemberPanel panel;

    private void Awake() {
        titleTxt = transform.FindChild("Sprite/Label").GetComponent<UILabel>();
        orangeTxt = okBtn.transform.FindChild("Label").GetComponent<UILabel>();

        Content1 = box1.transform.FindChild("Content").GetComponent<UILabel>();
        Content2 = box2.transform.FindChild("Content").GetComponent<UILabel>();
        Content3 = box3.transform.FindChild("Content").GetComponent<UILabel>();
        // Content4 and Content44 are read from box6 and Content6 from box4, so each label's text
        // key follows that pairing; box4 gets no Content2 label.
        Content4 = box6.transform.FindChild("Content").GetComponent<UILabel>();
        Content5 = box5.transform.FindChild("Content").GetComponent<UILabel>();
        Content6 = box4.transform.FindChild("Content").GetComponent<UILabel>();

        Content11 = box1.transform.FindChild("Content2").GetComponent<UILabel>();
        Content22 = box2.transform.FindChild("Content2").GetComponent<UILabel>();
        Content33 = box3.transform.FindChild("Content2").GetComponent<UILabel>();
        Content44 = box6.transform.FindChild("Content2").GetComponent<UILabel>();
        Content55 = box5.transform.FindChild("Content2").GetComponent<UILabel>();

        titleTxt2 = Wow3UnionTransferPanel.transform.FindChild("Sprite/Label").GetComponent<UILabel>();
        tipTxt = Wow3UnionTransferPanel.transform.FindChild("bg/tipTxt").GetComponent<UILabel>();
        closeTxt = Wow3UnionTransferPanel.transform.FindChild("bg/noBtn/Label").GetComponent<UILabel>();
        okTxt = Wow3UnionTransferPanel.transform.FindChild("bg/OrangeBtn/Label").GetComponent<UILabel>();

        titleTxt.text = Manager.Language.GetString("Wow3UnionEditPanel.titleTxt");
        orangeTxt.text = Manager.Language.GetString("BtnEnsure");

        Content1.text = Manager.Language.GetString("Wow3UnionEditPanel.Content1");
        Content2.text = Manager.Language.GetString("Wow3UnionEditPanel.Content2");
        Content3.text = Manager.Language.GetString("Wow3UnionEditPanel.Content3");
        Content4.text = Manager.Language.GetString("Wow3UnionEditPanel.Content4");
        Content5.text = Manager.Language.GetString("Wow3UnionEditPanel.Content5");
        Content6.text = Manager.Language.GetString("Wow3UnionEditPanel.Content6");

        Content11.text = Manager.Language.GetString("Wow3UnionEditPanel.Content11");
        Content22.text = Manager.Language.GetString("Wow3UnionEditPanel.Content22");
        Content33.text = Manager.Language.GetString("Wow3UnionEditPanel.Content33");
        Content44.text = Manager.Language.GetString("Wow3UnionEditPanel.Content44");
        Content55.text = Manager.Language.GetString("Wow3UnionEditPanel.Content55");

        titleTxt2.text = Manager.Language.GetString("Wow3UnionEditPanel.titleTxt2");
        tipTxt.text = Manager.Language.GetString("Wow3UnionEditPanel.tipTxt");
        closeTxt.text = Manager.Language.GetString("BtnCancel");
        okTxt.text = Manager.Language.GetString("BtnEnsure");

        UIEventListener.Get(closeBtn).onClick = onClick;
        UIEventListener.Get(okBtn).onClick = onClick;

        UIEventListener.Get(orangeBtn).onClick = onClick;

        UIEventListener.Get(onBtn).onClick = onClick;
        UIEventListener.Get(closeBtn2).onClick = onClick;

    }
    private void onClick(GameObject go) {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        if (go == closeBtn) {
            this.gameObject.SetActive(false);
        }
        else if (go == okBtn) {
            // Only the first checked toggle in this order is acted on; with none checked nothing
            // is sent and the dialog stays open.
            if (box1.value)//弹劾官员
            {
                operation(1, 2);
            }
            else if (box5.value)//转让大王
            {
                // Transfer sends nothing yet; it only opens the nested panel, whose orange button
                // sends the request.
                Wow3UnionTransferPanel.gameObject.SetActive(true);
            }
            else if (box4.value)//解散
            {
                // Dissolve is sent only after the player confirms, and operation(3, 0) carries no
                // pos.
                Dialog.show(Manager.Language.GetString("Wow3UnionEditPanel.box4.1"), string.Format(Manager.Language.GetString("Wow3UnionEditPanel.box4.2")), (yes) => {
                    if (yes) {
                        operation(3, 0);
                    }
                });
            }
            else if (box3.value)//任命书记
            {
                operation(1, 4);
            }
            else if (box2.value)//任命城防
            {
                operation(1, 5);
            }
            else if (box6.value)//任命财务
            {
                operation(1, 3);
            }
        }
        else if (orangeBtn == go) {//转让
            // The transfer is sent only when the typed value equals "8"; any other text shows a
            // tip and nothing is sent.
            if (inputTxt.value == "8") {
                operation(2, 0);
            }
            else {
                Tip.show(Manager.Language.GetString("Wow3UnionEditPanel.orangeBtn"), 20);
            }
        }
        else if (onBtn == go || closeBtn2 == go) {
            Wow3UnionTransferPanel.SetActive(false);
        }
    }

    /// <summary>
    /// Builds {type, pos, uid} and hides the dialog; pos is left out when 0, so operation(1, 4)
    /// sends type 1, pos 4 and the uid, while operation(2, 0) sends only type and uid. The uid
    /// comes from the member panel's selectItem, which must be set before OK is pressed.
    /// </summary>
    void operation(int type, int pos) {
        JsonData json = new JsonData();
        json["type"] = type;//2 转让 1操作
        if (pos != 0) json["pos"] = pos;
        json["uid"] = panel.selectItem._info.uid;

        Socket.Send(CMD.WorldWar_op, json);
        this.gameObject.SetActive(false);
    }

    public void show(string name, int _pos) {
        gameObject.SetActive(true);

        // Positions are reset to fixed values on every show so the shift below is applied once
        // rather than accumulating over repeated opens.
        box5.gameObject.transform.localPosition = new Vector3(-207, -30, 0);
        box4.gameObject.transform.localPosition = new Vector3(-207, -100, 0);
        box6.gameObject.SetActive(!(_pos == 3));
        // When _pos is 3, box6 is hidden and box5 and box4 move up 70 into its space: box5 goes
        // from y -30 to 40 and box4 from -100 to -30.
        if (_pos == 3) {
            box5.gameObject.transform.localPosition = new Vector3(box5.gameObject.transform.localPosition.x, box5.gameObject.transform.localPosition.y + 70, 0);
            box4.gameObject.transform.localPosition = new Vector3(box4.gameObject.transform.localPosition.x, box4.gameObject.transform.localPosition.y + 70, 0);
        }
        descTxt.text = string.Format(Manager.Language.GetString("Wow3UnionEditPanel.descTxt"), name);
        // The nested transfer panel always starts closed.
        Wow3UnionTransferPanel.gameObject.SetActive(false);
        textup();
    }

    public void textup() {
        // Denominators are fixed, so a count of 1 in position2 reads "(1/2)".
        num1.text = string.Format("({0}/1)", Data.worldWar.position1);
        num2.text = string.Format("({0}/2)", Data.worldWar.position2);
        num3.text = string.Format("({0}/2)", Data.worldWar.position3);
    }
}
