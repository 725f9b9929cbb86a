/*
 * Lets the player pick a quantity from 0 up to a maximum with a slider and plus and minus buttons,
 * and shows the pick and the maximum as formatted text. show resets the slider to 0, sets the
 * maximum (type 1 reads it from the troop_recruit_max_base setting) and redraws. Slider changes
 * and button clicks both recompute num from the slider fraction.
 */
using UnityEngine;
using System;

public class WorldWarbuyringSlider : BaseMonoBehaviour 
{
    // 加
    private UILabel numTxt1;
    private UILabel numTxt2;
    private GameObject addBtn;
    private GameObject subBtn;

    // 进度条
    public UISlider slider;

    // 数量
    public int num;

    // unit type
    public wow_troop_info wi_info;
    public wow_troop_multi wm_info;

    private int _type;
    public int _maxNum;

    private bool initAwake = false;

  
    /// <summary>
    /// 初始加载
    /// </summary>
    private void Awake()
    {
        // show may call Awake before Unity does on an inactive object. The flag makes Unity's
        // later call return at once, so the handlers are not registered twice.
        if (initAwake)
        {
            return;
        }

        numTxt1 = transform.FindChild("numTxt1").GetComponent<UILabel>();
        numTxt2 = transform.FindChild("numTxt2").GetComponent<UILabel>();

        subBtn = transform.FindChild("subBtn").gameObject;
        addBtn = transform.FindChild("addBtn").gameObject;

        slider = transform.FindChild("sliderBack").GetComponent<UISlider>();

        UIEventListener.Get(addBtn).onClick = onClick;
        UIEventListener.Get(subBtn).onClick = onClick;

        EventDelegate.Add(slider.onChange,showNumTxt);

        initAwake = true;
    }

    /// <summary>
    /// 点击转
    /// </summary>
    /// <param name="go"></param>
    private void onClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);

        if (go == addBtn)
        {
            // Each click moves the slider by 0.01, which is 1% of the maximum per step.
            if (slider.value < 1)
            {
                slider.value += 0.01f;
                showNumTxt();
            }
        }else if(go == subBtn)
        {
            if (slider.value > 0)
            {
                slider.value -= 0.01f;
                showNumTxt();
            }
        }
    }


    /// <summary>
    /// 显示数量
    /// </summary>
    private void showNumTxt()
    {
        // num is the slider fraction of _maxNum rounded to the nearest int, so _maxNum 200 at
        // value 0.5 gives 100.
        num = Convert.ToInt32(_maxNum * slider.value);
        numTxt1.text = StringUtil.formatCount(num);
        numTxt2.text = StringUtil.formatCount(_maxNum);
    }   
    
    /// <summary>
    /// 兄弟部队训练
    /// </summary>
    /// <param name="wiInfo"></param>
    /// <param name="maxNum"></param>
    public void show(wow_troop_info wiInfo, wow_troop_multi wmInfo, int type ,int maxNum = 0)
    {
        if (!initAwake)
        {
            Awake();
        }

        gameObject.SetActive(true);

        wi_info = wiInfo;
        wm_info = wmInfo;

        _type = type;
        // If resetting the value fires onChange, that redraw uses the old maximum, so the final
        // showNumTxt runs after _maxNum is set.
        slider.value = 0;
        _maxNum = maxNum;

        // 如果是buy的 最大值读取配置
        if (type == 1)
        {
            setting_info s_info = (setting_info)Cache.SettingInfo["troop_recruit_max_base"];
            _maxNum = Convert.ToInt32(s_info.value);
        }

        showNumTxt();
    }

    /// <summary>
    /// 购买
    /// </summary>
    /// <param name="type"></param>
    /// <param name="maxNum"></param>
    public void show(int type, int maxNum = 0)
    {
        if (!initAwake)
        {
            Awake();
        }

        gameObject.SetActive(true);

        // This overload leaves wi_info and wm_info as they were.
        _type = type;
        slider.value = 0;
        _maxNum = maxNum;

        showNumTxt();
    }
}
