/*
 * Runs the character-creation panel: the player picks one of five majors, gets a random name built
 * from two comma-separated localized lists, and submits a Role_register request. Awake binds the
 * button handlers and gathers the three skill icons and labels into parallel lists. Start loads
 * the name lists, shows major 1 and rolls a name. show stores the account name and activates the
 * panel, so OnEnable registers regCallBack; OnDisable removes it. The submit button is disabled
 * while a request is pending, and regCallBack either re-enables it or moves on to login.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LitJson;

// 角色创建
public class CreatePanel : BaseMonoBehaviour
{

	public UIInput username;

	public GameObject heroBtn1;

	public GameObject heroBtn2;

	public GameObject heroBtn3;

	public GameObject heroBtn4;

	public GameObject heroBtn5;

	public UISprite majorImg;// 内功含义的图片

	public UITexture avatarImg;// 武学的具体映象

	public UISprite major1;

	public UISprite major2;

	public UISprite major3;

	public GameObject randomBtn;

	public UIButton goBtn;

	private ArrayList nameFirst;

	private ArrayList nameSecond;

	private ArrayList majorTxtList;

	private ArrayList majorList;

	/// <summary>
	/// Account name passed in by show; the request uses it only when Manager.loginMsg is null.
	/// </summary>
	private String _username;

	/// <summary>
	/// Set by showMajorInfo and sent as the major field on submit; it is 1 until a hero button is
	/// clicked, because Start shows major 1.
	/// </summary>
	private int _selectMajor;//选择的内功

	public UILabel majorTxt;

	public UILabel majorTxt1;

	public UILabel majorTxt2;

	public UILabel majorTxt3;

    private UILabel branchTxt;
    private UILabel tipTxt;

    public int drr = 1;

	// Use this for initialization
	void Awake()
	{
        branchTxt = transform.FindChild("Container/majorImg/txt").GetComponent<UILabel>();
        tipTxt = transform.FindChild("Container/nameBg/tipTxt").GetComponent<UILabel>();

        branchTxt.text = Manager.Language.GetString("CreatePanel.branchTxt");
        tipTxt.text = Manager.Language.GetString("CreatePanel.tipTxt");

        UIEventListener.Get (randomBtn).onClick = onClick;
		UIEventListener.Get (goBtn.gameObject).onClick = onClick;

		UIEventListener.Get (heroBtn1).onClick = onBtnClick;
		UIEventListener.Get (heroBtn2).onClick = onBtnClick;
		UIEventListener.Get (heroBtn3).onClick = onBtnClick;
		UIEventListener.Get (heroBtn4).onClick = onBtnClick;
		UIEventListener.Get (heroBtn5).onClick = onBtnClick;

		// majorList and majorTxtList share the same slot order (0 to 2), so showMajorInfo fills
		// icon i and label i from the same entry.
		majorList = new ArrayList ();
		majorList.Add (major1);
		majorList.Add (major2);
		majorList.Add (major3);

		majorTxtList = new ArrayList ();
		majorTxtList.Add (majorTxt1);
		majorTxtList.Add (majorTxt2);
		majorTxtList.Add (majorTxt3);

		//选择的内功图片为空
		avatarImg.mainTexture = null;
	}

	public void Start ()
	{
		// The null check keeps the pools from being rebuilt if Start is called again.
		if (nameFirst == null)
		{
			nameFirst = new ArrayList ();
			nameSecond = new ArrayList ();
			// Each localized string is split on commas into a pool; getRandomName needs both pools
			// to be non-empty.
			string[] arr = StringUtil.Split (Manager.Language.GetString ("CreateRole.nameFirst"), ",");
			int length = arr.Length;
			for (int i = 0; i < length; i++)
			{
				nameFirst.Add (arr [i]);
			}
			string[] arr2 = StringUtil.Split (Manager.Language.GetString ("CreateRole.nameSecond"), ",");
			length = arr2.Length;
			for (int i = 0; i < length; i++)
			{
				nameSecond.Add (arr2 [i]);
			}
		}
		// Showing major 1 first also sets _selectMajor, so submitting without touching a hero
		// button registers major 1.
		showMajorInfo (1);

        getRandomName();

        Manager.SendClientState("newreg");
	}

    /// <summary>
    /// 内功点击
    /// </summary>
    /// <param name="gameObject">类似heroBtn2中的Btn2</param>
	void onBtnClick (GameObject gameObject)
	{
		// Button names carry the major after the 7-character prefix, so heroBtn3 gives "3" and
		// then 3; a name with no digits after that point makes Convert.ToInt32 throw.
		string name = gameObject.name.Substring(7);
		showMajorInfo(Convert.ToInt32(name));
	}

	void showMajorInfo (int major)
	{
		_selectMajor = major;
		
		weapon_type_info info = (weapon_type_info)Cache.WeaponTypeInfoListList[major];
		Hashtable changeList = Cache.WeaponTypeChangeList;
		
		ArrayList temp = new ArrayList ();
		// Collects every weapon_type_change whose type equals the major, in the hashtable's
		// enumeration order, which decides which entry lands in which slot.
		foreach (DictionaryEntry entry in changeList)
		{
			weapon_type_change winfo = (weapon_type_change)entry.Value;
			if (winfo.type == major)
			{
				temp.Add (winfo);
			}
		}
		
		majorTxt.text = info.intro;
		Res.showLoginTexture (avatarImg, major + string.Empty);
        
		majorImg.spriteName = "occupationcolor" + major;
		// Fills exactly three slots, so at least three matching entries must exist or temp[i]
		// throws; further matches are ignored.
		for (int i = 0; i < 3; i++)
		{
			weapon_type_change weapon = (weapon_type_change)temp [i];
			UILabel lbl = (UILabel)majorTxtList [i];
			UISprite icon = (UISprite)majorList [i];
			
			lbl.text = weapon.name;
			icon.spriteName = weapon.icon;
		}
		enterMovie (majorImg.gameObject);
	}

    /// <summary>
    /// 随机名字
    /// 开始游戏按扭
    /// </summary>
    /// <param name="gameObject"></param>
    void onClick (GameObject gameObject)
	{
		if (randomBtn == gameObject)
		{
			// Rolling a new name re-enables submit, which gives the player a way to retry after a
			// reply left the button disabled.
			goBtn.isEnabled = true;
			getRandomName ();
		}
		else if (goBtn.gameObject == gameObject)
		{
			// Disabled before sending, so repeated clicks can't send duplicate registrations while
			// the reply is pending.
			goBtn.isEnabled = false;
			
			JsonData data = new JsonData ();
            // An existing Manager.loginMsg overrides the name passed to show.
            if (Manager.loginMsg == null)
                data["userName"] = _username;
            else
            {
                data["userName"] = Manager.loginMsg.userName;
            }
            data["roleName"] = username.value;
			data["major"] = _selectMajor;

			Socket.Send (CMD.Role_register, data);
		}
	}

	void OnEnable ()
	{
        if (Socket != null)
        {
            Socket.addCallBack(CMD.Role_register, regCallBack);
        }
	}
	
	void OnDisable ()
	{
        if (Socket != null)
        {
            Socket.removeCallBack(CMD.Role_register, regCallBack);
        }
	}

	public void regCallBack (JsonData msg)
	{
        // On the first reply, while GlobalTools.create is false, only the flag is set and submit
        // is re-enabled; every later reply runs the login branch.
        if (!GlobalTools.create)
        {
            GlobalTools.create = true;
            goBtn.isEnabled = true;
        }
        else
        {
            // Fallback login message holding only the stored account name; it is sent only when
            // Manager.loginMsg is null.
            LoginMsg loginMsg = new LoginMsg();
            loginMsg.userName = _username;
            
            Manager.SendClientState("reg");

            if (Manager.loginMsg != null)
                Socket.Send(CMD.Role_logins, Manager.loginMsg);
            else
                Socket.Send(CMD.Role_logins, loginMsg);

            // Extra data with fixed keys: the role id and zone come from Data.role, and the role
            // name from the input field.
            Dictionary<string, string> dic = new Dictionary<string, string>();
            dic.Add("ACTION", "4");
            dic.Add("ACTION_BI", "liiim8");
            dic.Add("ROLE_ID", Data.role.uid);
            dic.Add("ROLE_NAME", username.value);
            dic.Add("ROLE_LEVEL", "1");
            dic.Add("ZONE_ID", Data.role.zone_id);
            dic.Add("SERVER_ID", GlobalTools.serverid);
            dic.Add("ZONE_NAME", Data.role.zone_name);
            dic.Add("VIP", "1");
            Manager.setExtData(dic);
        }
	}

    /// <summary>
    /// 名字,开始菜单显示
    /// </summary>
    /// <param name="nameStr"></param>
	public void show (String nameStr)
	{
		// Stored before activation, so the name is in place when OnEnable runs (and, on first
		// activation, Awake and Start).
		_username = nameStr;
		gameObject.SetActive (true);
	}

    /// <summary>
    /// 随机名字
    /// </summary>
	void getRandomName ()
	{
		// Random.Range with int bounds excludes the maximum, so each index falls in 0 to Count-1;
		// the two picks are joined with no separator.
		String usernameStr = (String)nameFirst [UnityEngine.Random.Range (0, nameFirst.Count)] + (String)nameSecond [UnityEngine.Random.Range (0, nameSecond.Count)];
		username.value = usernameStr;
	}

	void enterMovie (GameObject go)
	{
		// Slides the major image from x -570 to x 64 at y 185 in 0.2 s, restarting from the
		// beginning on each selection.
		TweenPosition tp0 = MovieUtils.getComponent<TweenPosition> (go);
		tp0.duration = 0.2f;
		tp0.from = new Vector3 (-570, 185);
		tp0.delay = 0f;
		tp0.to = new Vector3 (64, 185);
		tp0.ResetToBeginning ();
		tp0.PlayForward ();
	}
}
