/// <summary>
/// 武联--任职界面
/// </summary>

using System;
using System.Text;
using UnityEngine;
using LitJson;

public class KnightTipPanel : BaseMonoBehaviour
{
    public UIGrid grid;
    /// <summary>
    /// 队长
    /// </summary>
    public UIToggle toggle1;
    /// <summary>
    /// 副队长
    /// </summary>
    public UIToggle toggle2;
    /// <summary>
    /// 核心成员
    /// </summary>
    public UIToggle toggle3;
    /// <summary>
    /// 普通成员
    /// </summary>
    public UIToggle toggle4;
    /// <summary>
    /// 逐出
    /// </summary>
    public UIToggle toggle5;

    public GameObject saveBtn;
    public GameObject cancelBtn;

    /// <summary>
    /// The member uid is set by show and sent with the chosen position when the user saves.
    /// </summary>
    private string _uid;
    /// <summary>
    /// Loaded on demand in getCheckType. Because this panel is destroyed after a save, the cached
    /// reference lasts only for one instance.
    /// </summary>
    private KnightLeaderTipPanel leaderTipPanel;
    public UILabel pos2Txt;
    public UILabel pos3Txt;
    public UILabel tip1Txt;
    public UILabel tip2Txt;
    public UILabel tip3Txt;
    public UILabel tip4Txt;
	
	
	private UILabel preservationTxt;
	
	private UILabel cancelTxt ;
	
	private UILabel describeTxt ;
	
	private UILabel titleTxt ;
	
	private UILabel Content1;
	
	private UILabel Content2;
	
	private UILabel Content3;
	
	/// <summary>
	/// Every label comes from a fixed child path, so a missing child makes GetComponent throw here
	/// in Awake.
	/// </summary>
	private void InitPanel()
	{
		preservationTxt = transform.FindChild("bg/OrangeBtn/preservationTxt").GetComponent<UILabel>();
		cancelTxt = transform.FindChild("bg/SkyBtn/cancelTxt").GetComponent<UILabel>();
		describeTxt = transform.FindChild("bg/describeTxt").GetComponent<UILabel>();
		titleTxt = transform.FindChild("bg/Sprite/titleTxt").GetComponent<UILabel>();
		Content1 = transform.FindChild("bg/Grid/checkBox/Content1").GetComponent<UILabel>();
		Content2 = transform.FindChild("bg/Grid/checkBox/Content2").GetComponent<UILabel>();
		Content3 = transform.FindChild("bg/Grid/checkBox/Content3").GetComponent<UILabel>();
		
		InitDefaultUIlabel();
	}
	
	private void InitDefaultUIlabel()
	{
		preservationTxt.text = Manager.Language.GetString("KnightTipPanel.preservationTxt", string.Empty);
					cancelTxt.text = Manager.Language.GetString("KnightTipPanel.cancelTxt", string.Empty);
					describeTxt.text = Manager.Language.GetString("KnightTipPanel.describeTxt", string.Empty);
					titleTxt.text = Manager.Language.GetString("KnightTipPanel.titleTxt", string.Empty);
					Content1.text = Manager.Language.GetString("KnightTipPanel.Content1", string.Empty);
					Content2.text = Manager.Language.GetString("KnightTipPanel.Content2", string.Empty);
					Content3.text = Manager.Language.GetString("KnightTipPanel.Content3", string.Empty);
		
	}

    private void Awake()
    {
		InitPanel();
        UIEventListener.Get(saveBtn).onClick = onClick;
        UIEventListener.Get(cancelBtn).onClick = onClick;
        // The four description labels take the desc of entries 1 to 4 in Cache.UnionPositionList,
        // so those entries must exist and be union_position objects.
        union_position up = (union_position)Cache.UnionPositionList[1];
        tip1Txt.text = up.desc;
        union_position up2 = (union_position)Cache.UnionPositionList[2];
        tip2Txt.text = up2.desc;
        union_position up3 = (union_position)Cache.UnionPositionList[3];
        tip3Txt.text = up3.desc;
        union_position up4 = (union_position)Cache.UnionPositionList[4];
        tip4Txt.text = up4.desc;
    }

