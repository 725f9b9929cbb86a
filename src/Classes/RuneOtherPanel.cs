/*
 * Drives three filter drop-downs for rune lists (quality, shape and suit) and forwards the chosen
 * filter values to whichever rune sub-panel is current. Awake looks up and localizes every option
 * label under popupList, then wires the open buttons, the option buttons and the black backdrop.
 * Opening one list closes the other two. Choosing an option decodes the button's name into a
 * filter code, updates the matching caption and hands all three filters to the panel picked by the
 * last Reset call. Until Reset runs, currentPanel is 0 and selections only update the captions.
 */
using UnityEngine;
using LitJson;
using System;
using System.Text;
using ICSharpCode.SharpZipLib.Zip;
using ICSharpCode.SharpZipLib.GZip;

public class RuneOtherPanel : BaseMonoBehaviour {
	/// <summary>
	/// Option labels of the quality list, found in Awake under QualityType/Grid/selectListBtn100
	/// through 107.
	/// </summary>
	private UILabel heroTypeTxt1;
	private UILabel heroTypeTxt2;
	private UILabel heroTypeTxt3;
	private UILabel heroTypeTxt4;
	private UILabel heroTypeTxt5;
	private UILabel heroTypeTxt6;
	private UILabel heroTypeTxt7;
	private UILabel heroTypeTxt8;
	
	/// <summary>
	/// Option labels of the shape list, under ShapeType/Grid/selectListBtn1000 through 1004.
	/// </summary>
	private UILabel heroNewTxt1;
	private UILabel heroNewTxt2;
	private UILabel heroNewTxt3;
	private UILabel heroNewTxt4;
	private UILabel heroNewTxt5;
	
	/// <summary>
	/// Option labels of the suit list, under SuitType/Grid/selectListBtn10000 through 10008.
	/// </summary>
	private UILabel heroMajorTxt1;
	private UILabel heroMajorTxt2;
	private UILabel heroMajorTxt3;
	private UILabel heroMajorTxt4;
	private UILabel heroMajorTxt5;
	private UILabel heroMajorTxt6;
	private UILabel heroMajorTxt7;
	private UILabel heroMajorTxt8;
	private UILabel heroMajorTxt9;
	
	/// <summary>
	/// Root whose children QualityType, ShapeType and SuitType each hold an open button selectBtn2
	/// and a Grid of option buttons; every path lookup in this class is relative to it.
	/// </summary>
	public GameObject popupList;
	/// <summary>
	/// Backdrop shown while a list is open; clicking it closes all lists, and every
	/// showOrHidePoplist call sets its state.
	/// </summary>
	public GameObject black;
	public GameObject qualityType;
	public GameObject ShapeType;
	public GameObject SuitType;
	/// <summary>
	/// Captions showing the chosen option of each list.
	/// </summary>
	public UILabel QualityTypeTxt;
	public UILabel ShapeTypeTxt;
	public UILabel SuitTypeTxt;

	/// <summary>
	/// Filter codes passed to SelectRuneList; 0 is the code of each list's first option, and Awake
	/// and Reset restore it.
	/// </summary>
	private int mnquality;
	private int mnshape;
	private int mnsuit;
	/// <summary>
	/// Target of SelectRuneList: 1 is ecmPanel, 2 devPanel, 3 decPanel; any other value, including
	/// the initial 0, sends nothing.
	/// </summary>
	private int currentPanel;

	public RuneEcmPanel ecmPanel;
	public RuneDevPanel devPanel;
	public RuneDecPanel decPanel;
	
