/*
 * One entry in the card log list. show() fills it from a log record, or hides it when given null.
 * Type 1 is a good card with a repay button, and type 2 is a bad card with a revenge button. Both
 * buttons hand the record to the owning LandWarPanel's showReplayPanel.
 */
using UnityEngine;

public class LandWarNoticeItem : BaseMonoBehaviour {

    public UISprite propertySign;
    public GameObject revengeBtn;
    public GameObject repayBtn;
    public LandWarPanel panel;

    LandWarData.CardLog info;
    public UILabel shortNameTxt;
    public UILabel descTxt;
	UILabel revengeTxt;
	UILabel returnTxt;
    public void Awake()
    {
		// Button captions are localized once here.
		revengeTxt = transform.FindChild ("revengeBtn/revengeTxt").GetComponent<UILabel> ();
		returnTxt = transform.FindChild ("repayBtn/returnTxt").GetComponent<UILabel> ();
		revengeTxt.text = Manager.Language.GetString ("LandWarNoticeItem.revengeTxt");
		returnTxt.text = Manager.Language.GetString ("LandWarNoticeItem.returnTxt");
        // These public fields are overwritten from the children on Awake, so inspector assignments
        // are replaced.
        shortNameTxt = transform.FindChild("shortNameTxt").GetComponent<UILabel>();
        descTxt = transform.FindChild("descTxt").GetComponent<UILabel>();
        propertySign = transform.FindChild("propertySign").GetComponent<UISprite>();
        revengeBtn = transform.FindChild("revengeBtn").gameObject;
        repayBtn = transform.FindChild("repayBtn").gameObject;
        UIEventListener.Get(revengeBtn).onClick = onUseClick;
        UIEventListener.Get(repayBtn).onClick = onUseClick;
    }

    public void show(LandWarData.CardLog value)
    {
        // info is stored before the null check, so a hidden item holds null.
        info = value;
        if (value == null)
        {
            gameObject.SetActive(false);
            return;
        }
        gameObject.SetActive(true);
        shortNameTxt.text = info.name;
        // Type 1 uses the desc1 text. Any other type falls back to desc2 and the bad mark.
        string desc = info.type == 1 ? Manager.Language.GetString("LandWarPanel.desc1") : Manager.Language.GetString("LandWarPanel.desc2");
        // Appends the count. For example, num 3 gives "<desc> x3".
        desc = desc + " x" + info.num;
        descTxt.text = desc;
        propertySign.spriteName = info.type == 1 ? "goodmark" : "badmark";
        // Revenge shows only for type 2 and repay only for type 1. For other types both buttons
        // stay hidden.
        revengeBtn.SetActive(info.type == 2);
        repayBtn.SetActive(info.type == 1);
    }

    void onUseClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        // panel must be assigned by whoever creates the item, because Awake does not set it.
        if(go==revengeBtn)
            panel.showReplayPanel(info);
        else
            panel.showReplayPanel(info);
    }
}
