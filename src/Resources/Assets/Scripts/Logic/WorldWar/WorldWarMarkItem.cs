/*
 * Shows one saved map mark in a list row and lets the player delete it. show fills the name and
 * the coordinates from a MarkInfo and hides the time, count and icon widgets. Tapping the delete
 * child sends an op 2 mark request carrying the stored coordinates. Child lookups run once, from
 * Unity's Awake or from show, whichever comes first.
 */
using static Debuger;
using LitJson;
using UnityEngine;

public class WorldWarMarkItem : BaseMonoBehaviour
{
    private UILabel nameTxt;
    private UILabel timeTxt;
    private UILabel posTxt;
    private UILabel numTxt;
    private UISprite iconSp;
    private GameObject deletBtn;

    public WorldWarData.MarkInfo _info;

    /// <summary>
    /// Set once the children are resolved, so Awake and show never look them up twice.
    /// </summary>
    private bool initAwake;

    private void Awake()
    {
        if (initAwake)
            return;
        InitPanel();
        UIEventListener.Get(deletBtn).onClick = onClick;
        initAwake = true;
    }

    private void onClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        if (go == deletBtn)
        {
            JsonData data = new JsonData();
            data["op"] = 2;
            data["x"] = _info.x;
            data["y"] = _info.y;
            Socket.Send(CMD.WorldWar_mark, data, null);
        }
    }

    private void InitPanel()
    {
        nameTxt = transform.FindChild("nameTxt").GetComponent<UILabel>();
        timeTxt = transform.FindChild("timeTxt").GetComponent<UILabel>();
        posTxt = transform.FindChild("posTxt").GetComponent<UILabel>();
        numTxt = transform.FindChild("numTxt").GetComponent<UILabel>();
        iconSp = transform.FindChild("timeTxt/iconSp").GetComponent<UISprite>();
        deletBtn = transform.FindChild("deletBtn").gameObject;
    }

    public void show(WorldWarData.MarkInfo info)
    {
        if (!initAwake)
            Awake();
        _info = info;
        gameObject.SetActive(true);
        timeTxt.gameObject.SetActive(false);
        numTxt.gameObject.SetActive(false);
        iconSp.gameObject.SetActive(false);
        // Coordinates appear as "(x.y)", so x 12 and y 34 read "(12.34)".
        posTxt.text = string.Format("({0}.{1})", info.x, info.y);
        nameTxt.text = info.name;

    }
}
