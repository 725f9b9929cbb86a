/*
 * Shows the player's land in the king war: its area sprite, star count, coloured name and rank, a
 * state-dependent result or in-progress label, and a scroll list of land entries. Static labels
 * are localised once in Awake. Each time the panel is enabled it registers OnLandInfo and requests
 * land info over the socket. The reply is stored through Data.kingwar.initLandInfo, and show()
 * then rebuilds the whole view from Data.kingwar.land. The look button passes control back to
 * KnightWarPanel's duel view only once Data.kingwar.state is 2 or more.
 */
using UnityEngine;
using LitJson;
using System.Text;

public class KnightWarLandPanel : BaseMonoBehaviour
{

    public UISprite landSp;
    public UILabel starTxt;
    public UILabel nameTxt;
    public UILabel timeTxt;
    public UILabel rankTxt;
    public UILabel ruleTxt;
    public UILabel resultTxt;
    public GameObject loseSign;
    public UILabel doingTxt;

    public GameObject lookBtn;
    public KnightWarLandScrollView scrollView;
    public KnightWarPanel knightWarPanel;

     UILabel label;

     UILabel label1;

     UILabel label2;

     UILabel descTxt;

     UILabel loseSign1;
    /// <summary>
    /// Child labels are looked up by hierarchy path, so these paths must match the prefab;
    /// FindChild returns null for a missing path and the GetComponent call on it then throws.
    /// </summary>
    void Awake()
    {
        label = transform.FindChild("lookBtn/Label").GetComponent<UILabel>();
        label1 = transform.FindChild("Label").GetComponent<UILabel>();
        label2 = transform.FindChild("bg/Label").GetComponent<UILabel>();
        descTxt = transform.FindChild("resultTxt/descTxt").GetComponent<UILabel>();
        descTxt = transform.FindChild("resultTxt/descTxt").GetComponent<UILabel>();
        loseSign1 = transform.FindChild("loseSign").GetComponent<UILabel>();
        label.text = Manager.Language.GetString("KnightWarLandPanel.label",string.Empty);
        label1.text = Manager.Language.GetString("KnightWarLandPanel.label1",string.Empty);
        label2.text = Manager.Language.GetString("KnightWarLandPanel.label2",string.Empty);
        descTxt.text = Manager.Language.GetString("KnightWarLandPanel.descTxt",string.Empty);
        descTxt.text = Manager.Language.GetString("KnightWarLandPanel.descTxt",string.Empty);
        loseSign1.text = Manager.Language.GetString("KnightWarLandPanel.loseSign1",string.Empty);
        timeTxt.text = Manager.Language.GetString("KnightWarLandPanel.timeTxt",string.Empty);;
        ruleTxt.text = Manager.Language.GetString("KnightWarLandPanel.ruleTxt",string.Empty);;
        doingTxt.text = Manager.Language.GetString("KnightWarLandPanel.doingTxt",string.Empty);

        // Before state 2 the button only shows a localised tip. From state 2 on, this panel
        // deactivates itself and asks the parent panel for duel type 1.
        UIEventListener.Get(lookBtn).onClick = delegate(GameObject go)
        {
            if (Data.kingwar.state >= 2)
            {
                SoundUtils.PlaySFX(SoundUtils.effect.click);
                gameObject.SetActive(false);
                knightWarPanel.showDuelPanel(1);
            }
            else
            {
                Tip.show(Manager.Language.GetString("KnightWarLandPanel.Tip",string.Empty), 20);
            }
        };
    }

    void OnEnable()
    {
        // The callback is added before the request is sent, so the reply has a handler when it
        // arrives.
        if (Socket)
        {
            Socket.addCallBack(CMD.KingWar_getLandInfo, OnLandInfo);
            Socket.Send(CMD.KingWar_getLandInfo);
        }
    }

    void OnDisable()
    {
        // Pairs with the registration in OnEnable, so a hidden panel stops handling land-info
        // replies and the next enable registers again.
        if (Socket)
        {
            Socket.removeCallBack(CMD.KingWar_getLandInfo, OnLandInfo);
        }
    }

    void OnLandInfo(JsonData msg)
    {
        Data.kingwar.initLandInfo(msg["data"]);

        show();
    }

    void show()
    {
        // Sprite name is built from the area id, e.g. areaid 3 gives "Division3", which the atlas
        // must contain.
        landSp.spriteName = string.Format("Division{0}", Data.kingwar.land.areaid);
        starTxt.text = Data.kingwar.land.star.ToString();
        // The colour string from getColorByStar is placed directly in front of the name; NGUI
        // reads it as colour markup.
        nameTxt.text = string.Format("{0}{1}", Data.kingwar.getColorByStar(Data.kingwar.land.star), Data.kingwar.land.name);
        rankTxt.text = string.Format(Manager.Language.GetString("KnightWarLandPanel.rankTxt",string.Empty), Data.kingwar.land.rank);

        // Below state 2, only the in-progress label is shown; the result text and lose sign are
        // hidden.
        if (Data.kingwar.state < 2)
        {
            resultTxt.gameObject.SetActive(false);
            doingTxt.gameObject.SetActive(true);
            loseSign.SetActive(false);
        }
        else
        {
            resultTxt.gameObject.SetActive(true);
            resultTxt.text = string.Format(Manager.Language.GetString("KnightWarLandPanel.resultTxt",string.Empty), Data.kingwar.land.rank);
            // Rank 16 or better keeps the result text at x = 15 with no lose sign. Rank 17 moves
            // it to x = -39 and shows the lose sign beside it.
            if (Data.kingwar.land.rank <= 16)
            {
                resultTxt.transform.localPosition = new Vector3(15f, 163f, 0f);
                loseSign.SetActive(false);
            }
            else
            {
                resultTxt.transform.localPosition = new Vector3(-39f, 163f, 0f);
                loseSign.SetActive(true);
            }
            doingTxt.gameObject.SetActive(false);
        }

        // Old rows are removed before every rebuild, so a repeated reply does not duplicate
        // entries. Reposition then lays out the newly added rows.
        scrollView.removeItems();
        for (int i = 0; i < Data.kingwar.land.landInfoList.Count; i++)
        {
            scrollView.addItem(Data.kingwar.land.landInfoList[i]);
        }
        scrollView.Reposition();

    }
}
