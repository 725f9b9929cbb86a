/*
 * Shows the cached heroes as a filtered, sorted list, driven by four popup dropdowns: quality,
 * new/ordering, weapon type and kind. Awake binds each dropdown toggle and each item button. An
 * item click reads a numeric id from the button's name, stores it in one of the four now* filter
 * fields and copies the item's text into that dropdown's header label. It then rebuilds the list
 * through showList, which passes all four fields to getHeroList and refills heroList in the
 * returned order, and closes every popup. The black overlay and the return button share one click
 * handler, which tells them apart by the clicked object.
 */
using System.Collections;
using UnityEngine;

public class HeroShowListPanel : BaseMonoBehaviour {
	public GameObject returnBtn;
	public HeroShowList heroList;
	
	public GameObject popupList; 
	private GameObject black; 

	/// <summary>
	/// Current filter state, all starting at 0. For major, quality and kind, 0 means no filter;
	/// nowNew chooses the sort comparer (0 uses HeroCompare, anything else uses HeroNewCompare).
	/// </summary>
	private int nowMajor;
	private int nowQuality;
	private int nowNew;
	private int nowkind;

	public UILabel countTxt;
	private UILabel heroTypeTxt; 
	private UILabel heroNewTxt;
	private UILabel heroMajorTxt;
	private UILabel heroKindTxt;

	private UILabel title;
	private UILabel heroTypeTxt1;
	private UILabel heroTypeTxt2;
	private UILabel heroTypeTxt3;
	private UILabel heroTypeTxt4;
	private UILabel heroTypeTxt5;
	private UILabel heroTypeTxt6;
	private UILabel heroNewTxt1;
	private UILabel heroNewTxt2;
	private UILabel heroMajorTxt1;
	private UILabel heroMajorTxt2;
	private UILabel heroMajorTxt3;
	private UILabel heroMajorTxt4;
	private UILabel heroMajorTxt5;
	private UILabel heroMajorTxt6;

	private UILabel downTipTxt;

	private void InitPanel() {
		title             = this.transform.FindChild("bg/title").GetComponent<UILabel>();

		// The numeric suffix of each button name (100 to 105 here) is what OnPopItemClick parses
		// into a filter value, so renaming a button changes or breaks its mapping.
		heroTypeTxt1      = popupList.transform.FindChild("qualityType/Grid/selectListBtn100/txt").GetComponent<UILabel>();
		heroTypeTxt2      = popupList.transform.FindChild("qualityType/Grid/selectListBtn101/txt").GetComponent<UILabel>();
		heroTypeTxt3      = popupList.transform.FindChild("qualityType/Grid/selectListBtn102/txt").GetComponent<UILabel>();
		heroTypeTxt4      = popupList.transform.FindChild("qualityType/Grid/selectListBtn103/txt").GetComponent<UILabel>();
		heroTypeTxt5      = popupList.transform.FindChild("qualityType/Grid/selectListBtn104/txt").GetComponent<UILabel>();
		heroTypeTxt6      = popupList.transform.FindChild("qualityType/Grid/selectListBtn105/txt").GetComponent<UILabel>();
		heroNewTxt1       = popupList.transform.FindChild("newType/Grid/selectListBtn1000/txt").GetComponent<UILabel>();
		heroNewTxt2       = popupList.transform.FindChild("newType/Grid/selectListBtn1001/txt").GetComponent<UILabel>();
		heroMajorTxt1     = popupList.transform.FindChild("majorType/Grid/selectListBtn10/txt").GetComponent<UILabel>();
		heroMajorTxt2     = popupList.transform.FindChild("majorType/Grid/selectListBtn11/txt").GetComponent<UILabel>();
		heroMajorTxt3     = popupList.transform.FindChild("majorType/Grid/selectListBtn12/txt").GetComponent<UILabel>();
		heroMajorTxt4     = popupList.transform.FindChild("majorType/Grid/selectListBtn13/txt").GetComponent<UILabel>();
		heroMajorTxt5     = popupList.transform.FindChild("majorType/Grid/selectListBtn14/txt").GetComponent<UILabel>();
		heroMajorTxt6     = popupList.transform.FindChild("majorType/Grid/selectListBtn15/txt").GetComponent<UILabel>();

		downTipTxt = transform.FindChild("bg/Label").GetComponent<UILabel>();

		InitDefaultUIlabel();
	}

