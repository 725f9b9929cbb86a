/*
 * Tabbed troop panel with four bottom tabs: 1 recruit, 2 cure, 3 shield and 4 rest, each a child
 * panel with its own show method. While enabled, it listens for troop-list and finish messages and
 * requests the troop list right away. Each troop reply stores data in Data.worldWar and redraws
 * the open tab. A finish message records its type and requests the list again, so the follow-up
 * troop reply redraws only when the finished type belongs to the open tab. Closing hides the
 * GameObject, and OnDisable then drops the callbacks.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;
public class WorldWarArmyPanel : BaseMonoBehaviour
{
    GameObject bottomItem1;
    GameObject bottomItem2;
    GameObject bottomItem3;
    GameObject bottomItem4;

    TipSign tipNum1;
    TipSign tipNum2;
    TipSign tipNum3;
    TipSign tipNum4;

    GameObject selectSign1;
    GameObject selectSign2;
    GameObject selectSign3;
    GameObject selectSign4;

    GameObject closeBtn;
    WorldWarRecruitPanel recruitPanel;
    WorldWarCurePanel curePanel;
    WorldWarShieldPanel shieldPanel;
    WorldWarRestPanel restPanel;
    /// <summary>
    /// The tab currently open, from 1 to 4; it starts at the recruit tab.
    /// </summary>
    private int _type = 1;
    List<GameObject> selectList;
    /// <summary>
    /// Type from the last finish message, or 0 when none is pending; OnTroop reads it and resets
    /// it.
    /// </summary>
    private int finnishBackType;
    void Awake()
    {
        bottomItem1 = transform.FindChild("ScrollView2/bottomGrid/bottomItem1").gameObject;
        bottomItem2 = transform.FindChild("ScrollView2/bottomGrid/bottomItem2").gameObject;
        bottomItem3 = transform.FindChild("ScrollView2/bottomGrid/bottomItem3").gameObject;
        bottomItem4 = transform.FindChild("ScrollView2/bottomGrid/bottomItem4").gameObject;

        tipNum1 = transform.FindChild("ScrollView2/bottomGrid/bottomItem1/tipNum").GetComponent<TipSign>();
        tipNum2 = transform.FindChild("ScrollView2/bottomGrid/bottomItem2/tipNum").GetComponent<TipSign>();
        tipNum3 = transform.FindChild("ScrollView2/bottomGrid/bottomItem3/tipNum").GetComponent<TipSign>();
        tipNum4 = transform.FindChild("ScrollView2/bottomGrid/bottomItem4/tipNum").GetComponent<TipSign>();

        selectSign1 = transform.FindChild("ScrollView2/bottomGrid/bottomItem1/selectSign").gameObject;
        selectSign2 = transform.FindChild("ScrollView2/bottomGrid/bottomItem2/selectSign").gameObject;
        selectSign3 = transform.FindChild("ScrollView2/bottomGrid/bottomItem3/selectSign").gameObject;
        selectSign4 = transform.FindChild("ScrollView2/bottomGrid/bottomItem4/selectSign").gameObject;

        closeBtn = transform.FindChild("closeBtn").gameObject;

        recruitPanel = transform.FindChild("recruitPanel").GetComponent<WorldWarRecruitPanel>();
        curePanel = transform.FindChild("curePanel").GetComponent<WorldWarCurePanel>();
        shieldPanel = transform.FindChild("shieldPanel").GetComponent<WorldWarShieldPanel>();
        restPanel = transform.FindChild("restPanel").GetComponent<WorldWarRestPanel>();

        UIEventListener.Get(bottomItem1).onClick = onClick;
        UIEventListener.Get(bottomItem2).onClick = onClick;
        UIEventListener.Get(bottomItem3).onClick = onClick;
        UIEventListener.Get(bottomItem4).onClick = onClick;
        UIEventListener.Get(closeBtn).onClick = onClick;
        // Index i holds the select sign for tab i plus 1, which show relies on.
        selectList = new List<GameObject>() { selectSign1, selectSign2, selectSign3, selectSign4 };
    }
    void onClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        if (go == bottomItem1)
        {
            show(1);
        }
        else if (go == bottomItem2)
        {
            show(2);
        }
        else if (go == bottomItem3)
        {
            show(3);
        }
        else if (go == bottomItem4)
        {
            show(4);
        }
        else if (go == closeBtn)
        {
            gameObject.SetActive(false);
        }
    }
    void OnEnable()
    {
        // Registering here and removing in OnDisable keeps a hidden panel from reacting to
        // messages. Nothing is registered or requested when Socket tests false.
        if (Socket)
        {
            Socket.addCallBack(CMD.WorldWar_troop, OnTroop);
            Socket.addCallBack(CMD.WorldWar_finish, OnFinish);
            Socket.Send(CMD.WorldWar_troop, null);
        }
    }
    void OnDisable()
    {
        if (Socket)
        {
            Socket.removeCallBack(CMD.WorldWar_troop, OnTroop);
            Socket.removeCallBack(CMD.WorldWar_finish, OnFinish);
        }
    }
    void OnTroop(JsonData msg)
    {
        Data.worldWar.initTroopList(msg["data"]);
        // With no pending finish, a plain refresh redraws the open tab.
        if (finnishBackType == 0)
        {
            show(_type);
        }
        else
        {
            // Maps finish types to tabs: 3 to recruit, 4 to cure, 5 to rest and 6 to shield.
            // Example: type 4 while tab 2 is open redraws cure; type 4 while tab 1 is open stores
            // the new data but redraws nothing.
            switch (finnishBackType)
            {
                case 3:
                    if (_type == 1)
                    {
                        show(_type);
                    }
                    break;
                case 4:
                    if (_type == 2)
                    {
                        show(_type);
                    }
                    break;
                case 5:
                    if (_type == 4)
                    {
                        show(_type);
                    }
                    break;
                case 6:
                    if (_type == 3)
                    {
                        show(_type);
                    }
                    break;
                default:
                    break;
            }
            // Cleared after one use so later plain refreshes redraw normally; unrecognised types
            // are consumed here as well.
            finnishBackType = 0;
        }
    }
    void OnFinish(JsonData msg)
    {
        // The cast requires data.type to be an integer in the JSON. The troop request that follows
        // is what triggers any redraw.
        finnishBackType = (int)msg["data"]["type"];
        Socket.Send(CMD.WorldWar_troop, null);
    }
    public void show(int type)
    {
        // Activating first means that calling show on a hidden panel also opens it and runs
        // OnEnable, which sends its own troop request.
        gameObject.SetActive(true);
        _type = type;
        // type must be 1 to 4; any other value is outside selectList and throws.
        showSelect(selectList[type - 1]);
        // All four sub-panels are hidden before the chosen one is shown, so exactly one is
        // visible.
        recruitPanel.gameObject.SetActive(false);
        curePanel.gameObject.SetActive(false);
        shieldPanel.gameObject.SetActive(false);
        restPanel.gameObject.SetActive(false);
        switch (_type)
        {
            case 1:
                recruitPanel.show();
                break;
            case 2:
                curePanel.show();
                break;
            case 3:
                shieldPanel.show();
                break;
            case 4:
                restPanel.show();
                break;
            default:
                break;
        }
    }
    private void showSelect(GameObject select)
    {
        for (int i = 0; i < selectList.Count; i++)
        {
            if (selectList[i] == select)
            {
                selectList[i].SetActive(true);
            }
            else
            {
                selectList[i].SetActive(false);
            }
        }
    }
}