	// Use this for initialization
	private void Awake(){
		// Each path joins the list name with the option button name, so a renamed button must
		// still match this lookup, the loops below and the number decoded in OnPopItemClick.
		heroTypeTxt1 = popupList.transform.FindChild ("QualityType/Grid/selectListBtn100/txt").GetComponent<UILabel> ();
		heroTypeTxt2 = popupList.transform.FindChild ("QualityType/Grid/selectListBtn101/txt").GetComponent<UILabel> ();
		heroTypeTxt3 = popupList.transform.FindChild ("QualityType/Grid/selectListBtn102/txt").GetComponent<UILabel> ();
		heroTypeTxt4 = popupList.transform.FindChild ("QualityType/Grid/selectListBtn103/txt").GetComponent<UILabel> ();
		heroTypeTxt5 = popupList.transform.FindChild ("QualityType/Grid/selectListBtn104/txt").GetComponent<UILabel> ();
		heroTypeTxt6 = popupList.transform.FindChild ("QualityType/Grid/selectListBtn105/txt").GetComponent<UILabel> ();
		heroTypeTxt7 = popupList.transform.FindChild ("QualityType/Grid/selectListBtn106/txt").GetComponent<UILabel> ();
		heroTypeTxt8 = popupList.transform.FindChild ("QualityType/Grid/selectListBtn107/txt").GetComponent<UILabel> ();
		
		heroNewTxt1 = popupList.transform.FindChild ("ShapeType/Grid/selectListBtn1000/txt").GetComponent<UILabel> ();
		heroNewTxt2 = popupList.transform.FindChild ("ShapeType/Grid/selectListBtn1001/txt").GetComponent<UILabel> ();
		heroNewTxt3 = popupList.transform.FindChild ("ShapeType/Grid/selectListBtn1002/txt").GetComponent<UILabel> ();
		heroNewTxt4 = popupList.transform.FindChild ("ShapeType/Grid/selectListBtn1003/txt").GetComponent<UILabel> ();
		heroNewTxt5 = popupList.transform.FindChild ("ShapeType/Grid/selectListBtn1004/txt").GetComponent<UILabel> ();

		heroMajorTxt1 = popupList.transform.FindChild ("SuitType/Grid/selectListBtn10000/txt").GetComponent<UILabel> ();
		heroMajorTxt2 = popupList.transform.FindChild ("SuitType/Grid/selectListBtn10001/txt").GetComponent<UILabel> ();
		heroMajorTxt3 = popupList.transform.FindChild ("SuitType/Grid/selectListBtn10002/txt").GetComponent<UILabel> ();
		heroMajorTxt4 = popupList.transform.FindChild ("SuitType/Grid/selectListBtn10003/txt").GetComponent<UILabel> ();
		heroMajorTxt5 = popupList.transform.FindChild ("SuitType/Grid/selectListBtn10004/txt").GetComponent<UILabel> ();
		heroMajorTxt6 = popupList.transform.FindChild ("SuitType/Grid/selectListBtn10005/txt").GetComponent<UILabel> ();
		heroMajorTxt7 = popupList.transform.FindChild ("SuitType/Grid/selectListBtn10006/txt").GetComponent<UILabel> ();
		heroMajorTxt8 = popupList.transform.FindChild ("SuitType/Grid/selectListBtn10007/txt").GetComponent<UILabel> ();
		heroMajorTxt9 = popupList.transform.FindChild ("SuitType/Grid/selectListBtn10008/txt").GetComponent<UILabel> ();


		// All three lists read their option texts from RuneDecPanel keys; Reset reuses the first
		// key of each group for the captions.
		heroTypeTxt1.text = Manager.Language.GetString ("RuneDecPanel.heroTypeTxt1");
		heroTypeTxt2.text = Manager.Language.GetString ("RuneDecPanel.heroTypeTxt2");
		heroTypeTxt3.text = Manager.Language.GetString ("RuneDecPanel.heroTypeTxt3");
		heroTypeTxt4.text = Manager.Language.GetString ("RuneDecPanel.heroTypeTxt4");
		heroTypeTxt5.text = Manager.Language.GetString ("RuneDecPanel.heroTypeTxt5");
		heroTypeTxt6.text = Manager.Language.GetString ("RuneDecPanel.heroTypeTxt6");
		heroTypeTxt7.text = Manager.Language.GetString ("RuneDecPanel.heroTypeTxt7");
		heroTypeTxt8.text = Manager.Language.GetString ("RuneDecPanel.heroTypeTxt8");
		
		heroNewTxt1.text = Manager.Language.GetString ("RuneDecPanel.heroNewTxt1");
		heroNewTxt2.text = Manager.Language.GetString ("RuneDecPanel.heroNewTxt2");
		heroNewTxt3.text = Manager.Language.GetString ("RuneDecPanel.heroNewTxt3");
		heroNewTxt4.text = Manager.Language.GetString ("RuneDecPanel.heroNewTxt4");
		heroNewTxt5.text = Manager.Language.GetString ("RuneDecPanel.heroNewTxt5");
		
		heroMajorTxt1.text = Manager.Language.GetString ("RuneDecPanel.heroMajorTxt1");
		heroMajorTxt2.text = Manager.Language.GetString ("RuneDecPanel.heroMajorTxt2");
		heroMajorTxt3.text = Manager.Language.GetString ("RuneDecPanel.heroMajorTxt3");
		heroMajorTxt4.text = Manager.Language.GetString ("RuneDecPanel.heroMajorTxt4");
		heroMajorTxt5.text = Manager.Language.GetString ("RuneDecPanel.heroMajorTxt5");
		heroMajorTxt6.text = Manager.Language.GetString ("RuneDecPanel.heroMajorTxt6");
		heroMajorTxt7.text = Manager.Language.GetString ("RuneDecPanel.heroMajorTxt7");
		heroMajorTxt8.text = Manager.Language.GetString ("RuneDecPanel.heroMajorTxt8");
		heroMajorTxt9.text = Manager.Language.GetString ("RuneDecPanel.heroMajorTxt9");

		// Each open button gets its own handler, while every option button shares OnPopItemClick
		// and is told apart by its name.
		UIEventListener.Get (black).onClick = this.onClick;
		UIEventListener.Get (popupList.transform.FindChild ("QualityType/selectBtn2").gameObject).onClick = this.QualityClick1;
		UIEventListener.Get (popupList.transform.FindChild ("ShapeType/selectBtn2").gameObject).onClick = this.QualityClick2;
		UIEventListener.Get (popupList.transform.FindChild ("SuitType/selectBtn2").gameObject).onClick = this.QualityClick3;

		// Appending 0–7 to selectListBtn10 yields selectListBtn100 through selectListBtn107, the
		// eight quality options.
		for(int i=0;i<=7;i++)
		{
			GameObject btn = popupList.transform.FindChild ("QualityType/Grid/selectListBtn10"+i).gameObject;
			UIEventListener.Get (btn.gameObject).onClick = this.OnPopItemClick;
		}	

		// Appending 0–4 yields selectListBtn1000 through selectListBtn1004.
		for(int i=0;i<=4;i++)
		{
			GameObject btn = popupList.transform.FindChild ("ShapeType/Grid/selectListBtn100"+i).gameObject;
			UIEventListener.Get (btn.gameObject).onClick = this.OnPopItemClick;
		}	

		// Appending 0–8 yields selectListBtn10000 through selectListBtn10008; a one-digit suffix
		// only works for up to ten options.
		for(int i=0;i<=8;i++)
		{
			GameObject btn = popupList.transform.FindChild ("SuitType/Grid/selectListBtn1000"+i).gameObject;
			UIEventListener.Get (btn.gameObject).onClick = this.OnPopItemClick;
		}	

		mnquality = 0;
		mnshape = 0;
		mnsuit = 0;
	}

