/*
 * Displays a map tile passed to show and offers actions on it. The details button opens the player
 * info panel for the tile's uid, and the spy button sends the tile's coordinates to the server
 * through Socket. show stores the TileInfo before activating, and the click handler reads that
 * stored value, so show must be called before any button is used. Five buttons share one handler,
 * which plays a click sound first.
 */
using UnityEngine;
using LitJson;

public class WorldWarOtherPanel : BaseMonoBehaviour {
    GameObject closeBtn;
    GameObject detailsBtn;
    GameObject spyBtn;
    GameObject okBtn;
    GameObject screenOpenBtn;

    /// <summary>
    /// Set only in show; read by the click handler for uid, x and y.
    /// </summary>
    WorldWarData.TileInfo info;

    UILabel nameTxt;
    UILabel occupyTxt;
    UILabel surplusTxt;
    UILabel efficiTxt;
    UILabel profitTxt1;
    UILabel profitTxt2;
    UILabel detailTxt;
    UILabel spylTxt;
    UILabel attackTxt;
    UILabel numberTxt;
    UILabel timeTxt;
    UILabel gradeTxt;
    UILabel newsTxt;

    void Awake() {
        InitPanel();
    }

    void InitPanel() {
        closeBtn = transform.FindChild("closeBtn").gameObject;
        detailsBtn = transform.FindChild("detailsBtn").gameObject;
        spyBtn = transform.FindChild("spyBtn").gameObject;
        okBtn = transform.FindChild("okBtn").gameObject;
        screenOpenBtn = transform.FindChild("screenOpenBtn").gameObject;


        // Several labels are nested under other widgets, such as nameTxt under occupyTxt and
        // numberTxt under surplusTxt, so these paths depend on the parent layout.
        nameTxt = transform.FindChild("occupyTxt/nameTxt").GetComponent<UILabel>();
        occupyTxt = transform.FindChild("occupyTxt").GetComponent<UILabel>();
        surplusTxt = transform.FindChild("surplusTxt").GetComponent<UILabel>();
        efficiTxt = transform.FindChild("efficiTxt").GetComponent<UILabel>();
        profitTxt1 = transform.FindChild("profitTxt1").GetComponent<UILabel>();
        profitTxt2 = transform.FindChild("profitTxt2").GetComponent<UILabel>();
        detailTxt = transform.FindChild("detailsBtn/detailTxt").GetComponent<UILabel>();
        spylTxt = transform.FindChild("spyBtn/spylTxt").GetComponent<UILabel>();
        attackTxt = transform.FindChild("okBtn/attackTxt").GetComponent<UILabel>();
        numberTxt = transform.FindChild("surplusTxt/numberTxt").GetComponent<UILabel>();
        timeTxt = transform.FindChild("efficiTxt/timeTxt").GetComponent<UILabel>();
        gradeTxt = transform.FindChild("Sprite/gradeTxt").GetComponent<UILabel>();
        newsTxt = transform.FindChild("screenOpenBtn/newsTxt").GetComponent<UILabel>();

        UIEventListener.Get(closeBtn).onClick = onMouseClick;
        UIEventListener.Get(detailsBtn).onClick = onMouseClick;
        UIEventListener.Get(spyBtn).onClick = onMouseClick;
        UIEventListener.Get(okBtn).onClick = onMouseClick;
        UIEventListener.Get(screenOpenBtn).onClick = onMouseClick;
    }

    void onMouseClick(GameObject go) {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        if (go == closeBtn)
        {
            this.gameObject.SetActive(false);
        }
        else if (go == detailsBtn)
        {
            // Uses the uid recorded on the stored tile.
            main.showPlayerInfoPanel(info.uid);
        }
        else if (go == spyBtn)
        {
            // LitJson turns the string-keyed assignments into a JSON object, so a tile at 12,34
            // sends {"x":12,"y":34} with the WorldWar_spy command.
            JsonData date = new JsonData();
            date["x"] = this.info.x;
            date["y"] = this.info.y;
            Socket.Send(CMD.WorldWar_spy, date, null);
        }
        else if (go == okBtn)
        {
            JsonData date = new JsonData();
            date["x"] = this.info.x;
            date["y"] = this.info.y;
        }
        else if (go == screenOpenBtn)
        {
            Debug.Log(screenOpenBtn);
        }
    }

    public void OnEnable() {
    }

    public void OnDisable() {
    }

    /// <summary>
    /// The tile is stored before activation, so it is already in place by the time any button on
    /// the now-visible panel can be clicked.
    /// </summary>
    public void show(WorldWarData.TileInfo tileInfo)
    {
        info = tileInfo;
        this.gameObject.SetActive(true);
    }
}