    public void OnEnable()
    {
        // Only when a socket is available does the panel reset its choices and request the
        // position counts.
        if (Socket)
        {
            // All choices are cleared each time the panel is enabled, so an earlier selection
            // never carries over.
            toggle1.value = false;
            toggle2.value = false;
            toggle3.value = false;
            toggle4.value = false;
            toggle5.value = false;
            // The reply handled by onInfo carries the current and maximum member counts for
            // positions 2 and 3.
            Socket.addCallBack(CMD.Union_posamount, onInfo);
            Socket.Send(CMD.Union_posamount);
        }
    }

    public void OnDisable()
    {
        if (Socket)
        {
            Socket.removeCallBack(CMD.Union_posamount, onInfo);
        }
    }

    private void onInfo(JsonData msg)
    {
        // Each field is cast from JsonData to int, so the reply must hold these four keys as
        // integers or the cast throws.
        int num2 = (int)msg["data"]["num2"];
        int num3 = (int)msg["data"]["num3"];
        int max2 = (int)msg["data"]["max2"];
        int max3 = (int)msg["data"]["max3"];
        // The localized format receives the current count and then the cap. For example, num2 = 1
        // and max2 = 2 are passed in that order.
        pos2Txt.text =  String.Format(Manager.Language.GetString("KnightTipPanel.pos2Txt", string.Empty), num2, max2);
        pos3Txt.text =  String.Format(Manager.Language.GetString("KnightTipPanel.pos3Txt", string.Empty), num3, max3);
    }

    /// <summary>
    /// show only activates the panel and stores the uid. OnEnable clears the toggles when
    /// activation happens.
    /// </summary>
    public void show(string uid)
    {
        gameObject.SetActive(true);
        _uid = uid;
    }

    private void onClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        if (saveBtn == go)
        {
            // If no option is ticked, a dialog is shown and the panel stays open.
            if (!toggle1.value && !toggle2.value && !toggle3.value && !toggle4.value && !toggle5.value)
            {
				
                Dialog.show(Manager.Language.GetString("KnightTipPanel.Dialog1", string.Empty), Manager.Language.GetString("KnightTipPanel.Dialog2", string.Empty));
            }
            else
            {
                getCheckType(_uid);
                // The panel is destroyed right after the request is sent, so no reply is handled
                // here.
                Destroy(gameObject);
            }
        }
        else
        {
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// The toggles are checked in a fixed order: 2, 3 and 4 send Union_position with that pos, 5
    /// sends Union_kick with only the uid, and anything else opens the leader panel. With toggle3
    /// set, the payload is {"uid": uid, "pos": 3}. When onClick calls this, the final branch runs
    /// only when toggle1 is the sole choice.
    /// </summary>
    public void getCheckType(string uid)
    {
        JsonData jd = new JsonData();
        jd["uid"] = uid;
        if (toggle2.value)
        {
            jd["pos"] = 2;
            Socket.Send(CMD.Union_position, jd);
        }
        else if (toggle3.value)
        {
            jd["pos"] = 3;
            Socket.Send(CMD.Union_position, jd);
        }
        else if (toggle4.value)
        {
            jd["pos"] = 4;
            Socket.Send(CMD.Union_position, jd);
        }
        else if (toggle5.value)
        {
            JsonData jd2 = new JsonData();
            jd2["uid"] = uid;
            Socket.Send(CMD.Union_kick, jd2);
        }
        else
        {
            if (leaderTipPanel == null)
            {
                // The leader panel is parented to this panel's parent, so it survives the Destroy
                // that follows in onClick.
                leaderTipPanel = ToolKit.loadPrefab<KnightLeaderTipPanel>("panles/KnightLeaderTipPanel", transform.parent, "KnightLeaderTipPanel");
            }
            leaderTipPanel.show(uid);
        }
    }
}