	/// <summary>
	/// Opens the quality list after closing the other two. The show call must come last because
	/// each call also sets the backdrop; hiding after showing would turn the backdrop off while the
	/// list stays open.
	/// </summary>
	private void QualityClick1(GameObject button)
	{
		SoundUtils.PlaySFX (SoundUtils.effect.click);
		showOrHidePoplist (false,2);
		showOrHidePoplist (false,3);
		showOrHidePoplist (true,1);
	}

	/// <summary>
	/// Same order for the shape list: hide the others first so the final call leaves the backdrop
	/// on.
	/// </summary>
	private void QualityClick2(GameObject button)
	{
		SoundUtils.PlaySFX (SoundUtils.effect.click);
		showOrHidePoplist (false,1);
		showOrHidePoplist (false,3);
		showOrHidePoplist (true,2);
	}

	/// <summary>
	/// Same order for the suit list.
	/// </summary>
	private void QualityClick3(GameObject button)
	{
		SoundUtils.PlaySFX (SoundUtils.effect.click);
		showOrHidePoplist (false,2);
		showOrHidePoplist (false,1);
		showOrHidePoplist (true,3);
	}
	
	//关闭所有弹出列表
	private void onClick(GameObject go){
		// Acts only when the clicked object is the backdrop itself; it hides all three lists and,
		// through those calls, the backdrop.
		SoundUtils.PlaySFX (SoundUtils.effect.click);
		if (black == go){
			showOrHidePoplist(false,1);
			showOrHidePoplist(false,2);
			showOrHidePoplist(false,3);
		}
	}

	/// <summary>
	/// Shows or hides one list's Grid, chosen by type (1 quality, 2 shape, 3 suit), and sets the
	/// backdrop to the same state; any other type changes only the backdrop.
	/// </summary>
	private void showOrHidePoplist(bool show,int type){
		black.SetActive(show);
		if(type == 1)
		{
			GameObject list = popupList.transform.FindChild("QualityType/Grid").gameObject;
			list.SetActive(show);
		}
		else if(type == 2)
		{
			GameObject list = popupList.transform.FindChild("ShapeType/Grid").gameObject;
			list.SetActive(show);
		}
		else if(type == 3)
		{
			GameObject list = popupList.transform.FindChild("SuitType/Grid").gameObject;
			list.SetActive(show);
		}
	}
	
