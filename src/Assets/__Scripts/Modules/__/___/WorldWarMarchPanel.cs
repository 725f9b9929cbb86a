/*
 * Hosts three sub-panels (pack, resources and shop) and shows one of them per call to show, chosen
 * by an integer type. Child buttons, labels and sub-panels are looked up by fixed paths in Awake.
 * The close button and three return buttons all go to one click handler, which plays a click sound
 * and matches the sender against each cached reference. Closing only deactivates this game object,
 * so show can bring the panel back later.
 */
using UnityEngine;
using LitJson;

public class WorldWarMarchPanel : BaseMonoBehaviour {
    GameObject closeBtn;
    GameObject returnBtn1;
    GameObject returnBtn2;
    GameObject returnBtn3;
    UILabel Label1;
    UILabel Label2;
    UILabel Label3;
    UILabel Label4;

    /// <summary>
    /// Last type passed to show; it starts at 1, the pack sub-panel.
    /// </summary>
    int _type = 1;
    WorldWarPackPanel packPanel;
    WorldWarResourcesPanel resourcesPanel;
    WorldWarShopPanel shopPanel;
    int finnishBackType;

    void Awake() {
        InitPanel();
    }

    void InitPanel() {
        closeBtn = transform.FindChild("closeBtn").gameObject;
        returnBtn1 = transform.FindChild("ScrollView/btnGrid/returnBtn1").gameObject;
        returnBtn2 = transform.FindChild("ScrollView/btnGrid/returnBtn2").gameObject;
        returnBtn3 = transform.FindChild("ScrollView/btnGrid/returnBtn3").gameObject;
        Label1 = transform.FindChild("ScrollView/btnGrid/returnBtn1/Label").GetComponent<UILabel>();
        Label2 = transform.FindChild("ScrollView/btnGrid/returnBtn2/Label").GetComponent<UILabel>();
        Label3 = transform.FindChild("ScrollView/btnGrid/returnBtn3/Label").GetComponent<UILabel>();
        Label4 = transform.FindChild("ScrollView/btnGrid/returnBtn4/Label").GetComponent<UILabel>();
        packPanel = transform.FindChild("packPanel").GetComponent<WorldWarPackPanel>();
        resourcesPanel = transform.FindChild("resourcesPanel").GetComponent<WorldWarResourcesPanel>();
        shopPanel = transform.FindChild("shopPanel").GetComponent<WorldWarShopPanel>();

        // All four buttons share one delegate, so the handler must tell them apart by comparing
        // the sender.
        UIEventListener.Get(closeBtn).onClick = onMouseClick;
        UIEventListener.Get(returnBtn1).onClick = onMouseClick;
        UIEventListener.Get(returnBtn2).onClick = onMouseClick;
        UIEventListener.Get(returnBtn3).onClick = onMouseClick;
    }

    void onMouseClick(GameObject go) {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        if (go == closeBtn) {
            this.gameObject.SetActive(false);
        } else if (go == returnBtn1) {
        } else if (go == returnBtn2) {
        } else if (go == returnBtn3) {
        }
    }

    public void OnEnable() {
        if (Socket) {
        }
    }

    public void OnDisable() {
    }

    /// <summary>
    /// Activating first means that, for a panel starting inactive, Unity runs Awake here and the
    /// sub-panel references exist before they are used below.
    /// </summary>
    public void show(int type) {
        this.gameObject.SetActive(true);
        _type = type;

        // All three sub-panels are hidden before one is chosen, so switching type never leaves the
        // previous one visible; a type outside 1 to 3 leaves all of them hidden.
        packPanel.gameObject.SetActive(false);
        resourcesPanel.gameObject.SetActive(false);
        shopPanel.gameObject.SetActive(false);

        switch (_type)
        {
            case 1:
                packPanel.show();
                break;
            case 2:
                resourcesPanel.show();
                break;
            case 3:
                shopPanel.show();
                break;
            default:
                break;
        }
    }
}
