/*
 * Entry screen for picking one of three areas. Each button sends KingWar_getAreaInfo with areaid
 * 1, 2 or 3. The reply handler, registered in OnEnable and removed in OnDisable, stores the data
 * via initAreaInfo, hides this panel and opens the sign panel. show fills the three counts and
 * reward previews, starts a countdown that refreshes every second and starts a 0.1 s glow pulse on
 * all three buttons.
 */
using UnityEngine;

public class KnightWarFirstPanel : BaseMonoBehaviour
{
    public GameObject btn1;
    public GameObject btn2;
    public GameObject btn3;
    public UIWidget btn1light;
    public UIWidget btn2light;
    public UIWidget btn3light;
    public UILabel timeTxt;
    public UILabel num1Txt;
    public UILabel num2Txt;
    public UILabel num3Txt;
    public KnightWarPanel knightWarPanel;

    public KnightWarFirstPlayer player1;
    public KnightWarFirstPlayer player2;
    public KnightWarFirstPlayer player3;

    //闪烁处理,countTime在0-2范围
    private float countTime = 0;
    /// <summary>
    /// This sets the direction of countTime. While true, each showLight tick adds 0.1, and
    /// otherwise each tick subtracts 0.1.
    /// </summary>
    private bool isRise = true;

    private UILabel tipTxt;
    private UILabel descTxt1;
    private UILabel descTxt2;
    private UILabel descTxt3;
    private UILabel Label1;
    private UILabel Label2;

    void Awake()
    {
        tipTxt = transform.FindChild("tipTxt").GetComponent<UILabel>();
        descTxt1 = transform.FindChild("exhibitPlayer1/descTxt").GetComponent<UILabel>();
        descTxt2 = transform.FindChild("exhibitPlayer2/descTxt").GetComponent<UILabel>();
        descTxt3 = transform.FindChild("exhibitPlayer3/descTxt").GetComponent<UILabel>();
        Label1 = transform.FindChild("bg/Label1").GetComponent<UILabel>();
        Label2 = transform.FindChild("bg/Label2").GetComponent<UILabel>();

        tipTxt.text = Manager.Language.GetString("KnightWarFirstPanel.tipTxt", string.Empty);
        descTxt1.text = Manager.Language.GetString("KnightWarFirstPanel.descTxt1", string.Empty);
        descTxt2.text = Manager.Language.GetString("KnightWarFirstPanel.descTxt2", string.Empty);
        descTxt3.text = Manager.Language.GetString("KnightWarFirstPanel.descTxt3", string.Empty);
        Label1.text = Manager.Language.GetString("KnightWarFirstPanel.Label1", string.Empty);
        Label2.text = Manager.Language.GetString("KnightWarFirstPanel.Label2", string.Empty);

        // Every button goes to the same onClick, which picks the areaid by comparing the sender.
        UIEventListener.Get(btn1).onClick = onClick;
        UIEventListener.Get(btn1).onClick = onClick;
        UIEventListener.Get(btn2).onClick = onClick;
        UIEventListener.Get(btn3).onClick = onClick;
    }

    private void onClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        if (go == btn1)
        {
            LitJson.JsonData jd = new LitJson.JsonData();
            jd["areaid"] = 1;
            Socket.Send(CMD.KingWar_getAreaInfo, jd);
        }
        else if (go == btn2)
        {
            LitJson.JsonData jd = new LitJson.JsonData();
            jd["areaid"] = 2;
            Socket.Send(CMD.KingWar_getAreaInfo, jd);

        }
        else if (go == btn3)
        {
            LitJson.JsonData jd = new LitJson.JsonData();
            jd["areaid"] = 3;
            Socket.Send(CMD.KingWar_getAreaInfo, jd);

        }
    }

    private void OnEnable()
    {
        if (Socket)
        {
            Socket.addCallBack(CMD.KingWar_getAreaInfo, OnGetAreaInfo);
        }
    }

    private void OnDisable()
    {
        if (Socket)
            Socket.removeCallBack(CMD.KingWar_getAreaInfo, OnGetAreaInfo);
    }

    private void OnGetAreaInfo(LitJson.JsonData msg)
    {
        // The area data is stored before the switch, so the sign panel can read it when it opens.
        Data.kingwar.initAreaInfo(msg["data"]);
        gameObject.SetActive(false);
        knightWarPanel.showSignPanel();
    }

    public void show()
    {
        gameObject.SetActive(true);
        // All three counts use the num1Txt format string.
        num1Txt.text = string.Format(Manager.Language.GetString("KnightWarFirstPanel.num1Txt", string.Empty), (Data.kingwar.num1 / 100 + 1) * 100);
        num2Txt.text = string.Format(Manager.Language.GetString("KnightWarFirstPanel.num1Txt", string.Empty), (Data.kingwar.num2 / 100 + 1) * 100);
        num3Txt.text = string.Format(Manager.Language.GetString("KnightWarFirstPanel.num1Txt", string.Empty), (Data.kingwar.num3 / 100 + 1) * 100);
        player1.show(ResInfo.str2item(Data.kingwar.res1));
        player2.show(ResInfo.str2item(Data.kingwar.res2));
        player3.show(ResInfo.str2item(Data.kingwar.res3));
        
        // Cancelling first keeps repeated show calls from stacking timers. The direct call fills
        // the text at once instead of after the first one-second delay.
        CancelInvoke("reduceTime");
        reduceTime();
        InvokeRepeating("reduceTime", 1, 1);

        CancelInvoke("showLight");
        showLight();
        InvokeRepeating("showLight", 0.1f, 0.1f);
    }

    private void reduceTime()
    {
        // This is the time left until apply_end_time. Once it goes negative, the end text replaces
        // the timer, Label1 is hidden and the countdown stops.
        var time = Data.kingwar.apply_end_time - Data.role.local_time;
        if (time >= 0)
        {
            timeTxt.text = StringUtil.timeFormat(time, true, true);
        }
        else
        {
            timeTxt.text = Manager.Language.GetString("KnightWarFirstPanel.timeTxt", string.Empty);
            Label1.gameObject.SetActive(false);
            CancelInvoke("reduceTime");
        }
    }

    void showLight()
    {
        // alpha follows -0.25·t²+t, which rises from 0 at t=0 to 0.75 at t=1 and 1 at t=2.
        // Stepping t by 0.1 every 0.1 s makes each rise or fall take about two seconds.
        btn1light.alpha = -0.25f * Mathf.Pow(countTime, 2) + countTime;
        btn2light.alpha = -0.25f * Mathf.Pow(countTime, 2) + countTime;
        btn3light.alpha = -0.25f * Mathf.Pow(countTime, 2) + countTime;
        // The direction flips at the ends of the 0-2 range, so countTime bounces back and forth
        // instead of growing.
        if (countTime >= 2)
            isRise = false;
        else if (countTime <= 0)
            isRise = true;
        if (isRise)
            countTime += 0.1f;
        else
            countTime -= 0.1f;
    }
}
