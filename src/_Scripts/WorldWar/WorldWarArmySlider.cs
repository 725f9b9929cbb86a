/*
 * One troop row whose slider picks a count between 0 and _maxNum. The slider value, from 0 to 1,
 * is scaled by _maxNum and rounded to give num. Both labels are redrawn after every change,
 * whether from dragging or from the plus and minus buttons.
 */
using UnityEngine;

public class WorldWarArmySlider : BaseMonoBehaviour {
    UILabel titleTxt;
    UILabel numTxt1;
    UILabel numTxt2;
    GameObject addBtn;
    GameObject subBtn;
    public UISlider slider;
    public int num;
    public wow_troop_info wi_info;
    public wow_troop_multi wm_info;
    private int _type;
    public int _maxNum;
    private bool initAwake;
	void Awake () {
        // This guard lets show call Awake itself when the row is configured before Unity has woken
        // it, without wiring the listeners twice.
        if (initAwake) return;
        titleTxt = transform.FindChild("titleTxt").GetComponent<UILabel>();
        numTxt1 = transform.FindChild("numTxt1").GetComponent<UILabel>();
        numTxt2 = transform.FindChild("numTxt2").GetComponent<UILabel>();
        addBtn = transform.FindChild("addBtn").gameObject;
        subBtn = transform.FindChild("subBtn").gameObject;
        slider = transform.FindChild("sliderBack").GetComponent<UISlider>();
        UIEventListener.Get(addBtn).onClick = onClick;
        UIEventListener.Get(subBtn).onClick = onClick;
        EventDelegate.Add(slider.onChange, showNumTxt);
        initAwake = true;
	}
    void onClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        if (go == addBtn)
        {
            if (slider.value < 1)
            {
                // The buttons move the slider by 0.01, one hundredth of the maximum, and redraw
                // immediately.
                slider.value += 0.01f;
                showNumTxt();
            }
        }
        else if (go == subBtn)
        {
            if (slider.value > 0)
            {
                slider.value -= 0.01f;
                showNumTxt();
            }
        }
    }
    void showNumTxt()
    {
        // Convert.ToInt32 rounds to the nearest integer, with ties going to even. Example: _maxNum
        // 2500 at value 0.37 gives num 925.
        num = System.Convert.ToInt32(_maxNum * slider.value);
        numTxt1.text = StringUtil.formatCount(num);
        numTxt2.text = StringUtil.formatCount(_maxNum);
    }
    public void show(wow_troop_info wiInfo, wow_troop_multi wmInfo, int type, int maxNum = 0)
    {
        if (!initAwake)
        {
            Awake();
        }
        gameObject.SetActive(true);
        wi_info = wiInfo;
        wm_info = wmInfo;
        _type = type;
        titleTxt.text = string.Format("Lv.{0}{1}", wiInfo.level, wmInfo.name);
        slider.value = 0;
        _maxNum = maxNum;
        // Type 1 ignores maxNum and takes the cap from the troop_recruit_max_base setting, which
        // must parse as an integer.
        if (type == 1)
        {
            setting_info si = (setting_info)Cache.SettingInfo["troop_recruit_max_base"];
            _maxNum = System.Convert.ToInt32(si.value);
        }
        showNumTxt();
    }
    public void show(int type, int maxNum = 0)
    {
        if (!initAwake)
        {
            Awake();
        }
        gameObject.SetActive(true);
        _type = type;
        slider.value = 0;
        _maxNum = maxNum;
        showNumTxt();
    }
}
