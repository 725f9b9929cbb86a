/*
 * Shows the player's migration details and puts the move behind a typed confirmation. Enabling the
 * panel registers onMigrateInfo and requests migrate info; the reply fills field_num and alliance,
 * then show writes them out with role and city data. okBtn opens the nested transfer panel with
 * the cooldown in days, orangeBtn sends the migrate command only when the typed text matches the
 * localized phrase, and noBtn or closeBtn just hide that nested panel. Every child lookup happens
 * once in Awake, so each handler depends on InitPanel having run.
 */
using UnityEngine;
public class Wow3MigratePanel : BaseMonoBehaviour
{
    UILabel nameTxt;       //角色名
    UILabel countryTxt;    //国家
    UILabel areaTxt;       //领土面积
    UILabel allianceTxt;   //所属联盟
    UILabel descTxt1;      //迁城说明1
    UILabel descTxt2;      //迁城说明2
    UILabel descTxt3;      //迁城说明3
    UILabel descTxt4;      //迁城说明4
    UILabel descTxt5;      //迁城说明5
    UILabel descTxt6;      //迁城说明6
    GameObject okBtn;      //申请入驻按钮
    /// <summary>
    /// Territory size from the last migrate-info reply, or 0 when the reply lacks it.
    /// </summary>
    int field_num;
    /// <summary>
    /// Alliance name from that reply; an empty value means none, and show puts a localized label in
    /// its place.
    /// </summary>
    string alliance;

    UILabel txt1;
    UIInput inputTxt;
    GameObject orangeBtn;
    GameObject noBtn;
    GameObject closeBtn;
    GameObject Wow3MigrateTransferPanel;

    UILabel title;
    UILabel txt2;
    UILabel nobtnTxt;
    UILabel orangebtnTxt;

    void Awake()
    {
        InitPanel();
    }

