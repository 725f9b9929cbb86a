/*
 * Runs a quantity picker that buys extra units for one level and prices them in gold. show(num,
 * type) opens the panel and recomputes the total cost of buying buyNum more units beyond the num
 * already bought, summing rows num+1 through num+buyNum of Cache.ActMagicalGirlBuyList. A click on
 * add or delete changes buyNum by one and calls show again with the cached arguments; holding
 * either button repeats the change through InvokeRepeating. OK sends the level and count through
 * Socket, and OnDisable sets buyNum back to zero so each opening starts empty.
 */
using UnityEngine;
using LitJson;

public class MagicGirlBuyPanel : BaseMonoBehaviour
{
    public GameObject closeBtn;
    public UIButton addBtn;
    public UIButton deleteBtn;    
    public GameObject cancelBtn;
    public GameObject okBtn;

    /// <summary>
    /// Count chosen in this panel; it persists across show calls while the panel is active and is
    /// cleared only by OnDisable.
    /// </summary>
    int buyNum = 0; 

    /// <summary>
    /// Cached arguments of the last show call, so the add and delete handlers can redraw with the
    /// same base count and level.
    /// </summary>
    int _num;
    int _type;
    public UILabel descTxt;
    public UILabel numTxt;

    private UILabel hintTxt;
    private UILabel confirmTxt1;
    private UILabel cancelTxt;
    private UILabel choiceTxt;

    void InitPanel()
    {
        // FindChild returns null when a path does not match the prefab hierarchy, and GetComponent
        // on that null throws here.
        hintTxt = transform.FindChild("Sprite/hintTxt").GetComponent<UILabel>();
        confirmTxt1 = transform.FindChild("okBtn/confirmTxt1").GetComponent<UILabel>();
        cancelTxt = transform.FindChild("cancelBtn/cancelTxt").GetComponent<UILabel>();
        
        choiceTxt = transform.FindChild("choiceTxt").GetComponent<UILabel>();

        InitDefaultUIlabel();
    }
    /// <summary>
    /// 初始化默认的中文框的文本方法
    /// </summary>
    void InitDefaultUIlabel()
    {
        hintTxt.text = Manager.Language.GetString("DialogDefaultTitle");        
        confirmTxt1.text = Manager.Language.GetString("BtnEnsure");
        cancelTxt.text = Manager.Language.GetString("BtnCancel");
 
        choiceTxt.text = Manager.Language.GetString("MagicGirlBuyPanel.choiceTxt");
    }
    public void Awake()
    {
        // Labels must be found before the listeners are wired, since show and the text setup use
        // them.
        InitPanel();

        UIEventListener.Get(closeBtn).onClick = onClick;
        UIEventListener.Get(addBtn.gameObject).onClick = onClick;
        UIEventListener.Get(deleteBtn.gameObject).onClick = onClick;
        UIEventListener.Get(cancelBtn).onClick = onClick;
        UIEventListener.Get(okBtn).onClick = onClick;

        // Presses are wired as well as clicks: a click gives one step, and holding starts the
        // repeat in onPress.
        UIEventListener.Get(addBtn.gameObject).onPress = onPress;
        UIEventListener.Get(deleteBtn.gameObject).onPress = onPress;
    }

    public void onClick(GameObject go)
    {
        if (go == closeBtn)
        {
            gameObject.SetActive(false);
        }
        else if (go == addBtn.gameObject)
        {
            buyNum++;
            show(_num, _type);
        }
        else if (go == deleteBtn.gameObject)
        {
            buyNum--;
            show(_num, _type);
        }
        else if (go == cancelBtn)
        {
            gameObject.SetActive(false);
        }
        else if(go == okBtn)
        {
            // A zero selection shows a tip instead of sending an empty purchase.
            if (buyNum == 0)
            {
                Tip.show(Manager.Language.GetString("MagicGirlBuyPanel.Tip"), 20);
            }
            else
            {
                JsonData data = new JsonData();

                data["level"] = _type;
                data["num"] = buyNum;
                // Purchases started from this panel send an empty "from", unlike the item card,
                // which sends "from:type".
                data["from"] = "";

                Socket.Send(CMD.ActMagicalGirl_buy, data);

                // Closes without waiting for a reply; deactivating runs OnDisable, which resets
                // buyNum.
                gameObject.SetActive(false);
            }
        }
    }

