/*
 * One day cell of the sign-in grid. show draws the day's reward and sets the signed, make-up and
 * today markers from Data.signIn. Pressing the box shows a reward tooltip, and clicking a missed
 * day asks to pay diamonds before sending Sign_start for that day.
 */
using UnityEngine;

public class SignInItem : BaseMonoBehaviour {
    public UISprite box;
    public UISprite icon;
    public UISprite day;
    public GameObject today;
    public UILabel countTxt;
    public GameObject gou;
    public GameObject bu;
    public UISprite heroBg;//背景
    public gift_sign_in signInfo;
    private UILabel buTxt;
    public void Awake(){
        buTxt = bu.transform.FindChild("buTxt").GetComponent<UILabel>();
        buTxt.text = Manager.Language.GetString("SignInItem.buTxt");
        UIEventListener.Get(box.gameObject).onClick = onClick;
        UIEventListener.Get(box.gameObject).onPress = onPress;
    }

    void onPress(GameObject go, bool state)
    {
        if (state)
        {
            ItemInfo info = ResInfo.str2item(signInfo.base_res);
            string desc = ItemConstants.getColorNameByQuality(info) + "\n" + info.baseInfo.desc;
            UITooltip.Show(desc);
        }
        else
        {
            UITooltip.Hide();
        }
    }

	public void OnEnable(){

	}

	public void OnDisable(){

	}

	private void onClick(GameObject go){
        SoundUtils.PlaySFX (SoundUtils.effect.click);
        // bu is active only for past unsigned days, so on other cells a click plays the sound and
        // nothing more.
        if (bu.activeSelf)
        {
            //需要消耗钻石
            gift_sign_add giftSignAdd = (gift_sign_add)Cache.SignAddList[Data.signIn.add + 1];
            ResInfo cost = ResInfo.str2info(giftSignAdd.req);

            DiamondsDialog.show(Manager.Language.GetString("DialogDefaultTitle"), string.Format(Manager.Language.GetString("SignInItem.bu.DiamondsDialog"), cost.num), Data.checkDiamondsTip(DiamondsTip.SignIn), DialogBack);
        }
    }

    private void DialogBack(bool yes, bool check)
    {
        if (yes)
        {
            LitJson.JsonData msg = new LitJson.JsonData();
            // Unlike the normal sign, which sends point "0", a make-up sends this day's count.
            msg["point"] = signInfo.count;
            Socket.Send(CMD.Sign_start, msg);
            if (check)
            {
                Data.addDiamondsTip(DiamondsTip.SignIn);
            }
        }
    }

	public void show(gift_sign_in info, int count){
		signInfo = info;
		ItemInfo item = ResInfo.str2item (info.base_res);
		box.spriteName = ItemConstants.getBoxNameByQuality (item.baseInfo.appraise);
		Res.showItemIcon (icon, item, true);
		countTxt.text ="x" + item.num;
        gou.SetActive(Data.signIn.getSignState(count));
		// Only days before today can need a make-up; for today and later days bu keeps whatever
		// state it already had.
		if (count < Data.signIn.count) {
			bu.SetActive (!Data.signIn.getSignState (count));
		}
		today.SetActive (count == Data.signIn.count);
        heroBg.spriteName = "iconColor" + item.baseInfo.appraise;
    }

	public void showChange(int count){
        gou.SetActive(Data.signIn.getSignState(count));
		if (count < Data.signIn.count) {
			bu.SetActive (!Data.signIn.getSignState (count));
		}
	}
}
