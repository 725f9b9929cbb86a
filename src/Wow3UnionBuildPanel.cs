/*
 * Dialog for creating a union from a typed name: the orange button sends the name to the server
 * and registers this dialog on the apply panel, and allid finishes the flow by storing the name,
 * closing both panels and opening the union panel.
 */
using UnityEngine;
using LitJson;

public class Wow3UnionBuildPanel : BaseMonoBehaviour {

    public GameObject closeBtn;
    public UIInput inputTxt;
    public GameObject orangeBtn;
    public UILabel reqTxt;
    public UILabel freeTxt;

    public Wow3UnionApplyPanel panel;

    private UILabel titleTxt;
    private UILabel txt1;
    private UILabel orangeBtnTxt;

    private void Awake() {
        titleTxt = transform.FindChild("Sprite/Label").GetComponent<UILabel>();
        txt1 = transform.FindChild("bg/txt").GetComponent<UILabel>();
        orangeBtnTxt = orangeBtn.transform.FindChild("Label").GetComponent<UILabel>();

        titleTxt.text = Manager.Language.GetString("Wow3UnionBuildPanel.titleTxt");
        txt1.text = Manager.Language.GetString("Wow3UnionBuildPanel.txt1");
        orangeBtnTxt.text = Manager.Language.GetString("Wow3UnionBuildPanel.orangeBtnTxt");

        UIEventListener.Get(orangeBtn).onClick = onClick;

        // Cuts the name to its first six characters, but only when the input is submitted; a click
        // on the orange button sends whatever value is present.
        EventDelegate.Add(inputTxt.onSubmit, delegate() {
            if (inputTxt.value.Length > 6) {
                inputTxt.value = inputTxt.value.Substring(0, 6);
            }
        });

        UIEventListener.Get(closeBtn).onClick = onClick;
    }

    private void onClick(GameObject go) {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        if (go == orangeBtn) {
            panel.buildPanel = this;
            JsonData json = new JsonData();
            json["name"] = inputTxt.value;
            Socket.Send(CMD.WorldWar_createAlliance, json);
        }
        else if (go == closeBtn) {
            this.gameObject.SetActive(false);
        }
    }

    public void show() {
        this.gameObject.SetActive(true);
    }

    /// <summary>
    /// Stores the input text itself as alliance_id and opens the union panel with an empty id.
    /// </summary>
    public void allid() {
        Data.worldWar.alliance_id = inputTxt.value;
        this.gameObject.SetActive(false);
        this.panel.gameObject.SetActive(false);
        main.showWow3UnionPanel(string.Empty);
    }

}
