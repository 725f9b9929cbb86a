/*
 * Shows one row of the mail list. show fills in the title, relative time, text and read sign from
 * a MailGetmsgInfo for a given list type. openBtn passes the stored info and type to the box panel
 * for type 1 or to the detail panel for types 2 and 3. The row keeps the info, id and type from
 * its last show call, and onClick relies on them, so show must run before the button can open
 * anything. The scroll view calls show right after cloning each row.
 */
using UnityEngine;
using System;
using LitJson;
using CellAsset;
using ProtoBuf;

public class Wow3EmailPersonaltem : BaseMonoBehaviour
{
	public Wow3EmailBoxPanel emailBox;
	public Wow3EmailDetailPanel emailDetail;
	public Transform Wow3EmailPanel;
	private GameObject closeSign;
	private GameObject openSign;
	private GameObject openBtn;
	private UILabel titleTxt;
	private UILabel timeTxt;
	private UILabel openTxt;
	private UILabel contentTtxt;
	public WorldWarData.MailGetmsgInfo _info;
	private string uid;
	private int type;
	void Awake()
	{
		closeSign = transform.FindChild("closeSign").gameObject;
		openSign = transform.FindChild("openSign").gameObject;
		openBtn = transform.FindChild("openBtn").gameObject;
		titleTxt= transform.FindChild("titleTxt").GetComponent<UILabel>();
		timeTxt= transform.FindChild("timeTxt").GetComponent<UILabel>();
		openTxt= transform.FindChild("openBtn/openTxt").GetComponent<UILabel>();
		contentTtxt= transform.FindChild("contentTtxt").GetComponent<UILabel>();
		
		openTxt.text=Manager.Language.GetString("Wow3EmailPersonaltem.openTxt",string.Empty);

		UIEventListener.Get(openBtn).onClick = onClick;
	}
	public void OnEnable()
	{
		if (Socket)
		{
			
		}
	}
	
	public void OnDisable()
	{
		if (Socket)
		{
			
		}
	}
	void onClick(GameObject go)
	{
		SoundUtils.PlaySFX(SoundUtils.effect.click);
		if (go == openBtn)
		{
			// Opening only swaps the signs locally; nothing is sent from here. Any type other than
			// 1 to 3 changes the signs and opens nothing.
			openSign.SetActive(true);
			closeSign.SetActive(false);
			if(type==1){
				emailBox.show(_info,type);
			    }else if(type==2){
				emailDetail.show(_info,type);
			    }else if(type==3){
				emailDetail.show(_info,type);
			}
		}
	}
	public void show(WorldWarData.MailGetmsgInfo info,int types){
		type=types;
		gameObject.SetActive(true);
		_info = info;
		uid = info.id;
		contentTtxt.text = info.text;
		DateTime time = StringUtil.ConvertIntDateTime(info.time);
		// Both the mail time and Data.role.local_time go through ConvertIntDateTime, and DateDiff
		// between them gives the age text. Appending string.Empty turns the result into a string.
		timeTxt.text =StringUtil.DateDiff(time,StringUtil.ConvertIntDateTime(Data.role.local_time))+string.Empty;
		// isnew equal to 0 shows openSign; any other value shows closeSign. Exactly one of the two
		// is visible.
		openSign.SetActive(info.isnew == 0);
		closeSign.SetActive(!openSign.activeSelf);
		if(types==3){
		titleTxt.text = Manager.Language.GetString("Wow3EmailPersonaltem.titleTxt",string.Empty);
			}
		 else if(types==1){
		titleTxt.text = info.title;
			}
		 else if(types==2){
			// For type 2, a suffix is added by pos: 1, 2, 4 and 5 map to keys .1 to .4. Any other
			// pos, e.g. 3, leaves titleTxt unchanged.
			switch (info.pos){
			case 1:
				titleTxt.text = info.title +Manager.Language.GetString("Wow3EmailPersonaltem.titleTxt.1",string.Empty);
				break;
			case 2:
				titleTxt.text = info.title +Manager.Language.GetString("Wow3EmailPersonaltem.titleTxt.2",string.Empty);
				break;
			case 4:
				titleTxt.text = info.title +Manager.Language.GetString("Wow3EmailPersonaltem.titleTxt.3",string.Empty);
				break;
			case 5:
				titleTxt.text = info.title +Manager.Language.GetString("Wow3EmailPersonaltem.titleTxt.4",string.Empty);
				break;
			}
		}
	}
}
