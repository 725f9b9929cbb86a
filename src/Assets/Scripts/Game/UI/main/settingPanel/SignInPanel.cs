/*
 * Sign-in board of 25 day cells. Awake clones the SignInItem template 25 times into the grid; show
 * picks the configuration rows for the current round (or the highest round if none match), sorts
 * them by day and fills the cells. Pressing sign plays a fall animation and sends Sign_start three
 * seconds later. The reply updates Data.signIn, refreshes the signed cell and opens the detail
 * popup for that day. While active, the panel hides the game guide every frame and restores it on
 * disable.
 */
using UnityEngine;
using System.Collections;
using LitJson;
using System;

public class SignInPanel : BaseMonoBehaviour {

	public GameObject returnBtn;
	public GameObject bg;
	public SignInItem signInObj;
	public UIGrid grid;
	public UIButton signBtn;
	public MovieAvatar avatar;
	public SignInDetailPanel panel;
	private ArrayList itemList;
    private ArrayList roundList;
    public UILabel tipTxt;
    private UILabel signBtnTxt;
	public void Awake(){ 
        signBtnTxt = signBtn.transform.FindChild("Label").GetComponent<UILabel>();
        signBtnTxt.text = Manager.Language.GetString("SignInPanel.signBtnTxt"); 
        tipTxt.text = Manager.Language.GetString("SignInPanel.tipTxt");
        UIEventListener.Get (returnBtn).onClick = onClick;
		UIEventListener.Get (signBtn.gameObject).onClick = onClick;
		itemList = new ArrayList();
		// Clearing the grid first leaves only the 25 clones as children, so list index i matches
		// day i+1.
		TransformUtils.removeAllChilds (grid.gameObject, false);
		for (int i = 0; i < 25; i++) {
            GameObject obj = NGUITools.AddChild(grid.gameObject, this.signInObj.gameObject);
            SignInItem sii = obj.GetComponent<SignInItem>();
			itemList.Add (sii);
		}
		grid.Reposition ();
		panel.gameObject.SetActive (false);
	}

	public void OnEnable(){
		if (Socket != null) {
			Socket.addCallBack (CMD.Sign_start, onSign);
		}
        bg.SetActive(true);
    }
    public void Update()
    {
        
		// Runs each frame so a guide reactivated elsewhere stays hidden while this panel is open.
		if (main.gameGuide.isGuide && main.gameGuide.gameObject.activeSelf)
        {
            main.gameGuide.gameObject.SetActive(false);
        }
    }

	public void OnDisable(){
		if (Socket != null) {
			Socket.removeCallBack (CMD.Sign_start, onSign);
		}
		if (main.gameGuide.isGuide) {
			main.gameGuide.gameObject.SetActive (true);
		}
    }

	private void onSign(JsonData msg){
		// Only a reply for today's position marks the daily sign as done; a make-up reply for an
		// earlier day leaves signin unchanged.
		if ((int)msg ["data"] ["pos"] == Data.signIn.count) {
			Data.role.signin = 1;
		}
        Data.signIn.initData(msg["data"]);//初始化今日签到数据
        Data.signIn.init();
        Data.signIn.list[msg["data"]["pos"] + ""] = 1;
        for (int i = 0; i < roundList.Count; i++) {
			gift_sign_in info = (gift_sign_in)roundList [i];
			if (info.count== (int)msg ["data"] ["pos"]) {
                panel.show(info);
                bg.SetActive(false);
			}
		}
        // pos is 1-based, so pos 5 refreshes the fifth cell at index 4; a pos outside 1..25 would
        // index out of range.
        SignInItem sii = (SignInItem)itemList[(int)msg["data"]["pos"] - 1];
        sii.showChange((int)msg["data"]["pos"]);
    }

	public void Start(){

	}

	private void onClick(GameObject go){
        SoundUtils.PlaySFX (SoundUtils.effect.click);
		if (go == signBtn.gameObject) {
			showJumpStone ();

		} else {
            main.hideSignIn();
		}
	}

	public void show(){
		signBtn.isEnabled = Data.role.signin == 0;
		gameObject.SetActive (true);
		avatar.show(Data.role.icon);
		avatar.changeDirect = BaseAvatar.Direct.Right;
		avatar.changeState = BaseAvatar.Action.stand;
		// roundList is built on the first show only and reused by every later show of this
		// instance.
		if (roundList == null) {
			roundList = new ArrayList ();
			Hashtable data = Cache.SignInList;
            int max = 0;
            foreach (DictionaryEntry dic in data)
            {
                gift_sign_in info = (gift_sign_in)dic.Value;
                max = info.round > max ? info.round : max;
                if (info.round == Data.signIn.round)
                {
                    roundList.Add(info);
                }
            }
            if (roundList.Count == 0)
            {
                foreach (DictionaryEntry dic in data)
                {
                    gift_sign_in info = (gift_sign_in)dic.Value;
                    if (info.round == max)
                    {
                        roundList.Add(info);
                    }
                }
            }
            // place i shows the day whose count is i (a Hashtable keeps no order)
            roundList.Sort(System.Collections.Generic.Comparer<gift_sign_in>.Create((a, b) => a.count.CompareTo(b.count)));
         }
        // Any count other than exactly 25 rows leaves the cells untouched and logs an error.
        if (roundList.Count != 25)
        {
            print("打卡配置错误！！");
            return;
        }
		for (int i = 1; i <= 25; i++) {
			SignInItem sii = (SignInItem)itemList [i - 1];
			// Day labels sit on every fifth cell starting at day 2, using sprites named 2d, 7d and
			// so on.
			if (i == 2 || i == 7 || i == 12 || i == 17 || i == 22) {
				sii.day.gameObject.SetActive (true);
				sii.day.spriteName = i + "d";
			}
			gift_sign_in info = (gift_sign_in)roundList [i - 1];
			sii.show (info, i);
		}
		tipTxt.gameObject.SetActive (Data.signIn.count == 25);
	}

	private void showJumpStone(){
		// The 3-second delay lets the jump animation play before the request goes out; disabling
		// the button stops a second click from scheduling another send.
		Invoke ("sendSign", 3);
		signBtn.isEnabled = false;
		avatar.showMoveFallDown (0, true, -330, delegate() {
			avatar.showEmotion(BaseAvatar.Face.Questionmark);
			avatar.lookLeftAndRight(null,3,0.3f);
		},1,220,100,120);
	}
	private void sendSign(){
		JsonData msg = new JsonData ();
		msg ["point"] = "0";
		Socket.Send (CMD.Sign_start, msg);
	}

}
