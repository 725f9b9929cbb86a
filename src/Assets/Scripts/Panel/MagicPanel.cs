/*
 * Formation screen that steps through treasure formations, showing each one's bonus, the next
 * one's bonus, which source items are collected and whether it can be activated. Enabling requests
 * info; onInfo and onOpen store the reply in Data.magic and redraw through showMagic, which fills
 * the labels and counts and, via showFrame, that formation's frame. The ok button sends an open
 * request for the formation on view, and the arrows move between formations.
 */
using System.Text;
using LitJson;
using UnityEngine;
using System.Collections;

public class MagicPanel : BaseMonoBehaviour {

	public UIButton okBtn;
	public GameObject newLeftBtn;
	public GameObject newRightBtn;
	public UILabel descTxt1;
	public UILabel descTxt2;
	public UILabel wakeTxt;
	public UISprite titleImg;
	public GameObject oranged;
	public GameObject frame1;
	public GameObject frame2;
	public GameObject frame3;
	public GameObject frame4;
	public GameObject frame5;
	public GameObject frame6;

	public MagicSuccessPanel success;



	private int _look;
	private treasure_formation _lookInfo;
	private Hashtable frameList;
	/// <summary>
	/// Bonus text of the formation after the one on view, passed to the success popup when an open
	/// succeeds.
	/// </summary>
	private string succStr;
	private bool _is6oranged;
	/// <summary>
	/// Per formation id, a table from slot number to ball object, kept because balls are renamed
	/// after their first lookup.
	/// </summary>
	private Hashtable ballList;
	
	private UILabel title;
	private UILabel defaultTxt1;
	private UILabel defaultTxt2;
	private UILabel defaultTxt3;
	private UILabel defaultTxt4;
	private UILabel okBtnTxt;
	
	private void InitPanel(){
		title = transform.FindChild ("bg/title").GetComponent<UILabel>();
		defaultTxt1 = transform.FindChild ("bg/txt1").GetComponent<UILabel>();
		defaultTxt2 = transform.FindChild ("bg/txt2").GetComponent<UILabel>();
		defaultTxt3 = transform.FindChild ("bg/txt3").GetComponent<UILabel>();
		defaultTxt4 = transform.FindChild ("bg/txt4").GetComponent<UILabel>();
		okBtnTxt = okBtn.transform.FindChild("Label").GetComponent<UILabel>();
		InitDefaultUIlabel();
	}
	
	private void InitDefaultUIlabel(){
		title.text = Manager.Language.GetString ("MagicPanel.title");
		defaultTxt1.text = Manager.Language.GetString ("MagicPanel.defaultTxt1");
		defaultTxt2.text = Manager.Language.GetString ("MagicPanel.defaultTxt2");
		defaultTxt3.text = Manager.Language.GetString ("MagicPanel.defaultTxt3");
		defaultTxt4.text = Manager.Language.GetString ("MagicPanel.defaultTxt4");
		okBtnTxt.text = Manager.Language.GetString ("MagicPanel.okBtnTxt");
	}

	void Awake () {
		InitPanel();
		UIEventListener.Get(okBtn.gameObject).onClick = onClick;
		UIEventListener.Get(newLeftBtn).onClick = onClick;
		UIEventListener.Get(newRightBtn).onClick = onClick;

		frameList = new Hashtable(){
			{1, frame1},
			{2, frame2},
			{3, frame3},
			{4, frame4},
			{5, frame5},
			{6, frame6}
		};
	}
	public void OnEnable(){
		if (Socket){
			Socket.addCallBack(CMD.Magic_getinfo, onInfo);
			Socket.addCallBack(CMD.Magic_open, onOpen);
			show ();
			main.gameGuide.bind(okBtn.gameObject, 90002, Vector2.zero, GuideManager.Dir.UP);
			main.gameGuide.bind(success.okBtn.gameObject, 900013, Vector2.zero, GuideManager.Dir.UP);
		}
	}
	public void OnDisable(){
		if (Socket){
			Socket.removeCallBack(CMD.Magic_getinfo, onInfo);
			Socket.removeCallBack(CMD.Magic_open, onOpen);
			main.gameGuide.unbind(okBtn.gameObject, 90002);
			main.gameGuide.unbind(success.okBtn.gameObject, 900013);		
		}
	}
	void onClick(GameObject go){
		SoundUtils.PlaySFX(SoundUtils.effect.click);
		if (okBtn.gameObject == go){
			JsonData data = new JsonData();
			data["id"] = _lookInfo.id;
			Socket.Send(CMD.Magic_open, data);
		} else if (go == newLeftBtn){
			showMagic(_look-1);
		} else if (go == newRightBtn){
			showMagic(_look+1);
		}
	}
	
	/// <summary>
	/// success.show must run before showMagic, since it reads _lookInfo and succStr of the
	/// formation just opened; the local id is then advanced to show the next one.
	/// </summary>
	void onOpen(JsonData msg){
		Data.magic.initData(msg["data"]);
		success.show(_lookInfo, succStr);
		Data.magic.id = Data.magic.id+1;
		showMagic(Data.magic.id);
	}
	void onInfo(JsonData msg){
		Data.magic.initData(msg["data"]);
		Data.magic.init();
		showMagic(Data.magic.id);
	}

