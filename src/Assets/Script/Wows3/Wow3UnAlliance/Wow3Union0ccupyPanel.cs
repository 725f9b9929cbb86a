/*
 * Lists the territories an alliance holds, with a popup that filters them by type. Each time the
 * panel becomes active it registers a callback and requests the city list; the reply is stored in
 * Data.worldWar and the list is rebuilt with type 0. Choosing a popup entry relabels the filter
 * and rebuilds the list for the chosen type. The return button hides this panel and reactivates
 * the union main view.
 */
using UnityEngine;
using System;
using LitJson;
public class Wow3Union0ccupyPanel :BaseMonoBehaviour
{
    public GameObject popupList;
    private GameObject black;
    public UILabel modulartitleTxt;//标题

    private UILabel NumTxt;//领地数
    private UILabel tieleNameTxt;//领地名称
    private UILabel tieleLevelTxt;//领地等级
    private UILabel tieleResTxt;//驻军情况
    private UILabel tielePosTxt;//领地坐标
    private UILabel tieleDurTxt;//领地类型
    private UILabel manorTypeTxt;
    private UILabel manorTypeTxt1;
    private UILabel manorTypeTxt2;
    private UILabel manorTypeTxt3;
    private UILabel manorTypeTxt4;
    private UILabel manorTypeTxt5;
    private GameObject returnBtn;
    /// <summary>
    /// View reactivated when the return button hides this panel.
    /// </summary>
    public GameObject unionmain;
    /// <summary>
    /// Number of rows added by the latest show, printed in NumTxt.
    /// </summary>
    private int num;
    public Wow3Union0ccupyMemberScrollView scrollView;
    private void Awake()
    {
        InitPanel();
        // Each popup option is looked up by "selectListBtn10" plus its index, so a grid with 5
        // children needs children named selectListBtn100 to selectListBtn104, one per index, or
        // FindChild returns null and .gameObject throws.
        UIEventListener.Get(popupList.transform.FindChild("qualityType/selectBtn2").gameObject).onClick = QualityClick1;
        for (int i = 0; i < popupList.transform.FindChild("qualityType/Grid").childCount; i++)
        {
            GameObject child = popupList.transform.FindChild("qualityType/Grid/selectListBtn10" + i).gameObject;
            UIEventListener.Get(child.gameObject).onClick = OnPopItemClick;
        }
        black = popupList.transform.FindChild("black").gameObject;

        manorTypeTxt = popupList.transform.FindChild("qualityType/typeName").gameObject.GetComponent<UILabel>();
        manorTypeTxt.text = Manager.Language.GetString("Wow3RoleManorPanel.manorTypeTxt");
    }
    private void InitPanel()
    {
        NumTxt = transform.FindChild("NumTxt").GetComponent<UILabel>();
        tieleNameTxt = transform.FindChild("title/tieleNameTxt").GetComponent<UILabel>();
        tieleLevelTxt = transform.FindChild("title/tieleTypeTxt").GetComponent<UILabel>();
        tieleResTxt = transform.FindChild("title/tieleResTxt").GetComponent<UILabel>();
        tielePosTxt = transform.FindChild("title/tielePosTxt").GetComponent<UILabel>();
        tieleDurTxt = transform.FindChild("title/tieleDurTxt").GetComponent<UILabel>();

        // The five filter entries get their captions here; their order differs from the type
        // numbers they filter on, see OnPopItemClick.
        manorTypeTxt1 = popupList.transform.FindChild("qualityType/Grid/selectListBtn100/txt").GetComponent<UILabel>();
        manorTypeTxt2 = popupList.transform.FindChild("qualityType/Grid/selectListBtn101/txt").GetComponent<UILabel>();
        manorTypeTxt3 = popupList.transform.FindChild("qualityType/Grid/selectListBtn102/txt").GetComponent<UILabel>();
        manorTypeTxt4 = popupList.transform.FindChild("qualityType/Grid/selectListBtn103/txt").GetComponent<UILabel>();
        manorTypeTxt5 = popupList.transform.FindChild("qualityType/Grid/selectListBtn104/txt").GetComponent<UILabel>();
        returnBtn = transform.FindChild("returnBtn").gameObject;


        manorTypeTxt1.text = Manager.Language.GetString("Wow3Union0ccupyPanel.manorTypeTxt1");
        manorTypeTxt2.text = Manager.Language.GetString("Wow3Union0ccupyPanel.manorTypeTxt2");
        manorTypeTxt3.text = Manager.Language.GetString("Wow3Union0ccupyPanel.manorTypeTxt3");
        manorTypeTxt4.text = Manager.Language.GetString("Wow3Union0ccupyPanel.manorTypeTxt4");
        manorTypeTxt5.text = Manager.Language.GetString("Wow3Union0ccupyPanel.manorTypeTxt5");



        // Only the return button is wired here; the popup buttons are wired in Awake.
        UIEventListener.Get(returnBtn).onClick = onClick;

        tieleNameTxt.text = Manager.Language.GetString("Wow3Union0ccupyPanel.tieleNameTxt");
        tieleLevelTxt.text = Manager.Language.GetString("Wow3Union0ccupyPanel.tieleLevelTxt");
        tieleResTxt.text = Manager.Language.GetString("Wow3Union0ccupyPanel.tieleResTxt");
        tielePosTxt.text = Manager.Language.GetString("Wow3Union0ccupyPanel.tielePosTxt");
        tieleDurTxt.text = Manager.Language.GetString("Wow3Union0ccupyPanel.tieleDurTxt");

    }

