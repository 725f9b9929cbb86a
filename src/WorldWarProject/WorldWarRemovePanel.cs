/*
 * Confirmation panel for a move to a map position. showInfo stores the target in vec and opens the
 * panel, and confirming sends that position to the server. Awake caches the child widgets once and
 * routes every button to one click handler, which plays the click sound first. Close, cancel and a
 * confirmed send all just hide the panel, and nothing here waits for a reply.
 */
using UnityEngine;

public class WorldWarRemovePanel : BaseMonoBehaviour
{
    private GameObject closeBtn;
    private UILabel descTxt;
    private UILabel consumeTxt;
    private UILabel surplusTxt;
    private UILabel whetherTxt;
    private GameObject addBtn;
    private UILabel numTxt;
    private GameObject okBtn;
    private GameObject cancelBtn;
    private UILabel hintTxt;
    private UILabel confirmTxt1;
    private UILabel cancelTxt;

    /// <summary>
    /// Target position passed to showInfo. It is read only when okBtn is clicked, so it must be set
    /// before the panel is confirmed.
    /// </summary>
    private Vector2 vec;

    private void Awake()
    {
        InitPanel();
    }

    private void InitPanel()
    {
        closeBtn = transform.FindChild("closeBtn").gameObject;
        descTxt = transform.FindChild("descTxt").GetComponent<UILabel>();
        consumeTxt = transform.FindChild("consumeTxt").GetComponent<UILabel>();
        surplusTxt = transform.FindChild("surplusTxt").GetComponent<UILabel>();
        whetherTxt = transform.FindChild("whetherTxt ").GetComponent<UILabel>();
        addBtn = transform.FindChild("addBtn").gameObject;
        numTxt = transform.FindChild("numTxt").GetComponent<UILabel>();
        okBtn = transform.FindChild("okBtn").gameObject;
        cancelBtn = transform.FindChild("cancelBtn").gameObject;
        hintTxt = transform.FindChild("Sprite/hintTxt").GetComponent<UILabel>();
        confirmTxt1 = transform.FindChild("okBtn/confirmTxt1").GetComponent<UILabel>();
        cancelTxt = transform.FindChild("cancelBtn/cancelTxt").GetComponent<UILabel>();

        UIEventListener.Get(closeBtn).onClick = onMouseClick;
        UIEventListener.Get(addBtn).onClick = onMouseClick;
        UIEventListener.Get(okBtn).onClick = onMouseClick;
        UIEventListener.Get(cancelBtn).onClick = onMouseClick;
    }

    void onMouseClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);

        if (go == closeBtn)
        {
            gameObject.SetActive(false);
        }
        else if (go == addBtn)
        {
            // The add button only logs itself, and the panel stays open.
            Debug.Log(addBtn);
        }
        else if (go == okBtn)
        {
            // The request body holds only the stored x and y. For example, showInfo(new
            // Vector2(12, 30)) followed by a confirm sends x=12, y=30 with WorldWar_move.
            LitJson.JsonData p = new LitJson.JsonData();
            p["x"] = vec.x;
            p["y"] = vec.y;
            Socket.Send(CMD.WorldWar_move, p);
            gameObject.SetActive(false);
        }
        else if (go == cancelBtn)
        {
            gameObject.SetActive(false);
        }
    }

    public void OnEnable()
    {
    }

    public void OnDisable()
    {
    }

    public void showInfo(Vector2 posInfo)
    {
        vec = posInfo;
        gameObject.SetActive(true);
    }
}
