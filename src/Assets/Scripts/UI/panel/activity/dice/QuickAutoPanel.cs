/*
 * Lets the player choose how many dice to spend on an automatic run of the current mystery stage.
 * show() reads two dice counts, one from the bag and one from the number on mysterPanel. The
 * slider's fraction of their total, capped at 200, becomes num. Ok sends Rich_sweep with the
 * mystery id and num. The reply stores the new expire time, closes the panel and refreshes
 * mysterPanel.
 */
using System;
using System.Text;
using UnityEngine;
using LitJson;

public class QuickAutoPanel : BaseMonoBehaviour
{
    public UILabel titleTxt;
    public UILabel descTxt;
    public UILabel ruleTxt;
    public UILabel numTxt;
    public UILabel numTxt1;
    public UILabel numTxt2;
    public GameObject addBtn;
    public GameObject subBtn;
    public UISlider slider;
    public int num;
    public ItemBox box;
    public GameObject closeBtn;
    public GameObject okBtn;
    public MysteryPanel mysterPanel;
    private int diceNum1;
    private int diceNum2;
    private UILabel title;
    private UILabel okTxt;
    private setting_info dungeon_dice_item;

    void Awake()
    {
        title = transform.FindChild("Bg/title").GetComponent<UILabel>();
        okTxt = transform.FindChild("okBtn/okTxt").GetComponent<UILabel>();

        title.text = Manager.Language.GetString("QuickAutoPanel.title");
        ruleTxt.text = Manager.Language.GetString("QuickAutoPanel.ruleTxt");
        okTxt.text = Manager.Language.GetString("MysteryPanel.quickAutoBtnTxt");

        UIEventListener.Get(okBtn).onClick = onClick;
        UIEventListener.Get(addBtn).onClick = onClick;
        UIEventListener.Get(subBtn).onClick = onClick;
        UIEventListener.Get(closeBtn).onClick = onClick;

        // Dragging the slider refreshes num and its labels through showNumTxt.
        EventDelegate.Add(slider.onChange , showNumTxt);
    }
    void onClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        if (go == okBtn)
        {
            JsonData obj = new JsonData();
            obj["id"] = Data.mystery.id;
            obj["num"] = this.num;
            Socket.Send(CMD.Rich_sweep, obj);
        }
        else if (go == addBtn)
        {
            if (slider.value < 1f)
            {
                // Each press moves the slider by 0.01, so with a cap of 200 num changes by about
                // 2.
                slider.value = slider.value + 0.01f;
                showNumTxt();
            }
        }
        else if (go == subBtn)
        {
            if (slider.value > 0)
            {
                slider.value = slider.value - 0.01f;
                showNumTxt();
            }
        }
        else if (go == closeBtn)
        {
            this.gameObject.SetActive(false);
        }
    }

    private void showNumTxt()
    {
        // For example, 3 + 250 dice gives n = 200, and a slider of 0.5 gives num = 100.
        // Convert.ToInt32 rounds half to even, so n = 5 at 0.5 gives 2.
        int n = 200 <= diceNum1 + diceNum2 ? 200 : diceNum1 + diceNum2;
        num = Convert.ToInt32(n * slider.value);
        numTxt1.text = StringUtil.formatCount(num);
        numTxt2.text = StringUtil.formatCount(n);
    }

    void OnEnable()
    {
        if (Socket)
        {
            Socket.addCallBack(CMD.Rich_sweep, OnQuickAutoBack);
        }
    }

    void OnDisable()
    {
        if (Socket)
        {
            Socket.removeCallBack(CMD.Rich_sweep, OnQuickAutoBack);
        }
    }

    private void OnQuickAutoBack(JsonData msg)
    {
        int expireTime = (int)msg["data"]["expireTime"];
        Data.mystery.expireTime = expireTime;
        this.gameObject.SetActive(false);
        mysterPanel.checkRecover();
        // dungeon_dice_item is set in show(), so show() must have run before this reply arrives.
        mysterPanel.diceTxt.text = string.Format(Manager.Language.GetString("MysteryPanel.diceTxt"), Data.bag.getItemCount(dungeon_dice_item.value));
    }


    public void show()
    {
        this.gameObject.SetActive(true);
        // The setting's value is used as the bag item key for counting dice, here and in
        // OnQuickAutoBack.
        dungeon_dice_item = (setting_info)Cache.SettingInfo["dungeon_dice_item"];
        diceNum2 = Convert.ToInt32(Data.bag.getItemCount(dungeon_dice_item.value));
        // Parses the text of mysterPanel's diceNum label, so that label must hold a plain integer.
        diceNum1 = Convert.ToInt32(mysterPanel.diceNum.text);
        titleTxt.text = string.Format(Manager.Language.GetString("QuickAutoPanel.titleTxt"), Data.mystery.id);
        ItemInfo info = ResInfo.str2item(Data.mystery.now.stone_res_1);
        box.show(info, false);
        // prams is split on "-", and its first two parts fill the description.
        string[] str = StringUtil.Split(info.prams, "-");
        descTxt.text = string.Format(Manager.Language.GetString("QuickAutoPanel.descTxt"), ItemConstants.getColorNameByQuality(info.baseInfo.name, info.baseInfo.appraise), str[0], str[1]);
        // This label shows the full dice total, while numTxt2 shows the total capped at 200.
        numTxt.text = string.Format(Manager.Language.GetString("QuickAutoPanel.numTxt"), (diceNum1 + diceNum2));
        showNumTxt();
    }

}