    void onPress(GameObject go, bool state)
    {
        if (state)
        {

            if (go == addBtn.gameObject)
            {
                // First step after 0.3 s, then every 0.03 s, until release or until show cancels
                // at a limit.
                InvokeRepeating("addNum", 0.3f, 0.03f);
            }
            else if (go == deleteBtn.gameObject)
            {
                InvokeRepeating("deleteNum", 0.3f, 0.03f);
            }

        }
        else
        {
            // CancelInvoke with no arguments stops every pending invoke on this behaviour,
            // whichever button started it.
            CancelInvoke();
        }
    }

    public void OnDisable()
    {
        buyNum = 0;
    }

    void deleteNum()
    {
        buyNum--;
        show(_num, _type);
    }

    void addNum()
    {
        buyNum++;
        show(_num, _type);
    }

    public void show(int num,int type)
    {
        gameObject.SetActive(true);

        _num = num;
        _type = type;

        numTxt.text = buyNum.ToString();

        // Add stays enabled while already bought plus chosen is under 100; e.g. num 97 and buyNum
        // 3 reach 100 and disable it.
        addBtn.isEnabled = (num + buyNum) < 100 ? true : false;
        // Delete is disabled at zero, so a held delete stops at 0 instead of going negative.
        deleteBtn.isEnabled = buyNum >= 1 ? true : false;

        if (!addBtn.isEnabled || !deleteBtn.isEnabled)
        {
            // Stops a held repeat as soon as either limit is reached, so steps do not run past the
            // cap.
            CancelInvoke();
        }

        long gold = 0;

        if (type == 1)
        {
            // Example: num 5 and buyNum 3 sum the req_1 prices of rows 6, 7 and 8. With buyNum 0
            // the loop is skipped and the cost is 0.
            for (int i = num + 1; i <= num + buyNum; i++)
            {
                var  data = (act_magical_girl_buy)Cache.ActMagicalGirlBuyList[i];

                gold += ResInfo.str2item(data.req_1).num;
            }
            // NGUI colour tag placed before the gold figure; it switches to red and OK is disabled
            // when the role cannot afford the total.
            string _temp = "[FF3BFF]";

            okBtn.GetComponent<UIButton>().isEnabled = true;

            if (gold > Data.role.gold)
            {
                _temp = "[FF0000]";
                okBtn.GetComponent<UIButton>().isEnabled = false;
            }

            descTxt.text = string.Format(Manager.Language.GetString("MagicGirlBuyPanel.descTxt1"), buyNum.ToString(), _temp + gold.ToString());
        }
        else if (type == 2)
        {
            // Same pricing as type 1, but it reads the req_2 column and uses the descTxt2 text.
            for (int i = num + 1; i <= num + buyNum; i++)
            {
                act_magical_girl_buy data = (act_magical_girl_buy)Cache.ActMagicalGirlBuyList[i];
                gold += ResInfo.str2item(data.req_2).num;
            }
            string _temp = "[FF3BFF]";

            okBtn.GetComponent<UIButton>().isEnabled = true;

            if (gold > Data.role.gold)
            {
                _temp = "[FF0000]";
                okBtn.GetComponent<UIButton>().isEnabled = false;
            }

            descTxt.text = string.Format(Manager.Language.GetString("MagicGirlBuyPanel.descTxt2"), buyNum.ToString(), _temp + gold.ToString());
        }
        else if (type == 3)
        {
            // Uses the req_3 column. A type outside 1 to 3 leaves descTxt and the OK button as
            // they were.
            for (int i = num + 1; i <= num + buyNum; i++)
            {
                act_magical_girl_buy data = (act_magical_girl_buy)Cache.ActMagicalGirlBuyList[i];
                gold += ResInfo.str2item(data.req_3).num;
            }
            string _temp = "[FF3BFF]";

            okBtn.GetComponent<UIButton>().isEnabled = true;

            if (gold > Data.role.gold)
            {
                _temp = "[FF0000]";
                okBtn.GetComponent<UIButton>().isEnabled = false;
            }

            descTxt.text = string.Format(Manager.Language.GetString("MagicGirlBuyPanel.descTxt3"), buyNum.ToString(), _temp + gold.ToString());
        }
    }
}