	private void OnPopItemClick(GameObject button){
		SoundUtils.PlaySFX (SoundUtils.effect.click);
		// Skips the 13 characters of the selectListBtn prefix, so selectListBtn103 gives "103";
		// Convert.ToInt32 throws if the rest is not numeric.
		string str = button.name.Substring(13);
		
		int buttonId = Convert.ToInt32(str);
		// The caption copies the chosen button's already localized label text.
		UILabel n = button.transform.FindChild("txt").GetComponent<UILabel>();
        // The number of digits tells the lists apart: three for quality, four for shape, five for
        // suit. Quality 100 maps to 0 and 101–107 to 2–8, skipping 1. Shape 1000–1004 maps to 0–4.
        // Suit 10000 maps to 0, and 10001–10008 keep their own number as the code. A number with
        // no case leaves filters and captions unchanged but is still forwarded below.
        switch (buttonId)
        {
            case 100:
                QualityTypeTxt.text = n.text;
				mnquality = 0;
                break;
            case 101:
                QualityTypeTxt.text = n.text;
				mnquality = 2;
                break;
            case 102:
                QualityTypeTxt.text = n.text;
				mnquality = 3;
                break;
			case 103:
                QualityTypeTxt.text = n.text;
				mnquality = 4;
                break;
			case 104:
                QualityTypeTxt.text = n.text;
				mnquality = 5;
                break;
			case 105:
                QualityTypeTxt.text = n.text;
				mnquality = 6;
                break;
			case 106:
                QualityTypeTxt.text = n.text;
				mnquality = 7;
                break;
			case 107:
                QualityTypeTxt.text = n.text;
				mnquality = 8;
                break;
            case 1000:
                ShapeTypeTxt.text = n.text;
				mnshape = 0;
                break;
            case 1001:
                ShapeTypeTxt.text = n.text;
				mnshape = 1;
                break;
            case 1002:
                ShapeTypeTxt.text = n.text;
				mnshape = 2;
                break;
			case 1003:
                ShapeTypeTxt.text = n.text;
				mnshape = 3;
                break;
			case 1004:
                ShapeTypeTxt.text = n.text;
				mnshape = 4;
                break;
			case 10000:
                SuitTypeTxt.text = n.text;
				mnsuit = 0;
                break;
			case 10001:
                SuitTypeTxt.text = n.text;
				mnsuit = 10001;
                break;
			case 10002:
                SuitTypeTxt.text = n.text;
				mnsuit = 10002;
                break;
			case 10003:
                SuitTypeTxt.text = n.text;
				mnsuit = 10003;
                break;
			case 10004:
                SuitTypeTxt.text = n.text;
				mnsuit = 10004;
                break;
			case 10005:
                SuitTypeTxt.text = n.text;
				mnsuit = 10005;
                break;
			case 10006:
                SuitTypeTxt.text = n.text;
				mnsuit = 10006;
                break;
			case 10007:
                SuitTypeTxt.text = n.text;
				mnsuit = 10007;
                break;
			case 10008:
                SuitTypeTxt.text = n.text;
				mnsuit = 10008;
                break;

        }

		// All three filters are sent together, so picking a suit keeps the quality and shape
		// chosen earlier; Unity's object bool check skips an unassigned or destroyed panel.
		switch(currentPanel){
			case 1:
				if(ecmPanel)
				{
					ecmPanel.SelectRuneList(mnquality,mnshape,mnsuit);
				}
				break;
			case 2:
				if(devPanel)
				{
					devPanel.SelectRuneList(mnquality,mnshape,mnsuit);
				}
				break;
			case 3:
				if(decPanel)
				{
					decPanel.SelectRuneList(mnquality,mnshape,mnsuit);
				}
				break;
		}

		// Closes every list and the backdrop after each pick.
		showOrHidePoplist (false,1);
		showOrHidePoplist (false,2);
		showOrHidePoplist (false,3);
	}

	/// <summary>
	/// Points the filters at panelID's sub-panel and returns the captions and codes to each list's
	/// first option, matching the 0 codes that options 100, 1000 and 10000 produce. It does not
	/// call SelectRuneList itself.
	/// </summary>
	public void Reset(int panelID){
		currentPanel = panelID;
		QualityTypeTxt.text = Manager.Language.GetString ("RuneDecPanel.heroTypeTxt1");
		ShapeTypeTxt.text = Manager.Language.GetString ("RuneDecPanel.heroNewTxt1");
		SuitTypeTxt.text = Manager.Language.GetString ("RuneDecPanel.heroMajorTxt1");
		mnquality = 0;
		mnshape = 0;
		mnsuit = 0;
	}
}