    /// <summary>
    /// Wired only to returnBtn: hides this panel, shows unionmain, sets the shared GlobalTools.btn
    /// flag and puts the union panel's caption back into the shared title label.
    /// </summary>
    private void onClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        gameObject.SetActive(false);
        unionmain.gameObject.SetActive(true);
        GlobalTools.btn = true;
        modulartitleTxt.text = Manager.Language.GetString("Wow3UnionPanel.modulartitleTxt");
    }
    /// <summary>
    /// 弹出列表
    /// </summary>
    /// <param name="button"></param>
    private void QualityClick1(GameObject button)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        showOrHidePoplist(true);
    }
    /// <summary>
    /// The dark backdrop and the option grid are toggled together.
    /// </summary>
    private void showOrHidePoplist(bool show)
    {
        black.SetActive(show);
        GameObject list = popupList.transform.FindChild("qualityType/Grid").gameObject;
        list.SetActive(show);
    }
    private void OnPopItemClick(GameObject button)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        // Skips the 13 characters of "selectListBtn", so selectListBtn102 yields "102"; only names
        // with digits after that prefix parse into a type.
        string str = button.name.Substring(13);
        int type = Convert.ToInt32(str);
        UILabel label = button.transform.FindChild("txt").GetComponent<UILabel>();


        // 100 shows every type, and 101 to 104 filter on types 4, 3, 1 and 2. The chosen entry's
        // own label becomes the filter caption. An unknown number leaves the list and caption as
        // they were, but the popup still closes.
        switch (type)
        {
            case 100:
                manorTypeTxt.text = label.text;
                show(0);
                break;
            case 101:
                manorTypeTxt.text = label.text;
                show(4);
                break;
            case 102:
                manorTypeTxt.text = label.text;
                show(3);
                break;
            case 103:
                manorTypeTxt.text = label.text;
                show(1);
                break;
            case 104:
                manorTypeTxt.text = label.text;
                show(2);
                break;

        }
        showOrHidePoplist(false);
    }

    /// <summary>
    /// Each activation fetches the city list again; the reply arrives in OngetAllianceCity.
    /// </summary>
    public void OnEnable()
    {
        if (Socket)
        {
            Socket.addCallBack(CMD.WorldWar_getAllianceCity, OngetAllianceCity);
        }
        Socket.Send(CMD.WorldWar_getAllianceCity);
    }

    public void OnDisable()
    {
        if (Socket)
        {
            Socket.removeCallBack(CMD.WorldWar_getAllianceCity, OngetAllianceCity);
        }
    }

    /// <summary>
    /// Stores the reply's data field in Data.worldWar and then rebuilds with type 0, so a new reply
    /// resets the list filter while manorTypeTxt keeps the last chosen caption.
    /// </summary>
    private void OngetAllianceCity(JsonData msg)
    {
        Data.worldWar.initAllianceCityList(msg["data"]);
        show();
    }
    /// <summary>
    /// Clears the scroll view and rebuilds it from Data.worldWar.allianceCityList. A nonzero type
    /// adds only entries of that type; with type 0 every entry passes the second check. For
    /// example, cities of types 1, 4 and 4 filtered on type 4 give two rows and num 2.
    /// </summary>
    private void show(int type = 0)
    {
        gameObject.SetActive(true);
        num = 0;

        scrollView.removeItems();
        for (int i = 0; i < Data.worldWar.allianceCityList.Count; i++)
        {
            var info = Data.worldWar.allianceCityList[i];
            if (info.type == type)
            {
                GameObject com = scrollView.addItem(info);
                num++;
            }
            if (type == 0)
            {
                GameObject com = scrollView.addItem(info);
                num++;
            }
            
        }
        scrollView.Reposition();
        // The count label joins the localized prefix, a colon and num, so three rows end the text
        // with ":3".
        NumTxt.text = Manager.Language.GetString("Wow3Union0ccupyPanel.NumTxt") + ":" + num;
    }

}
