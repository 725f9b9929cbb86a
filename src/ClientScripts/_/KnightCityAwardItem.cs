/*
 * A reward slot for one union war land, shown in one of three looks. showOpen marks it unoccupied,
 * showLimit locks it behind a level, and show displays a land keyed by mkey, named from
 * Cache.UnionWarLandList, with a claim button. Only show wires the click handlers, so the other
 * two looks react to clicks only if show ran earlier.
 */
using UnityEngine;
using LitJson;

public class KnightCityAwardItem : BaseMonoBehaviour
{
    public UITexture icon;
    public GameObject getBtn;
    public UISprite sp;
    private int canGet;
    private int key;
    public UILabel nameTxt; 
    public UILabel limitTxt;
    public UILabel unOccupyTxt;
    void Awake() {
        unOccupyTxt.text = Manager.Language.GetString("KnightCityAwardItem.unOccupyTxt", string.Empty);
    }
    void onClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        // Claiming clears canGet and hides the button before sending UnionWar_reward, so repeated
        // clicks send one request.
        if (canGet == 0)
        {
            return;
        }
        canGet = 0;
        getBtn.SetActive(false);

        JsonData msg = new JsonData();
        msg["id"] = key;
        Socket.Send(CMD.UnionWar_reward, msg, null);
    }

    public void showOpen() {
        icon.gameObject.SetActive(false);
        nameTxt.gameObject.SetActive(false);
        limitTxt.gameObject.SetActive(false);
        unOccupyTxt.gameObject.SetActive(true);
        sp.isGray = true;
    }

    public void showLimit(string level) {
        icon.gameObject.SetActive(false);
        nameTxt.gameObject.SetActive(false);
        limitTxt.gameObject.SetActive(true);
        unOccupyTxt.gameObject.SetActive(false);
        limitTxt.text = string.Format(Manager.Language.GetString("KnightPanel.nameTxt", string.Empty), level);
        sp.isGray = true;
    }

    public void show(int mkey, int value)
    {
        canGet = value;
        key = mkey;
        icon.gameObject.SetActive(true);
        // The texture name is built from the key; for example, key 3 gives "minebutton3".
        Res.showUIbgTexture(icon, string.Format("{0}{1}","minebutton",key));
        union_war_land info = (union_war_land)Cache.UnionWarLandList[key];

        sp.gameObject.SetActive(true);
        nameTxt.gameObject.SetActive(true);
        limitTxt.gameObject.SetActive(false);
        unOccupyTxt.gameObject.SetActive(false);

        nameTxt.text = info.name;
        // The claim button is visible only when value is 1.
        getBtn.SetActive(value==1);
        // Handlers sit on both the whole slot and the button, so a click on either one claims.
        UIEventListener.Get(gameObject).onClick = onClick;
        UIEventListener.Get(getBtn).onClick = onClick;
    }
}