    private void InitDefaultUIlabel() {
        title.text = Manager.Language.GetString("HeroShowListPanel.title");
        heroTypeTxt1.text = Manager.Language.GetString("HeroShowListPanel.heroTypeTxt1");
        // Buttons 102 to 105 are labelled with quality names 5 down to 2, matching the nowQuality
        // values 5 to 2 that OnPopItemClick assigns for those ids.
        heroTypeTxt2.text = string.Format(Manager.Language.GetString("HeroShowListPanel.heroTypeTxt"), Manager.Language.GetString("HeroShowListPanel.heroTypeTxt2"));
        heroTypeTxt3.text = string.Format(Manager.Language.GetString("HeroShowListPanel.heroTypeTxt"), Manager.Language.GetString("Hero.Quality.5"));
        heroTypeTxt4.text = string.Format(Manager.Language.GetString("HeroShowListPanel.heroTypeTxt"), Manager.Language.GetString("Hero.Quality.4"));
        heroTypeTxt5.text = string.Format(Manager.Language.GetString("HeroShowListPanel.heroTypeTxt"), Manager.Language.GetString("Hero.Quality.3"));
        heroTypeTxt6.text = string.Format(Manager.Language.GetString("HeroShowListPanel.heroTypeTxt"), Manager.Language.GetString("Hero.Quality.2"));

        heroNewTxt1.text = Manager.Language.GetString("HeroShowListPanel.heroNewTxt1");
        heroNewTxt2.text = Manager.Language.GetString("HeroShowListPanel.heroNewTxt2");
        heroMajorTxt1.text = Manager.Language.GetString("HeroShowListPanel.heroMajorTxt1");
        heroMajorTxt2.text = Manager.Language.GetString("Equip.type.1");
        heroMajorTxt3.text = Manager.Language.GetString("Equip.type.2");
        heroMajorTxt4.text = Manager.Language.GetString("Equip.type.3");
        heroMajorTxt5.text = Manager.Language.GetString("Equip.type.4");
        heroMajorTxt6.text = Manager.Language.GetString("KnightDuelMemberPanel.equipmentTxt5");

        downTipTxt.text = Manager.Language.GetString("HeroShowListPanel.downTipTxt");
    }


	public void Awake() {
		// InitPanel runs first, so the item labels already hold their localized text before any
		// click can copy it into a header label.
		InitPanel();
		UIEventListener.Get(popupList.transform.FindChild("qualityType/selectBtn2").gameObject).onClick = QualityClick1; 
		UIEventListener.Get(popupList.transform.FindChild("newType/selectBtn2").gameObject).onClick = QualityClick2;
		UIEventListener.Get(popupList.transform.FindChild("majorType/selectBtn2").gameObject).onClick = QualityClick3;
		UIEventListener.Get(popupList.transform.FindChild("kindType/selectBtn2").gameObject).onClick = QualityClick4;
		black = popupList.transform.FindChild("black").gameObject; 
		heroTypeTxt = popupList.transform.FindChild("qualityType/typeName").gameObject.GetComponent<UILabel>();
		heroNewTxt = popupList.transform.FindChild("newType/typeName").gameObject.GetComponent<UILabel>();
		heroMajorTxt = popupList.transform.FindChild("majorType/typeName").gameObject.GetComponent<UILabel>();
		heroKindTxt = popupList.transform.FindChild("kindType/typeName").gameObject.GetComponent<UILabel>();

		heroTypeTxt.text = Manager.Language.GetString("HeroShowListPanel.heroTypeTxt1");
		heroNewTxt.text =  Manager.Language.GetString("HeroShowListPanel.heroNewTxt1");
		heroMajorTxt.text = Manager.Language.GetString("HeroShowListPanel.heroMajorTxt1");

		// Builds "selectListBtn10" + i, so i = 0..5 gives the names selectListBtn100 to
		// selectListBtn105.
		for(int i=0;i<=5;i++){
			GameObject btn = popupList.transform.FindChild("qualityType/Grid/selectListBtn10"+i).gameObject; 
			UIEventListener.Get(btn.gameObject).onClick = OnPopItemClick;
		}

		// "selectListBtn100" + i yields selectListBtn1000 and selectListBtn1001 for i = 0 and 1.
		for(int i=0;i<=1;i++){
			GameObject btn = popupList.transform.FindChild("newType/Grid/selectListBtn100"+i).gameObject; 
			UIEventListener.Get(btn.gameObject).onClick = OnPopItemClick; 
		}

		// "selectListBtn1" + i gives selectListBtn10 to selectListBtn15, which are the major ids
		// 10 to 15.
		for(int i=0;i<=5;i++){
			GameObject btn = popupList.transform.FindChild("majorType/Grid/selectListBtn1"+i).gameObject; 
			UIEventListener.Get(btn.gameObject).onClick = OnPopItemClick; 
		}

		// "selectListBtn1000" + i gives selectListBtn10000 to selectListBtn10005, which are the
		// kind ids 10000 to 10005.
		for(int i=0;i<=5;i++){
			GameObject btn = popupList.transform.FindChild("kindType/Grid/selectListBtn1000"+i).gameObject; 
			UIEventListener.Get(btn.gameObject).onClick = OnPopItemClick; 
		}

		UIEventListener.Get(black).onClick = OnBlackClick; 
		UIEventListener.Get(returnBtn).onClick = OnBlackClick;
	}
	
	
	/// <summary>
	/// The overlay closes all four popups; any other sender, which is the return button, goes back
	/// to the index panel and deactivates this panel.
	/// </summary>
	private void OnBlackClick(GameObject go){
		SoundUtils.PlaySFX(SoundUtils.effect.click);
		if(black == go){
			showOrHidePoplist(false,1);
			showOrHidePoplist(false,2);
			showOrHidePoplist(false,3);
			showOrHidePoplist(false,4);
		}else{
			main.showIndexPanel();
			gameObject.SetActive(false);
		}
	}
	
	
	public void OnEnable() {
		// The list is rebuilt on enable only when the inherited Socket check passes; otherwise
		// heroList keeps whatever it showed before.
		if(Socket) {
			show();
		}
	}
	
