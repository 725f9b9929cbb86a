/*
 * Shows the player's world-war home summary. On enable it subscribes to the WorldWar_home reply
 * and sends that request. The reply handler fills the header labels, income table, hero portrait
 * and editable text from the message's data object. Awake caches every child widget by path and
 * wires the edit and friend buttons to one shared click handler. The edit button switches its own
 * label between the Edit and Save strings, and only a click while it reads Save sends the input
 * text back with WorldWar_save. OnDisable removes the callback, so a hidden panel stops reacting
 * to replies.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;

public class Wow3RoleBasicPanel : BaseMonoBehaviour {
    #region 引用
    GameObject aliLogo;
    HeroBox heroBox;
    UIInput inputGo;
    UILabel forceTxt;
    UILabel countryTxt;
    UILabel armyTxt;
    UILabel fightTxt;
    UILabel medalTxt;
    UILabel fortressTxt;
    UILabel manorTxt;
    UILabel runeFildTxt;
    UILabel roleNameTxt;
    UILabel unionNameTxt;
    Transform food;
    Transform wood;
    Transform iron;
    Transform rock;
    Transform kinotama;
    Transform hinotama;
    Transform mizunotama;
    GameObject editBtn;
    /// <summary>
    /// Label inside the input widget; its text is what a save sends and what each home reply
    /// overwrites.
    /// </summary>
    UILabel inputTxt;
    UILabel editTxt;
    GameObject friendBtn;
    UILabel friendTxt;
    #endregion 引用

    /// <summary>
    /// InitPanel has to run first because the two label assignments below write to fields it fills.
    /// </summary>
    void Awake() {
        InitPanel();
        editTxt.text = Manager.Language.GetString("BtnEdit", string.Empty);
        friendTxt.text = Manager.Language.GetString("Wow3RoleBasicPanel.friendTxt", string.Empty);
    }
    /// <summary>
    /// Every lookup uses a fixed path in the prefab hierarchy; if a child is renamed, FindChild
    /// returns null and the chained call throws a NullReferenceException.
    /// </summary>
    void InitPanel() {
        forceTxt = transform.FindChild("Up/forceTxt").GetComponent<UILabel>();
        countryTxt = transform.FindChild("Up/countryTxt").GetComponent<UILabel>();
        armyTxt = transform.FindChild("Up/armyTxt").GetComponent<UILabel>();
        fightTxt = transform.FindChild("Up/fightTxt").GetComponent<UILabel>();
        medalTxt = transform.FindChild("Up/medalTxt").GetComponent<UILabel>();
        fortressTxt = transform.FindChild("Up/fortressTxt").GetComponent<UILabel>();
        manorTxt = transform.FindChild("Up/manorTxt").GetComponent<UILabel>();
        runeFildTxt = transform.FindChild("Up/runeFildTxt").GetComponent<UILabel>();
        roleNameTxt = transform.FindChild("Up/roleName/roleNameTxt").GetComponent<UILabel>();
        unionNameTxt = transform.FindChild("Up/unionName/unionNameTxt").GetComponent<UILabel>();

        food = transform.FindChild("Mid/Table/food").transform;
        wood = transform.FindChild("Mid/Table/wood").transform;
        iron = transform.FindChild("Mid/Table/iron").transform;
        rock = transform.FindChild("Mid/Table/rock").transform;
        kinotama = transform.FindChild("Mid/Table/kinotama").transform;
        hinotama = transform.FindChild("Mid/Table/hinotama").transform;
        mizunotama = transform.FindChild("Mid/Table/mizunotama").transform;

        editBtn = transform.FindChild("Down/editBtn").gameObject;
        inputTxt = transform.FindChild("Down/Input/inuptTxt").GetComponent<UILabel>();
        editTxt = transform.FindChild("Down/editBtn/editTxt").GetComponent<UILabel>();
        inputGo = transform.FindChild("Down/Input").GetComponent<UIInput>();

        heroBox = transform.FindChild("Up/HeroBox").GetComponent<HeroBox>();
        aliLogo = transform.FindChild("Up/aliLogo").gameObject;

        friendBtn = transform.FindChild("Down/friendBtn").gameObject;
        friendTxt = transform.FindChild("Down/friendBtn/friendTxt").GetComponent<UILabel>();

        // Both buttons share one handler, which tells them apart by comparing the clicked
        // GameObject against the cached references.
        UIEventListener.Get(editBtn).onClick = onMouseClick;
        UIEventListener.Get(friendBtn).onClick = onMouseClick;
    }


    void onMouseClick(GameObject go) {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        if(go == editBtn) {
            // The button label itself holds the edit state. If it reads Edit, the click focuses
            // the input and relabels the button Save. If it reads Save, the click unfocuses the
            // input, relabels the button Edit and sends the text. A label matching neither string
            // does nothing.
            if(editTxt.text == Manager.Language.GetString("Edit", string.Empty)) {
                inputGo.isSelected = true;
                editTxt.text = Manager.Language.GetString("Save", string.Empty);
            } else if(editTxt.text == Manager.Language.GetString("Save", string.Empty)) {
                inputGo.isSelected = false;
                editTxt.text = Manager.Language.GetString("Edit", string.Empty);
                JsonData sendData = new JsonData();
                // The payload carries a single "text" field holding the input label's current
                // contents.
                sendData["text"] = inputTxt.text;
                Socket.Send(CMD.WorldWar_save, sendData);
            }
        }
        if(go == friendBtn) {
            // The friend button only opens the friend panel through main; no request is sent from
            // here.
            main.showWow3FirendPanel();
        }
    }

    public void OnEnable() {
        if(Socket) {
            // The callback is registered before the request is sent, so the reply to this request
            // reaches show.
            Socket.addCallBack(CMD.WorldWar_home, show);
        }
        Socket.Send(CMD.WorldWar_home, null);
    }

    public void OnDisable() {
        if(Socket) {
            // Without this removal, replies would still update this panel while it is hidden.
            Socket.removeCallBack(CMD.WorldWar_home, show);
        }
    }

    void show(JsonData msg) {
        JsonData data = msg["data"];
        int city = (int)data["city"];
        int troop_num = (int)data["troop_num"];
        int troop_max = (int)data["troop_max"];
        int total = (int)data["total"];
        int field_num = (int)data["field_num"];
        int field_max = (int)data["field_max"];
        int fortress_num = (int)data["fortress_num"];
        int fortress_max = (int)data["fortress_max"];
        int power = (int)data["power"];
        int exploit = (int)data["exploit"];
        string alliance = data["alliance"].ToString();
        string income = data["income"].ToString();
        string text = data["text"].ToString();
        int fieldNum = (int)data["rune_field_num"];
        int fieldMax = (int)data["rune_field_max"];

        // The city value is a key into the cached city map table; it is used only to get the name
        // shown in countryTxt.
        wow_city_map cityMap = (wow_city_map)Cache.WowCityMapList[city];

        // show
        roleNameTxt.text = Data.role.role_name;
        unionNameTxt.text = alliance;
        // Each label fills a localized format string. For example, armyTxt passes troop_num and
        // troop_max as {0} and {1}, so 12 and 20 fill the template's two slots.
        forceTxt.text = string.Format(Manager.Language.GetString("Wow3RoleBasicPanel.forceTxt", string.Empty), power);
        countryTxt.text = string.Format(Manager.Language.GetString("Wow3RoleBasicPanel.countryTxt", string.Empty), cityMap.name);
        armyTxt.text = string.Format(Manager.Language.GetString("Wow3RoleBasicPanel.armyTxt", string.Empty), troop_num, troop_max);
        fightTxt.text = string.Format(Manager.Language.GetString("Wow3RoleBasicPanel.fightTxt", string.Empty), total);
        medalTxt.text = string.Format(Manager.Language.GetString("Wow3RoleBasicPanel.medalTxt", string.Empty), exploit);
        fortressTxt.text = string.Format(Manager.Language.GetString("Wow3RoleBasicPanel.fortressTxt", string.Empty), fortress_num, fortress_max);
        manorTxt.text = string.Format(Manager.Language.GetString("Wow3RoleBasicPanel.manorTxt", string.Empty), field_num, field_max);
        runeFildTxt.text = string.Format(Manager.Language.GetString("Wow3RoleBasicPanel.runeFildTxt", string.Empty), fieldNum, fieldMax);
        // The width is fixed before the text is assigned, so long saved text wraps inside the box.
        inputTxt.maxWidth = 530;
        inputTxt.text = text;
        // Every refresh deselects the input, but it does not reset the edit button's label.
        inputGo.isSelected = false;
        showIncome(income);
        heroBox.show(Data.role.mod, Data.role.quality, true);
        // The logo is shown only when the role's icon_ex equals 1, and hidden for any other value.
        aliLogo.SetActive(Data.role.icon_ex == 1);
    }

    /// <summary>
    /// The income string is parsed into items. Item i goes into the i-th slot of the fixed order
    /// wood, food, iron, rock, hinotama, mizunotama, kinotama. The sprite and text come from the
    /// item's sysid, so a row shows whatever resource lands in it. Slots past the item count keep
    /// their previous content.
    /// </summary>
    void showIncome(string income) {
        List<ItemInfo> itemList = ResInfo.str2itemList(income);
        List<Transform> itemT = new List<Transform> { wood, food, iron, rock, hinotama, mizunotama, kinotama };
        for(int i = 0; i < itemList.Count; i++) {
            itemT[i].FindChild("Sprite").GetComponent<UISprite>().spriteName = itemList[i].sysid;
            // The template receives the resource name, looked up in the language table using the
            // sysid as key, and the amount.
            itemT[i].FindChild("Txt").GetComponent<UILabel>().text = string.Format(Manager.Language.GetString("Wow3RoleBasicPanel.incomeTxt", string.Empty),
                Manager.Language.GetString(string.Format("{0}", itemList[i].sysid), string.Empty), itemList[i].num);
        }
    }
}
