/*
 * Resolves a tile panel's close and screen buttons plus its name, occupation, remaining,
 * efficiency, profit, number, time, grade and news labels by fixed child paths in Awake. Both
 * buttons go to one click handler, which plays the click sound and logs the pressed button. show
 * only activates the panel.
 */
using UnityEngine;
using LitJson;

public class WorldWarOwnPanel : BaseMonoBehaviour {
    GameObject closeBtn;
    GameObject screenOpenBtn;
    UILabel nameTxt;
    UILabel occupyTxt;
    UILabel surplusTxt;
    UILabel efficiTxt;
    UILabel profitTxt1;
    UILabel profitTxt2;
    UILabel numberTxt;
    UILabel timeTxt;
    UILabel gradeTxt;
    UILabel newsTxt;

    void Awake() {
        InitPanel();
    }

    /// <summary>
    /// Several labels are nested under other widgets: nameTxt under occupyTxt, numberTxt under
    /// surplusTxt, timeTxt under efficiTxt and gradeTxt under Sprite. Moving a parent in the
    /// hierarchy breaks these paths.
    /// </summary>
    void InitPanel() {
        closeBtn = transform.FindChild("closeBtn").gameObject;
        screenOpenBtn = transform.FindChild("screenOpenBtn").gameObject;


        nameTxt = transform.FindChild("occupyTxt/nameTxt").GetComponent<UILabel>();
        occupyTxt = transform.FindChild("occupyTxt").GetComponent<UILabel>();
        surplusTxt = transform.FindChild("surplusTxt").GetComponent<UILabel>();
        efficiTxt = transform.FindChild("efficiTxt").GetComponent<UILabel>();
        profitTxt1 = transform.FindChild("profitTxt1").GetComponent<UILabel>();
        profitTxt2 = transform.FindChild("profitTxt2").GetComponent<UILabel>();
        numberTxt = transform.FindChild("surplusTxt/numberTxt").GetComponent<UILabel>();
        timeTxt = transform.FindChild("efficiTxt/timeTxt").GetComponent<UILabel>();
        gradeTxt = transform.FindChild("Sprite/gradeTxt").GetComponent<UILabel>();
        newsTxt = transform.FindChild("screenOpenBtn/newsTxt").GetComponent<UILabel>();

        UIEventListener.Get(closeBtn).onClick = onMouseClick;
        UIEventListener.Get(screenOpenBtn).onClick = onMouseClick;
    }

    /// <summary>
    /// The sender is compared by reference against the two objects cached in InitPanel.
    /// </summary>
    void onMouseClick(GameObject go) {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        if (go == closeBtn) {
            Debug.Log(closeBtn);
        } else if (go == screenOpenBtn) {
            Debug.Log(screenOpenBtn);
        }
    }

    public void OnEnable() {
    }

    public void OnDisable() {
    }

    /// <summary>
    /// Activating triggers Awake on first display when the panel starts inactive; tileInfo is not
    /// read here.
    /// </summary>
    public void show(WorldWarData.TileInfo tileInfo) {
        this.gameObject.SetActive(true);
    }
}
