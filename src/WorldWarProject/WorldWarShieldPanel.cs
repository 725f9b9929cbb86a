/*
 * Shows the troops' protection shield and lets the player start one with a shield_8h item. The
 * start button sends a WorldWar_shield request only while Data.worldWar.troopAllInfo.shield is
 * null. The reply, received only while the panel is enabled, is stored there as raw JSON and show
 * is rerun. show switches between the not-active label and a progress bar, whose per-second
 * reduceTime countdown reads the stored expire time.
 */
using UnityEngine;

public class WorldWarShieldPanel : BaseMonoBehaviour
{
    private UIProgressBar progress;
    private UILabel progressTxt;
    private UILabel cdTxt;
    private UILabel unTxt;
    private UISprite item;
    private UILabel numTxt;
    private UILabel nameTxt;
    private UILabel descTxt;
    private GameObject startBtn;

    /// <summary>
    /// Guards the lookups in Awake, because show may call Awake by hand before Unity runs it on
    /// activation.
    /// </summary>
    private bool initAwake;

    private void Awake()
    {
        if (initAwake)
            return;
        progress = transform.FindChild("progress").GetComponent<UIProgressBar>();
        progressTxt = transform.FindChild("progress/Label").GetComponent<UILabel>();
        cdTxt = transform.FindChild("cdTxt").GetComponent<UILabel>();
        unTxt = transform.FindChild("unTxt").GetComponent<UILabel>();
        item = transform.FindChild("item").GetComponent<UISprite>();
        numTxt = transform.FindChild("item/numTxt").GetComponent<UILabel>();
        nameTxt = transform.FindChild("item/nameTxt").GetComponent<UILabel>();
        descTxt = transform.FindChild("item/descTxt").GetComponent<UILabel>();
        startBtn = transform.FindChild("startBtn").gameObject;

        UIEventListener.Get(startBtn).onClick = onClick;

        initAwake = true;
    }

    private void onClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);

        if (go == startBtn)
        {
            // While a shield is stored, further clicks send nothing.
            if (Data.worldWar.troopAllInfo.shield == null)
            {
                LitJson.JsonData data = new LitJson.JsonData();
                data["itemid"] = "shield_8h";
                Socket.Send(CMD.WorldWar_shield, data);
            }
        }
    }

    private void OnEnable()
    {
        if (Socket)
        {
            Socket.addCallBack(CMD.WorldWar_shield, OnShield);
        }
    }

    private void OnDisable()
    {
        if (Socket)
        {
            Socket.removeCallBack(CMD.WorldWar_shield, OnShield);
        }
    }

    private void OnShield(LitJson.JsonData msg)
    {
        Data.worldWar.troopAllInfo.shield = msg["data"];
        show();
    }

    public void show()
    {
        if (!initAwake)
            Awake();
        gameObject.SetActive(true);

        if (Data.worldWar.troopAllInfo.shield != null)
        {
            unTxt.gameObject.SetActive(false);
            cdTxt.gameObject.SetActive(false);
            progress.gameObject.SetActive(true);
            // Cancelling first keeps repeated show calls from stacking several repeating timers.
            // The direct call fills the label at once instead of after one second.
            CancelInvoke("reduceTime");
            reduceTime();
            InvokeRepeating("reduceTime", 1, 1);
        }
        else
        {
            unTxt.gameObject.SetActive(true);
            cdTxt.gameObject.SetActive(false);
            progress.gameObject.SetActive(false);
        }

        ItemInfo info = ResInfo.str2item("shield_8h");
        nameTxt.text = info.baseInfo.name;
        descTxt.text = info.baseInfo.desc;
        numTxt.text = string.Format("剩余数量:{0}", Data.bag.getItemCount("shield_8h"));
    }

    private void reduceTime()
    {
        int expire = (int)Data.worldWar.troopAllInfo.shield["expire"];

        int time = expire - Data.role.local_time;
        if (time >= 0)
        {
            progressTxt.text = string.Format("效果结束时间      {0}", StringUtil.timeFormat(time, false, false));
            // Sets the bar to the fraction of an 8-hour span that remains. For example, 14400
            // seconds remaining gives 14400 / 28800 = 0.5.
            progress.value = time / (8f * 60 * 60);
        }
        else
        {
            // Once expire has passed, the timer stops and the last shown value stays.
            CancelInvoke("reduceTime");
        }
    }
}