	void showMagic(int id){
		// Asking for 7, one past the last frame, sets the flag that hides the ok button; the id is
		// then clamped to the table's size so the last formation stays on view.
		if (id == 7){
			_is6oranged = true;
		}
		if (id > Cache.TreasureFormationList.Count) id = Cache.TreasureFormationList.Count;
		_look = id;
		_lookInfo = (treasure_formation)Cache.TreasureFormationList[id];
		descTxt1.text = getEffectStr(_lookInfo);
		wakeTxt.text = string.Format(Manager.Language.GetString("MagicPanel.wakeTxt.1"), _lookInfo.req_wake_level);

		// Hashtable indexing yields null for a missing key, so past the last formation the
		// next-bonus label is cleared.
		treasure_formation nextInfo = (treasure_formation)Cache.TreasureFormationList[id+1];
		if (nextInfo!=null) {
			descTxt2.text = getEffectStr(nextInfo);
			succStr = getEffectStr(nextInfo);

		} else {
			descTxt2.text = string.Empty;
		}
		newLeftBtn.SetActive(_look>1);
		newRightBtn.SetActive(_look<Data.magic.id);
		titleImg.spriteName = id+"";
		
		showFrame(_lookInfo);
		
		// countarr holds each formation's number of source items and ccc their running totals: for
		// counts 3, 4, 5 ccc is 3, 7, 12.
		int[] countarr = new int[Cache.TreasureFormationList.Count];
		for (int i = 0; i < Cache.TreasureFormationList.Count; i++) {
			treasure_formation info2 = (treasure_formation)Cache.TreasureFormationList[i+1];
			string[] magicarr = StringUtil.Split(info2.source_list, ",");
			countarr [i] = magicarr.Length;
		}
		int[] ccc = new int[Cache.TreasureFormationList.Count];
		for (int j = 0; j < countarr.Length; j++) {
			for (int k = 0; k <= j; k++) {
				ccc[j] += countarr[k];
			}
		}
		int[] counth = new int[Cache.TreasureFormationList.Count];
		// Each opened item is counted in the first formation whose running total is at least its
		// number, so with ccc 3, 7, 12 number 5 counts toward the second.
		foreach (DictionaryEntry item2 in Data.magic.openList) {
			int magicid = System.Convert.ToInt32(item2.Value.ToString().Substring(9));
			for (int k = 0; k < ccc.Length; k++) {
				if (magicid <= ccc[k]){
					counth[k] ++;
					break;
				}
			}
		}
		wakeTxt.text += "\n" + _lookInfo.color + ": " + (counth[id-1]==countarr[id-1] ? "[00FF00]":"[FFFFFF]") + counth[id-1] + "[FFFFFF]/" + countarr[id-1] + Manager.Language.GetString("MagicPanel.wakeTxt.2");
	}
	
	/// <summary>
	/// Turns an effect string of key:value pairs split by ";" into coloured text; "a:10;b:5"
	/// becomes the label for a, "+10%", "、", the label for b, "+5%", set with the hero quality into
	/// the localized template.
	/// </summary>
	string getEffectStr(treasure_formation info){
		string[] idlist = StringUtil.Split(info.effect, ";");
		string str = "[00ff00]";
		for (int i = 0; i < idlist.Length; i++) {
			string[] j = StringUtil.Split(idlist[i], ":");
			str += Manager.Language.GetString("Equip.prop." + j[0]) + "+" + j[1] + "%";
			if (i != idlist.Length-1){
				str += "、";
			}
		}
		str += "[-]";
		
		return string.Format(Manager.Language.GetString("MagicPanel.getEffectStr"), Manager.Language.GetString("Hero.Quality." + info.hero_appraise), str);
	}
	
	/// <summary>
	/// Hides every frame, then fills the one for this formation with one ball per source item and
	/// sets the ok button from how many are collected.
	/// </summary>
	void showFrame(treasure_formation info){
		foreach (DictionaryEntry item in frameList) {
			GameObject f = (GameObject)item.Value;
			f.SetActive(false);
		}
		GameObject frame = (GameObject)frameList[info.id];
		frame.SetActive(true);
		
		if (ballList == null) ballList = new Hashtable();
		Hashtable c = (Hashtable)ballList[info.id];
		if (c == null){
			c = new Hashtable();
			ballList[info.id] = c;
		}
		string[] list = StringUtil.Split(info.source_list, ",");
		int count = list.Length;
		int index = 0;
		for (int i = 1; i <= count; i++) {
			// A ball is found by its slot name only before it is renamed below; later calls use
			// the cached object.
			Transform t = frame.transform.FindChild("ball"+i);
			if (t != null){
				c[i] = t.gameObject;
			}
			GameObject go = (GameObject)c[i];
			GameObject b = go;
			// An empty result hides the ball; otherwise the name becomes "ball" plus the base id,
			// which onItemClick strips to open the detail panel.
			string name = Data.magic.getHas(list[i-1]);
			b.SetActive(name != string.Empty);
			b.name = "ball" + name;
			UISprite sp = b.GetComponent<UISprite>();
			if (sp != null && name!=string.Empty){
				ItemInfo item = ItemInfo.createItemInfoByBaseId(name);
				Res.showItemIcon(sp, item.baseInfo.icon);
			}

			if (b.activeSelf){
				index ++;
			}
			UIEventListener.Get(b).onClick = onItemClick;
		}
		// Earlier formations hide the button; the current one gets a disabled button until all
		// balls show, then an enabled one unless the done flag is set.
		if (_look != Data.magic.id){
			okBtn.gameObject.SetActive(false);
			oranged.SetActive(true);
		} else if (index!=count) {
			okBtn.gameObject.SetActive(true);
			okBtn.isEnabled = false;
			oranged.SetActive(false);
		} else if (index == count) {
			if (_is6oranged){
				oranged.SetActive(true);
				okBtn.gameObject.SetActive(false);
			} else {
				oranged.SetActive(false);
				okBtn.gameObject.SetActive(true);
				okBtn.isEnabled = true;
			}
		}
	}
	
	void onItemClick(GameObject go){
		string baseid =  go.name.Substring("ball".Length);
		main.showMagicDetailPanel(baseid);
	}

	
	public void show(){
		Socket.Send(CMD.Magic_getinfo, null);
	}

}