    /// <summary>
    /// Children are found by fixed hierarchy paths; if a child is renamed or moved, FindChild
    /// yields null and the GetComponent or gameObject access after it throws.
    /// </summary>
    void InitPanel()
    {
        nameTxt = transform.FindChild("nameTxt").GetComponent<UILabel>();
        countryTxt = transform.FindChild("countryTxt").GetComponent<UILabel>();
        areaTxt = transform.FindChild("areaTxt").GetComponent<UILabel>();
        allianceTxt = transform.FindChild("allianceTxt").GetComponent<UILabel>();
        descTxt1 = transform.FindChild("descTxt1").GetComponent<UILabel>();
        descTxt2 = transform.FindChild("descTxt2").GetComponent<UILabel>();
        descTxt3 = transform.FindChild("descTxt3").GetComponent<UILabel>();
        descTxt4 = transform.FindChild("descTxt4").GetComponent<UILabel>();
        descTxt5 = transform.FindChild("descTxt5").GetComponent<UILabel>();
        descTxt6 = transform.FindChild("descTxt6").GetComponent<UILabel>();
        okBtn = transform.FindChild("okBtn").gameObject;
        txt1 = transform.FindChild("Wow3MigrateTransferPanel/bg/txt1").GetComponent<UILabel>();
        inputTxt = transform.FindChild("Wow3MigrateTransferPanel/bg/UIInput").GetComponent<UIInput>();
        orangeBtn = transform.FindChild("Wow3MigrateTransferPanel/bg/OrangeBtn").gameObject;
        noBtn = transform.FindChild("Wow3MigrateTransferPanel/bg/noBtn").gameObject;
        closeBtn = transform.FindChild("Wow3MigrateTransferPanel/closeBtn").gameObject;
        Wow3MigrateTransferPanel = transform.FindChild("Wow3MigrateTransferPanel").gameObject;
        title = Wow3MigrateTransferPanel.transform.FindChild("Label").GetComponent<UILabel>();
        txt2 = Wow3MigrateTransferPanel.transform.FindChild("bg/txt2").GetComponent<UILabel>();
        nobtnTxt = noBtn.transform.FindChild("Label").GetComponent<UILabel>();
        orangebtnTxt = orangeBtn.transform.FindChild("Label").GetComponent<UILabel>();


        descTxt1.text = Manager.Language.GetString("Wow3MigratePanel.descTxt1");
        descTxt2.text = Manager.Language.GetString("Wow3MigratePanel.descTxt2");
        descTxt3.text = Manager.Language.GetString("Wow3MigratePanel.descTxt3");
        descTxt4.text = Manager.Language.GetString("Wow3MigratePanel.descTxt4");
        descTxt5.text = Manager.Language.GetString("Wow3MigratePanel.descTxt5");
        descTxt6.text = "   " + Manager.Language.GetString("Wow3MigratePanel.descTxt6");

        title.text = Manager.Language.GetString("All.TipTitle");
        txt2.text = Manager.Language.GetString("Wow3MigratePanel.txt2");
        nobtnTxt.text = Manager.Language.GetString("BtnCancel");
        orangebtnTxt.text = Manager.Language.GetString("BtnEnsure");

        // All four buttons share one handler, which tells them apart by comparing the clicked
        // object.
        UIEventListener.Get(okBtn).onClick = onMouseClick;
        UIEventListener.Get(orangeBtn).onClick = onMouseClick;
        UIEventListener.Get(noBtn).onClick = onMouseClick;
        UIEventListener.Get(closeBtn).onClick = onMouseClick;
    }
    void onMouseClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);

        if (go == okBtn)
        {
            Wow3MigrateTransferPanel.gameObject.SetActive(true);
            // The cooldown value is treated as seconds; integer division by 86400 gives whole
            // days, so 259200 shows 3 and 100000 shows 1.
            setting_info info = (setting_info)Cache.SettingInfo["wow_immigrant_cd"];
            int value = System.Convert.ToInt32(info.value) / 86400;
            txt1.text = string.Format(Manager.Language.GetString("Wow3MigratePanel.txt1"), value);
        }
        else if (orangeBtn == go)
        {
            // The typed text is accepted only if it equals the localized confirmation phrase, with
            // or without one trailing newline; anything else shows a tip and sends nothing.
            if (inputTxt.value == Manager.Language.GetString("Wow3MigratePanel.inputTxt") ||
               inputTxt.value == Manager.Language.GetString("Wow3MigratePanel.inputTxt") + "\n")
            {
                // This panel, its parent and the nested panel are hidden before the world war
                // panel is shown, and only then is the migrate request sent.
                gameObject.SetActive(false); transform.parent.gameObject.SetActive(false);
                Wow3MigrateTransferPanel.gameObject.SetActive(false);
                main.showWorldWarPanel();
                Socket.Send(CMD.WorldWar_migrate);
            }
            else
            {
                Tip.show(Manager.Language.GetString("Wow3MigratePanel.orangeBtn.Tip"));
            }
        }
        else if (go == noBtn || go == closeBtn){ Wow3MigrateTransferPanel.gameObject.SetActive(false); }
    }

    void OnEnable()
    {
        // Registration and the request are skipped when Socket tests false; the callback is added
        // before sending so that it is in place for the reply.
        if (Socket)
        {
            Socket.addCallBack(CMD.WorldWar_migrateInfo, onMigrateInfo);
            Socket.Send(CMD.WorldWar_migrateInfo);
        }
    }

    void OnDisable()
    {
        // Removing the callback keeps replies that arrive while the panel is hidden from
        // refreshing it.
        if (Socket)
        {
            Socket.removeCallBack(CMD.WorldWar_migrateInfo, onMigrateInfo);
        }
    }

    void onMigrateInfo(LitJson.JsonData msg)
    {
        // The Contains checks keep absent keys from being read, so a missing field_num becomes 0
        // and a missing alliance becomes empty.
        System.Collections.IDictionary dic = msg["data"];
        field_num = dic.Contains("field_num") ? (int)msg["data"]["field_num"] : 0;
        alliance = dic.Contains("alliance") ? msg["data"]["alliance"].ToString() : string.Empty;
        show();
    }

    public void show()
    {
        // Clears the confirmation field, so the phrase must be typed again each time the panel is
        // shown.
        inputTxt.value = string.Empty;
        // [c92828] is NGUI colour markup put before each value; the country name comes from the
        // city map cache keyed by the player's world war city.
        nameTxt.text = "[c92828]" + Data.role.role_name;
        countryTxt.text = "[c92828]" + ((wow_city_map)Cache.WowCityMapList[Data.worldWar.city]).name;
        areaTxt.text = "[c92828]" + field_num.ToString();
        allianceTxt.text = string.IsNullOrEmpty(alliance) ? Manager.Language.GetString("Wow3MigratePanel.allianceTxt") : "[c92828]" + alliance;


    }
}