	public void OnDisable(){
	}

	
	private void QualityClick1(GameObject button) { 
		SoundUtils.PlaySFX(SoundUtils.effect.click);
		showOrHidePoplist(true,1);
	}
	
	private void QualityClick2(GameObject button) { 
		SoundUtils.PlaySFX(SoundUtils.effect.click);
		showOrHidePoplist(true,2);
	}
	
	private void QualityClick3(GameObject button) { 
		SoundUtils.PlaySFX(SoundUtils.effect.click);
		showOrHidePoplist(true,3);
	}
	
	private void QualityClick4(GameObject button) { 
		SoundUtils.PlaySFX(SoundUtils.effect.click);
		showOrHidePoplist(true,4);
	}
	
	
	/// <summary>
	/// Every call sets black to show, whatever the type. A type outside 1 to 4 therefore toggles
	/// only the overlay, and the closing sequence of four calls leaves it hidden.
	/// </summary>
	private void showOrHidePoplist(bool show,int type){
		black.SetActive(show);
		GameObject pp;
		if(type == 1){ 
			pp = popupList.transform.FindChild("qualityType/Grid").gameObject;
			pp.SetActive(show);
		}else if(type == 2){
			pp = popupList.transform.FindChild("newType/Grid").gameObject;
			pp.SetActive(show);
		}else if(type == 3){
			pp = popupList.transform.FindChild("majorType/Grid").gameObject;
			pp.SetActive(show);
		}else if(type == 4){
			pp = popupList.transform.FindChild("kindType/Grid").gameObject;
			pp.SetActive(show);
		}
	}
	
	private void OnPopItemClick(GameObject button) { 
		SoundUtils.PlaySFX(SoundUtils.effect.click);
		// Substring(13) removes the 13-character prefix "selectListBtn". For example,
		// "selectListBtn103" becomes 103, which sets nowQuality to 4. A non-numeric suffix makes
		// Convert.ToInt32 throw.
		string btnName = button.name.Substring(13);
		int btnId = System.Convert.ToInt32(btnName);
		UILabel txt = button.transform.FindChild("txt").GetComponent<UILabel>();

		
		// Id ranges select the filter: 10 to 15 set major, 100 to 105 set quality, 1000 and 1001
		// set the ordering, and 10000 to 10005 set kind. An id outside these leaves the state
		// unchanged but still refreshes the list.
		switch(btnId){
			
		case 10:
			heroMajorTxt.text = txt.text;
			nowMajor = 0;
			break; 
		case 11:
			heroMajorTxt.text = txt.text;
			nowMajor = 1;
			break; 
		case 12:
			heroMajorTxt.text = txt.text;
			nowMajor = 2;
			break; 
		case 13:
			heroMajorTxt.text = txt.text;
			nowMajor = 3;
			break; 
		case 14:
			heroMajorTxt.text = txt.text;
			nowMajor = 4;
			break; 
		case 15:
			heroMajorTxt.text = txt.text;
			nowMajor = 5;
			break; 
		case 100:
            heroTypeTxt.text = txt.text;
			nowQuality = 0;
			break; 
		case 101:
			heroTypeTxt.text = txt.text;
			// The value 6 is special: getHeroList treats it as appraise >= 6, not as an exact
			// match.
			nowQuality = 6;
			break; 
		case 102:
			heroTypeTxt.text = txt.text;
			nowQuality = 5;
			break;
		case 103:
			heroTypeTxt.text = txt.text;
			nowQuality = 4;
			break;
		case 104:
			heroTypeTxt.text = txt.text;
			nowQuality = 3;
			break;
		case 105:
			heroTypeTxt.text = txt.text;
			nowQuality = 2;
			break;
		case 1000:
			heroNewTxt.text = txt.text;
			// Button 1000 sets nowNew to 1, so heroes are sorted with is_new first. Button 1001
			// sets it to 0, which gives the plain appraise and comprehensive sort.
			nowNew = 1;
			break; 
		case 1001:
			nowNew = 0;
			heroNewTxt.text = txt.text;
			break; 
		case 10000:
			nowkind = 0;
			heroKindTxt.text = txt.text;
			break; 
		case 10001:
			nowkind = 1;
			heroKindTxt.text = txt.text;
			break; 
		case 10002:
			nowkind = 2;
			heroKindTxt.text = txt.text;
			break; 
		case 10003:
			nowkind = 3;
			heroKindTxt.text = txt.text;
			break; 
		case 10004:
			nowkind = 4;
			heroKindTxt.text = txt.text;
			break; 
		case 10005:
			nowkind = 5;
			heroKindTxt.text = txt.text;
			break; 
		}
		// The list is rebuilt with the new filter before the popups are closed.
		showList();
		showOrHidePoplist(false,1);
		showOrHidePoplist(false,2);
		showOrHidePoplist(false,3);
		showOrHidePoplist(false,4);
	}
	
	
	//--------------------------------
	//
	// 显示武将列表
	//
	//---------------------------------
	public void show(){
		showList();
	}
	
