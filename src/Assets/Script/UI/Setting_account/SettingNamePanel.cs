/*
 * Lets the player rename their role, either free or for a diamond cost, and then sends them back
 * through login. show() fills the input with the current name or a localized default, and shows
 * the price from change_name_req when rename_num is above 0. Pressing save sends Role_rename,
 * behind a DiamondsDialog confirmation when a rename has been used before. The server reply,
 * handled only while the panel is enabled, updates the stored name and rename count before the
 * relog dialog appears.
 */
using UnityEngine;

public class SettingNamePanel : BaseMonoBehaviour
{
    public UIInput nameTxt;
    public GameObject saveBtn;
    public GameObject closeBtn;

    /// <summary>
    /// Loaded only by show and only when rename_num is above 0, which is the same condition under
    /// which onClick reads it.
    /// </summary>
    setting_info change_name_req;

    public UILabel freeTxt;
    public UILabel reqTxt;


    UILabel title;
    UILabel defaultTxt1;
    UILabel defaultTxt2;
    UILabel saveBtnTxt;
    void Awake()
    {
        title = transform.FindChild("Sprite/Label").GetComponent<UILabel>();
        defaultTxt1 = transform.FindChild("bg/txt").GetComponent<UILabel>();
        defaultTxt2 = transform.FindChild("bg/tipTxt").GetComponent<UILabel>();
        saveBtnTxt = saveBtn.transform.FindChild("Label").GetComponent<UILabel>();


        title.text = Manager.Language.GetString("SettingNamePanel.title");
        defaultTxt1.text = Manager.Language.GetString("SettingNamePanel.defaultTxt1");
        defaultTxt2.text = Manager.Language.GetString("SettingNamePanel.defaultTxt2");
        saveBtnTxt.text = Manager.Language.GetString("SettingNamePanel.saveBtnTxt");
        freeTxt.text = Manager.Language.GetString("SettingLeaguePanel.freeTxt");


        UIEventListener.Get(saveBtn).onClick = onClick;
        UIEventListener.Get(closeBtn).onClick = onClick;

        // Cuts the input to 14 characters when the player submits it; the save button sends
        // nameTxt.value as it stands.
        EventDelegate.Add(nameTxt.onSubmit, () => {
            if (nameTxt.value.Length > 14)
            {
                nameTxt.value = nameTxt.value.Substring(0, 14);
            }
        });
    }

    void onClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        if (go == saveBtn)
        {
            // A rename_num above 0 means the free rename is used up, so the diamond price is shown
            // for confirmation first.
            if (Data.role.rename_num > 0)
            {
                ItemInfo _info = ResInfo.str2item(change_name_req.value);
                DiamondsDialog.show(Manager.Language.GetString("DialogDefaultTitle"), string.Format(Manager.Language.GetString("SettingNamePanel.saveBtn.DiamondsDialog"), _info.num), Data.checkDiamondsTip(DiamondsTip.RoleChangeName), (boo, check) =>
                {
                    if (boo)
                    {
                        LitJson.JsonData data = new LitJson.JsonData();
                        data["name"] = nameTxt.value;
                        Socket.Send(CMD.Role_rename, data);

                        if (check)
                        {
                            Data.addDiamondsTip(DiamondsTip.RoleChangeName);
                        }
                    }
                });
            }
            else
            {
                LitJson.JsonData data = new LitJson.JsonData();
                data["name"] = nameTxt.value;
                Socket.Send(CMD.Role_rename, data);
            }
        }
        else if (go == closeBtn)
        {
            gameObject.SetActive(false);
        }
    }

    public void OnEnable()
    {
        if (Socket)
        {
            Socket.addCallBack(CMD.Role_rename, onRename);
        }
    }


    public void OnDisable()
    {
        if (Socket)
        {
            Socket.removeCallBack(CMD.Role_rename, onRename);
        }
    }

    /// <summary>
    /// Takes the new rename count and name from the server reply rather than from the input field.
    /// </summary>
    void onRename(LitJson.JsonData msg)
    {
        Data.role.rename_num = (int)msg["data"]["num"];
        Data.role.role_name = msg["data"]["name"].ToString();

        Dialog.show(Manager.Language.GetString("DialogDefaultTitle"), Manager.Language.GetString("SettingNamePanel.onRename.Dialog"), (bool yes) =>
        {
            if (yes)
            {
                if (!HoolaiSDK.isLogin)
                {
                    UnityEngine.SceneManagement.SceneManager.LoadScene("Login");
                }
                else
                {
                    Manager.logout();
                }
            }
        }, 1);
    }


    public void show()
    {
        gameObject.SetActive(true);
        nameTxt.value = !string.IsNullOrEmpty(Data.role.role_name) ? Data.role.role_name : Manager.Language.GetString("SettingNamePanel.nameTxt");


        // Resets the input's click area to a 310 by 35 box centred on the field each time the
        // panel opens.
        BoxCollider bc = nameTxt.GetComponent<BoxCollider>();
        bc.center = new Vector3(0, 0, 0);
        bc.size = new Vector3(310, 35, 0);


        // Exactly one of freeTxt and reqTxt is visible, depending on whether the free rename has
        // been used.
        if (Data.role.rename_num > 0)
        {
            change_name_req = (setting_info)Cache.SettingInfo["change_name_req"];
            freeTxt.gameObject.SetActive(false);
            reqTxt.gameObject.SetActive(true);

            ItemInfo _info = ResInfo.str2item(change_name_req.value);
            reqTxt.text = string.Format(Manager.Language.GetString("SettingNamePanel.reqTxt"), _info.num);
        }
        else
        {
            freeTxt.gameObject.SetActive(true);
            reqTxt.gameObject.SetActive(false);
        }
    }
}
