/*
 * Dialog for choosing which chat channel types to show, stored as a comma-separated list of
 * numbers. show resets the three toggles and ticks each box whose digit appears in the saved
 * string, or in "1,2,3,4" when nothing is saved. Submit turns the ticked boxes back into a string,
 * saves it locally and sends it with the Chat_all request. With nothing ticked, submit only shows
 * a tip and the dialog stays open.
 */
using com.belvaza;
using LitJson;
using System;
using System.Collections.Generic;
using Valbero.Modules.Sockets;
using UnityEngine;

using Translate;
using static Tips;
public class Wow3ChatEditPanel : BaseMonoBehaviour
{
     
    public GameObject closeBtn;
    public GameObject submitBtn;
    public UIToggle checkBox1;
    public UIToggle checkBox2;
    public UIToggle checkBox3;
    private UILabel title;
    private UILabel defaultTxt;
    private UILabel submitBtnTxt;

    public void Awake()
    {
          title = transform.FindChild("bg/Sprite/Label").GetComponent<UILabel>();
        defaultTxt = transform.FindChild("bg/Label").GetComponent<UILabel>();   
        submitBtnTxt = submitBtn.transform.FindChild("Label").GetComponent<UILabel>();
        title.text = Manager.Language.GetString("ChatEditPanel.title");
        defaultTxt.text = Manager.Language.GetString("ChatEditPanel.defaultTxt"); 
        submitBtnTxt.text = Manager.Language.GetString("ChatEditPanel.submitBtnTxt");

        List<UIToggle> list = new List<UIToggle>(){checkBox1,checkBox2,checkBox3};
        for (int i = 0; i < list.Count; i++)
        {
            UILabel label = list[i].transform.FindChild("Content").GetComponent<UILabel>();
            // Toggle labels use keys ending in .1 to .3, matching the digit each box stands for.
            label.text = Manager.Language.GetString(string.Format("Wow3ChatEditPanel.checkBox.{0}",i+1));

        }
        UIEventListener.Get(closeBtn).onClick = onClick;
        UIEventListener.Get(submitBtn).onClick = onClick;
    }

    public void onClick(GameObject go)
    { 
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        if (go == closeBtn)
        {
            //隐藏自己
            gameObject.SetActive(false);
            return;
        }
        else if (go == submitBtn)
        {

            //得到选中的频道类型
            string typestring = checkBox2string();
            // An empty string means no box is ticked, and both the saved choice and the request
            // are left unchanged.
            if (string.IsNullOrEmpty(typestring))
            {
                Tip.show(Manager.Language.GetString("ChatEditPanel.submitBtn.tip"), 20);
                return;
            }
            //保存数据
            PlayerPrefsUtility.SetString("UserInfo.txt?tag=chathistorymsg", typestring);

            JsonData data = new JsonData();
            data["types"] = typestring;
            Socket.Send(CMD.Chat_all, data);

            //隐藏自己
            gameObject.SetActive(false);
            return;
        }

    }


    public void show()
    {
        gameObject.SetActive(true);
        checkBox1.value = false;
        checkBox2.value = false;
        checkBox3.value = false;
        // Contains checks single digits, so a saved "1,3" ticks boxes 1 and 3; digit 4 in the
        // default has no box and is ignored here.
        string type = PlayerPrefsUtility.HasKey("UserInfo.txt?tag=chathistorymsg")?PlayerPrefsUtility.GetString("UserInfo.txt?tag=chathistorymsg"):"1,2,3,4";
        if (type.Contains("1"))
        {
            checkBox1.value = true;
        }
        if (type.Contains("2"))
        {
            checkBox2.value = true;
        }
        if (type.Contains("3"))
        {
            checkBox3.value = true;
        }

    }

    /// <summary>
    /// 将选中项转为类型字符串
    /// </summary>
    private string checkBox2string()
    {
        // Builds the list in fixed order 1, 2, 3, adding a comma only before the second and later
        // entries: boxes 1 and 3 give "1,3", and no ticked box gives an empty string.
        string type = string.Empty;
        if (checkBox1.value)
        {
            if (string.IsNullOrEmpty(type))
            {
                type = "1";
            }
            else
            {
                type = type + ",1";
            }

        }
        if (checkBox2.value)
        {
            if (string.IsNullOrEmpty(type))
            {
                type = "2";
            }
            else
            {
                type = type + ",2";
            }
        }
        if (checkBox3.value)
        {
            if (string.IsNullOrEmpty(type))
            {
                type = "3";
            }
            else
            {
                type = type + ",3";
            }
        }

        return type;
    }
}
