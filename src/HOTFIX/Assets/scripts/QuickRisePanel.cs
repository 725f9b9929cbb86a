/*
 * Offers a paid level catch-up. On enable it fills labels from Data.activity.actCatchupInfo and
 * reads the diamond price from the level_catch_up_req setting. The go button asks for confirmation
 * before sending ActCatchup_do. The server's reply closes the panel and removes the catch-up gift
 * button and its info handler from the index panel.
 */
using UnityEngine;
using LitJson;

public class QuickRisePanel : BaseMonoBehaviour
{
	public GameObject goToBtn;
	public GameObject closeBtn;
	
	/// <summary>
	/// Set in show(), which OnEnable runs only when Socket is live. onClick reads the price from
	/// it, so the go button relies on the panel having been enabled that way first.
	/// </summary>
	private setting_info level_catch_up_req;
	
	public UILabel highTxt;
	public UILabel goToTxt;
	public UILabel priceTxt;
    public UILabel btnGoToTxt;
    private UILabel descTxt;

    public QuickRisePanel()
	{
		
	}
    private void InitPanel()
    {
        descTxt = transform.FindChild("descTxt").GetComponent<UILabel>();
        InitDefaultUIlabel();
    }
    private void InitDefaultUIlabel()
    {
        descTxt.text = Manager.Language.GetString("QuickRisePanel.descTxt");
    }
	public void Awake()
	{
        InitPanel();
		UIEventListener.Get(goToBtn).onClick = onClick;
		UIEventListener.Get(closeBtn).onClick = onClick;
	}
	
	public void onClick(GameObject go)
	{
		if (go == goToBtn)
		{
			// The dialog callback sends the catch-up only when the player confirms. If the check
			// box was also ticked, CatchupBuy is recorded with Data.addDiamondsTip; this is the
			// same key passed to Data.checkDiamondsTip when the dialog opens.
			DiamondsDialog.show(Manager.Language.GetString("DialogDefaultTitle"), string.Format(Manager.Language.GetString("QuickRisePanel.DiamondsDialog"), ResInfo.str2item(level_catch_up_req.value).num.ToString()), Data.checkDiamondsTip(DiamondsTip.CatchupBuy), delegate(bool boo, bool check) {
				if (boo) {
					Socket.Send(CMD.ActCatchup_do);
					if (check)
					{
						Data.addDiamondsTip(DiamondsTip.CatchupBuy);
					}
				}
			});
		}
		else if (go == closeBtn)
		{
            BaseMonoBehaviour.main.hideQuickRisePanel();
        }
	}

    public void OnEnable()
    {
        if ((bool)Socket)
        {
            Socket.addCallBack(CMD.ActCatchup_do, onDo);
            show();
        }
    }

    public void OnDisable()
    {
        if ((bool)Socket)
        {
            Socket.removeCallBack(CMD.ActCatchup_do, onDo);
        }
    }

    /// <summary>
    /// After a completed catch-up, this hides the gift button and repositions the grid so the
    /// remaining buttons close the gap. It also stops the index panel from listening for
    /// ActCatchup_info.
    /// </summary>
    private void onDo(JsonData msg)
    {
        BaseMonoBehaviour.main.hideQuickRisePanel();
        BaseMonoBehaviour.main.indexPanel.giftBtn10.SetActive(false);
        BaseMonoBehaviour.main.indexPanel.giftGrid.Reposition();
        Socket.removeCallBack(CMD.ActCatchup_info, BaseMonoBehaviour.main.indexPanel.onActCatchupInfo);
    }

	private void show()
	{
		highTxt.text = string.Format(Manager.Language.GetString("QuickRisePanel.highTxt"), Data.activity.actCatchupInfo.level_hi);
        goToTxt.text = Data.activity.actCatchupInfo.level.ToString();
        btnGoToTxt.text = string.Format(Manager.Language.GetString("QuickRisePanel.btnGoToTx"), Data.activity.actCatchupInfo.level);
        level_catch_up_req = (setting_info)Cache.SettingInfo["level_catch_up_req"];
        priceTxt.text = ResInfo.str2item(level_catch_up_req.value).num.ToString();
    }
}
