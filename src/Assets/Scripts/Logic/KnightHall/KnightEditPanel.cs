/*
 * Lets the user edit union settings. OnEnable fills the notice and group inputs and the join
 * toggle from Data.knight. Save sends the three values with Union_modify, and the server's reply
 * hides the panel and requests Union_getinfo so the union data is loaded again. Cancel only hides
 * the panel.
 */
using UnityEngine;
using LitJson;

public class KnightEditPanel : BaseMonoBehaviour
{
    public UIInput qqTxt;//qq群
    public UIInput descTxt;//公告
    public UIToggle toggle1;//自由加入
    public UIToggle toggle2;//限制加入
    public UIToggle toggle3;//拒绝加入
    public GameObject saveBtn;//保存
    public GameObject cancelBtn;//取消
    private UILabel preservationTxt;
    private UILabel cancelTxt;
    private UILabel noticeTxt;
    private UILabel examineTxt;
    private UILabel Content1;
    private UILabel Content2;
    private UILabel Content3;
    void Awake()
    {
        preservationTxt = transform.FindChild("bg/OrangeBtn/preservationTxt").GetComponent<UILabel>();
        cancelTxt = transform.FindChild("bg/SkyBtn/cancelTxt").GetComponent<UILabel>();
        noticeTxt = transform.FindChild("bg/noticeTxt").GetComponent<UILabel>();
        examineTxt = transform.FindChild("bg/examineTxt").GetComponent<UILabel>();
        Content1 = transform.FindChild("checkBox/Content1").GetComponent<UILabel>();
        Content2 = transform.FindChild("checkBox/Content2").GetComponent<UILabel>();
        Content3 = transform.FindChild("checkBox/Content3").GetComponent<UILabel>();
        preservationTxt.text = Manager.Language.GetString("KnightEditPanel.preservationTxt");
        cancelTxt.text = Manager.Language.GetString("KnightEditPanel.cancelTxt");
        noticeTxt.text = Manager.Language.GetString("KnightFormationPanel.notice");
        examineTxt.text = Manager.Language.GetString("KnightEditPanel.examineTxt");
        Content1.text = Manager.Language.GetString("KnightEditPanel.Content1");
        Content2.text = Manager.Language.GetString("KnightEditPanel.Content2");
        Content3.text = Manager.Language.GetString("KnightEditPanel.Content3");
        UIEventListener.Get(saveBtn).onClick = onClick;
        UIEventListener.Get(cancelBtn).onClick = onClick;
        // Limits the notice input to 60 characters before it is sent.
        descTxt.characterLimit = 60;
    }
	
	public void OnEnable()
    {
        if (Socket)
        {
            Socket.addCallBack(CMD.Union_modify, onInfo);
            show();
        }
    }

    public void OnDisable()
    {
        if (Socket)
        {
            Socket.removeCallBack(CMD.Union_modify, onInfo);
        }
    }

    void onInfo(LitJson.JsonData msg)
    {
        gameObject.SetActive(false);
        Socket.Send(CMD.Union_getinfo);
    }

    public void show()
    {
        descTxt.value = Data.knight.notice;
        qqTxt.value = Data.knight.group;
        // The join toggle is set 0.1 seconds after the text inputs, not in the same call.
        ToolKit.delayCall(0.1f, () => {
            setCheckType(Data.knight.check);
        });
    }
	
    void onClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        if (saveBtn == go)
        {
            JsonData sendData = new JsonData();
            sendData["notice"] = descTxt.value;
            // check comes from the toggles through getCheckType, so the value sent is 1, 2 or 3.
            sendData["check"] = getCheckType();
            sendData["group"] = qqTxt.value;
            Socket.Send(CMD.Union_modify, sendData);
        }
        else
        {
            gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// toggle2 is tested before toggle3, so if both are on the result is 2. With neither on, the
    /// result falls back to 1.
    /// </summary>
    public int getCheckType()
    {
        if (toggle2.value)
        {
            return 2;
        }
        else if (toggle3.value)
        {
            return 3;
        }
        else
        {
            return 1;
        }
    }

    /// <summary>
    /// Inverse of getCheckType: 2 and 3 select their own toggles, and any other value, including 0,
    /// selects toggle1. It only switches one toggle on and never turns any off.
    /// </summary>
    public void setCheckType(int value)
    {
        if (value == 2)
        {
            toggle2.value = true;
        }
        else if (value == 3)
        {
            toggle3.value = true;
        }
        else
        {
            toggle1.value = true;
        }
    }
}
