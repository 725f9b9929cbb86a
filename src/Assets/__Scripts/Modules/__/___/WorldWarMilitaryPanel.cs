/*
 * Looks up four selection buttons, their labels and a title by fixed paths in Awake, and routes
 * all four buttons to one click handler. The handler plays the click sound and logs whichever
 * button was pressed.
 */
using UnityEngine;
using LitJson;

public class WorldWarMilitaryPanel : BaseMonoBehaviour {
    GameObject SelectBtn1;
    GameObject SelectBtn2;
    GameObject SelectBtn3;
    GameObject SelectBtn4;

    UILabel SelectTxt1;
    UILabel SelectTxt2;
    UILabel SelectTxt3;
    UILabel SelectTxt4;

    UILabel titleTxt;

    void Awake() {
        InitPanel();
    }

    /// <summary>
    /// Each label path mirrors its button path, with SelectTxtN nested under SelectBtnN inside
    /// btnGrid2, so renaming a button in the hierarchy means updating both lookups.
    /// </summary>
    void InitPanel() {
        SelectBtn1 = transform.FindChild("btnGrid2/SelectBtn1").gameObject;
        SelectBtn2 = transform.FindChild("btnGrid2/SelectBtn2").gameObject;
        SelectBtn3 = transform.FindChild("btnGrid2/SelectBtn3").gameObject;
        SelectBtn4 = transform.FindChild("btnGrid2/SelectBtn4").gameObject;

        SelectTxt1 = transform.FindChild("btnGrid2/SelectBtn1/SelectTxt1").GetComponent<UILabel>();
        SelectTxt2 = transform.FindChild("btnGrid2/SelectBtn2/SelectTxt2").GetComponent<UILabel>();
        SelectTxt3 = transform.FindChild("btnGrid2/SelectBtn3/SelectTxt3").GetComponent<UILabel>();
        SelectTxt4 = transform.FindChild("btnGrid2/SelectBtn4/SelectTxt4").GetComponent<UILabel>();

        titleTxt = transform.FindChild("titleTxt").GetComponent<UILabel>();

        UIEventListener.Get(SelectBtn1).onClick = onMouseClick;
        UIEventListener.Get(SelectBtn2).onClick = onMouseClick;
        UIEventListener.Get(SelectBtn3).onClick = onMouseClick;
        UIEventListener.Get(SelectBtn4).onClick = onMouseClick;
    }

    /// <summary>
    /// The sender is matched by reference against the cached buttons; any other object falls
    /// through after the sound plays.
    /// </summary>
    void onMouseClick(GameObject go) {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        if (go == SelectBtn1) {
            Debug.Log(SelectBtn1);
        } else if (go == SelectBtn2) {
            Debug.Log(SelectBtn2);
        } else if (go == SelectBtn3) {
            Debug.Log(SelectBtn3);
        } else if (go == SelectBtn4) {
            Debug.Log(SelectBtn4);
        }
    }

    public void OnEnable() {
    }

    public void OnDisable() {
    }
}