	/// <summary>
	/// Clears all items before re-adding them in sorted order. Reposition then lays out the
	/// refreshed items.
	/// </summary>
	private void showList(){
		ArrayList list = getHeroList(nowMajor, nowQuality,nowNew,nowkind);
		int n = list.Count;
		heroList.removeItems();
		for(int i=0;i<n;i++){
			hero_info h1 = (hero_info)list[i];
			heroList.addItem(h1);
		}
		heroList.Reposition();
	}
	
	/// <summary>
	/// Enumeration order of the Hashtable is unspecified, so the result order comes only from the
	/// sort. ArrayList.Sort is not stable, so heroes that compare as equal may appear in any order.
	/// </summary>
	private ArrayList getHeroList(int major=0, int quality=0,int isNew=0,int kind = 0){
		ArrayList list = new ArrayList();
		Hashtable all = Cache.HeroList;
		foreach (DictionaryEntry o in all){
			hero_info h = (hero_info)o.Value;
			// Heroes whose server_day is later than the role's server_day are excluded before any
			// filter applies.
			if(h.server_day > Data.role.server_day) {
				continue;
			}
			hero_info h1 = h;
			
			if(quality != 0){
				// For quality 6, a hero passes when appraise >= 6. For any other nonzero quality,
				// appraise must equal it exactly.
				if(quality == 6){
					if(h1.appraise < quality){
						h1 = null;
					}
				}else{
					if(h1.appraise != quality){
						h1 = null;
					}
				}
			}
			
			// A major or kind of 0 skips its filter. Otherwise weapon_type or kind must match
			// exactly; for example, major 3 keeps only heroes with weapon_type 3.
			if(h1 != null && major != 0 && h1.weapon_type != major){
				h1 = null;
			}
			if(h1 != null && kind != 0 && h1.kind != kind){
				h1 = null;
			}
			if(h1 != null) {
				list.Add(h1);
			}
		}
		if(isNew == 0) {
			list.Sort(new HeroCompare());
		} else {
			list.Sort(new HeroNewCompare());
		}
		
		return list;
	}
	
	/// <summary>
	/// Sorts in descending order of appraise * 100000 + comprehensive, because it returns y's key
	/// minus x's key. Example: appraise 5 with comprehensive 3000 gives 503000, and appraise 4 with
	/// comprehensive 9000 gives 409000, so the appraise 5 hero comes first. Appraise dominates only
	/// while comprehensive stays below 100000.
	/// </summary>
	internal class HeroCompare : IComparer {  
		public int Compare(System.Object x, System.Object y) {  
			hero_info b = (hero_info)y;  
			hero_info a = (hero_info)x;  
			int xx = b.appraise*100000;  
			int yy = a.appraise*100000;  
			xx = xx + b.comprehensive;
			yy = yy + a.comprehensive;
			return xx-yy;
		}  
	}  
	
	/// <summary>
	/// Sorts in descending order of is_new * 100000 + appraise * 10000, so new heroes come first
	/// and then higher appraise. Example: is_new 1 with appraise 2 gives 120000, ahead of is_new 0
	/// with appraise 6 at 60000. Comprehensive is ignored.
	/// </summary>
	internal class HeroNewCompare : IComparer {  
		public int Compare(System.Object x, System.Object y) {   
			hero_info b = (hero_info)y;  
			hero_info a = (hero_info)x; 
			int xx = b.appraise*10000; 
			int yy = a.appraise*10000; 
			xx = xx + b.is_new*100000; 
			yy = yy + a.is_new*100000; 
			return xx-yy;
		}  
	}  
}
