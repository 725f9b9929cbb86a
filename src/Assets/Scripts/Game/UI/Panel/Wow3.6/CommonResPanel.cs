/*
 * Shows the player's coin, gold and ticket counts, a 12-hour clock and copies of the network and
 * battery indicators in a shared header. Awake finds the child widgets once. OnEnable binds the
 * three count handlers on Data.role and starts a once-a-second clock. OnDisable unbinds the same
 * handlers and stops the clock, so each enable cycle keeps one subscription per key. Each clock
 * tick also refreshes the network sprite and battery fill from main.
 */
using UnityEngine;
using System;

public class CommonResPanel:BaseMonoBehaviour 
{
    private GameObject addGoldBtn;

    private GameObject addCoinBtn;

    private UILabel timeTxt;

    private UILabel coinTxt;

    private UILabel ticketTxt;

    private UILabel goldTxt;

    private UISprite netState;
    private UISprite powerLine;

    void Awake()
    {
        InitPanel();
    }

    /// <summary>
    /// 初始化Panel
    /// </summary>
    private void InitPanel()
    {
        // add btn
        addGoldBtn = transform.FindChild("addGoldBtn").gameObject;
        addCoinBtn = transform.FindChild("addCoinBtn").gameObject;

        //LocalTimeTxt
        timeTxt = transform.FindChild("timeTxt").GetComponent<UILabel>();

        // 钱币池11
        coinTxt = transform.FindChild("coinTxt").GetComponent<UILabel>();

        // 紫色抵扣券
        ticketTxt = transform.FindChild("ticketTxt").GetComponent<UILabel>();

        // 黄金钥匙
        goldTxt = transform.FindChild("goldTxt").GetComponent<UILabel>();

        // 信号格子
        powerLine = transform.FindChild("power/powerLine").GetComponent<UISprite>();
        netState = transform.FindChild("netState").GetComponent<UISprite>();

        // btn
        UIEventListener.Get(addGoldBtn).onClick = onMouseClick;
        // Both buttons share one handler, which tells them apart by reference.
        UIEventListener.Get(addCoinBtn).onClick = onMouseClick;
    }
    
    /// <summary>
    /// add Btn click
    /// </summary>
    /// <param name="go"></param>
    private void onMouseClick(GameObject go)
    {
        // 音效
        SoundUtils.PlaySFX(SoundUtils.effect.click);

        if (go == addGoldBtn)
        {
           Debug.Log( addGoldBtn);
        }
        else if (go == addCoinBtn)
        {
            Debug.Log(addCoinBtn);
        }
    }

    /// <summary>
    /// Enable
    /// </summary>
    public void OnEnable()
    {
        Data.role.bind("coin", updateCoin);
        Data.role.bind("gold", updateGold);
        Data.role.bind("ticket", updateTicket);

        show();
    }

    /// <summary>
    /// Disable
    /// </summary>
    public void OnDisable()
    {
        Data.role.unbind("coin", updateCoin);
        Data.role.unbind("gold", updateGold);
        Data.role.unbind("ticket", updateTicket);
 
        // Stops the clock so a disabled panel keeps no repeating invoke.
        CancelInvoke("updateLocalTime");
    }

    /// <summary>
    /// 显示
    /// </summary>
    private void show()
    {
        // Cancelling first stops a repeated show from stacking a second repeating invoke.
        CancelInvoke("updateLocalTime");
        // Fills the clock at once, because the first repeat fires only after one second.
        updateLocalTime();
        InvokeRepeating("updateLocalTime",1,1);
    }

    /// <summary>
    /// 更新金币
    /// </summary>
    /// <param name="value"></param>
    private void updateCoin(object value)
    {
        // Coin is unboxed as long and gold and ticket as int, and an unbox cast must match the
        // boxed type exactly.
        coinTxt.text = string.Empty + StringUtil.formatCount((long)value);
    }

    /// <summary>
    /// 更新钻石
    /// </summary>
    /// <param name="value"></param>
    private void updateGold(object value)
    {
        goldTxt.text = string.Empty + StringUtil.formatCount((int)value);
    }

    /// <summary>
    /// 门票
    /// </summary>
    /// <param name="value"></param>
    private void updateTicket(object value)
    {
        ticketTxt.text = string.Empty + StringUtil.formatCount((int)value);
    }


    /// <summary>
    /// 更新时间
    /// </summary>
    private void updateLocalTime()
    {
        // Gives two-digit 12-hour hours and minutes, then the first character of the AM/PM
        // designator, then a literal M, so 14:05 under an AM/PM culture reads 02:05PM.
        timeTxt.text = System.DateTime.Now.ToString("hh:mmt\\M");

        // 刷新网络和电量
        netState.spriteName = main.netState.spriteName;
        // Mirrors the indicators from main each second rather than working them out here.
        powerLine.fillAmount = main.powerLine.fillAmount;
    }
}
