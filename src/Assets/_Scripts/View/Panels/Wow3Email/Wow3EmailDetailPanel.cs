/*
 * Shows one world-war mail in a detail panel. show fills the header, picks a layout from the mail
 * type and whether an attachment string exists, tells the server the mail was read, and lets the
 * player claim attachments or open a reply panel. The body text is scanned for coordinate pairs
 * written like (12,345), and each one gets a clickable button laid over the label at its measured
 * text position; clicking it jumps the world-war map there. showcont builds parallel
 * semicolon-separated strings (txtx, txty, txtpos1, wholelong) that coord and OnPopItemClick read
 * back by index, so their entries must stay aligned.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;

public class Wow3EmailDetailPanel : BaseMonoBehaviour
{
	public UISprite title;

	private Wow3EmailWritePanel _Wow3EmailWritePanel;

	private UILabel nameTxt;

	private UILabel timeTxt;

	private UILabel contentTxt;

	private UILabel Enclosure;

	private UILabel OrangeTxt;

	private UILabel returnTxt;

	private UIButton OrangeBtn;

	private GameObject returnBtn;

	private GameObject closeBtn;

	public UIGrid grid;

	public EmailContentItem item1;

	public EmailContentItem item2;

	public EmailContentItem item3;

	public EmailContentItem item4;

	public EmailContentItem item5;

	public GameObject darkbg2;

	public UISprite darkbg3;

	private UIScrollView scrollView;

	public Transform scrollView1;

	public Transform scrollView2;

	/// <summary>
	/// Holds the five attachment slots in order; showItems fills them by index, so at most five
	/// rewards are displayed.
	/// </summary>
	private ArrayList list;

	private string id;

	private string fuid;

	private string txtx = string.Empty;

	private string txty = string.Empty;

	private string txtpos1 = string.Empty;

	private string txtpos2 = string.Empty;

	private int _type;

	private bool hasFile;

	/// <summary>
	/// Set while a claim request is pending, or when this mail's id is already in delList; show
	/// uses it to decide whether the claim button is enabled.
	/// </summary>
	private bool isOpen;

	/// <summary>
	/// Mail ids whose attachments were claimed while this panel object lives, so reopening the same
	/// mail keeps the claim button disabled.
	/// </summary>
	private ArrayList delList;

	private int num1;

	private int num2;

	private int num3;

	private string txt1;

	private string txt2;

	private string txt3;

	private string txt4;

	private int numlong;

	private string wholelong;

	private int rowsd = 1;

	private int rowsd1 = 1;

	private int rowsd2 = 1;

	/// <summary>
	/// Semicolon list of the character index where each wrapped display line starts, always
	/// beginning with "0"; rowsd counts the lines found so far.
	/// </summary>
	private string rowsdlist = "0";

	public Wow3CoordinateScrollView list1;

	/// <summary>
	/// Number of coordinate positions from the last parse; reset to 0 when the panel is closed.
	/// </summary>
	public int num;

	public string[] list3;

	private string contTxt;

	public GameObject cordBtn;

	/// <summary>
	/// Count of coordinate buttons currently attached under the content label; coord destroys that
	/// many by name before making new ones.
	/// </summary>
	private int num4;

	private string resss1;

	private string resss2;

	private WorldWarData.MailGetmsgInfo _info;

	private void Awake()
	{
		nameTxt = base.transform.FindChild("bg/nameTxt").GetComponent<UILabel>();
		timeTxt = base.transform.FindChild("bg/timeTxt").GetComponent<UILabel>();
		contentTxt = base.transform.FindChild("bg/Scroll View1/contentTxt").GetComponent<UILabel>();
		Enclosure = base.transform.FindChild("bg/Enclosure").GetComponent<UILabel>();
		OrangeTxt = base.transform.FindChild("bg/OrangeBtn/OrangeTxt").GetComponent<UILabel>();
		returnTxt = base.transform.FindChild("bg/returnBtn/returnTxt").GetComponent<UILabel>();
		OrangeBtn = base.transform.FindChild("bg/OrangeBtn").GetComponent<UIButton>();
		returnBtn = base.transform.FindChild("bg/returnBtn").gameObject;
		closeBtn = base.transform.FindChild("CloseBtn").gameObject;
		OrangeTxt.text = Manager.Language.GetString("BtnEnsure");
		returnTxt.text = Manager.Language.GetString("Wow3EmailBoxPanel.replyTxt");
		Enclosure.text = Manager.Language.GetString("Wow3EmailDetailPanel.Enclosure");
		list = new ArrayList();
		list.Add(item1);
		list.Add(item2);
		list.Add(item3);
		list.Add(item4);
		list.Add(item5);
		// All three buttons share onClick, which tells them apart by comparing the clicked object.
		UIEventListener.Get(closeBtn).onClick = onClick;
		UIEventListener.Get(OrangeBtn.gameObject).onClick = onClick;
		UIEventListener.Get(returnBtn).onClick = onClick;
		delList = new ArrayList();
	}

	private void onClick(GameObject go)
	{
		if (OrangeBtn.gameObject == go)
		{
			// A request is only sent when there is an attachment; without one the same button just
			// closes the panel.
			if (hasFile)
			{
				JsonData jsonData = new JsonData();
				jsonData["id"] = id;
				jsonData["type"] = _type;
				// The id goes into delList right after the send, so reopening this mail shows the
				// button disabled even before the response callback clears isOpen.
				isOpen = true;
				Socket.Send(CMD.WorldWar_fetchMsgRes, jsonData, delegate
				{
					isOpen = false;
				});
				delList.Add(id);
			}
			base.gameObject.SetActive(false);
		}
		else if (returnBtn == go)
		{
			if (_Wow3EmailWritePanel == null)
			{
				// The write panel is loaded once on the first reply and reused; it receives the
				// displayed name, the sender uid and mode 1.
				_Wow3EmailWritePanel = ToolKit.loadPrefab<Wow3EmailWritePanel>("panles/Wow3EmailWritePanel", base.transform, "Wow3EmailWritePanel");
			}
			_Wow3EmailWritePanel.showServerInfo(nameTxt.text, fuid, 1);
		}
		else if (closeBtn == go)
		{
			num = 0;
			base.gameObject.SetActive(false);
		}
	}

	private void OnEnable()
	{
	}

	private void OnDisable()
	{
	}

	public void show(WorldWarData.MailGetmsgInfo info, int type)
	{
		// Order matters here: showFile assigns scrollView, which is read at the end of this
		// method, so it has to run first.
		_info = info;
		base.gameObject.SetActive(true);
		System.DateTime dateTime = StringUtil.ConvertIntDateTime(info.time);
		timeTxt.text = string.Format(dateTime.ToString(Manager.Language.GetString("Wow3EmailDetailPanel.timeTxt")));
		id = info.id;
		fuid = info.fuid;
		_type = type;
		if (_type == 2)
		{
			nameTxt.text = info.title;
			title.spriteName = "alliance";
		}
		else
		{
			nameTxt.text = Manager.Language.GetString("Wow3EmailDetailPanel.nameTxt");
			title.spriteName = "system";
		}
		// A mail claimed earlier in this session stays marked as opened.
		isOpen = delList.Contains(id);
		hasFile = !string.IsNullOrEmpty(info.res);
		contentTxt.text = info.text;
		// A collider on the label lets it take drag input for the scroll view.
		NGUITools.AddWidgetCollider(contentTxt.gameObject);
		showFile(hasFile, info, type);
		JsonData jsonData = new JsonData();
		jsonData["id"] = id;
		jsonData["type"] = type;
		// The mail is marked read on the server each time it is shown; no callback is registered.
		Socket.Send(CMD.WorldWar_readMsg, jsonData);
		OrangeBtn.isEnabled = !isOpen;
		contentTxt.gameObject.GetComponent<UIDragScrollView>().scrollView = scrollView;
		scrollView.ResetPosition();
	}

	/// <summary>
	/// Chooses one of three layouts: type 2 hides claiming and shows a reply button unless the
	/// sender is the current role; other types with an attachment use the short 294-high
	/// background, scrollView1 and the item grid; other types without one use the tall 432 layout
	/// with scrollView2. The content label is reparented into the chosen scroll view.
	/// </summary>
	private void showFile(bool show, WorldWarData.MailGetmsgInfo info, int type)
	{
		if (type == 2)
		{
			darkbg3.height = 432;
			if (info.fuid == Data.role.uid)
			{
				returnBtn.gameObject.SetActive(false);
			}
			else
			{
				returnBtn.gameObject.SetActive(true);
			}
			OrangeBtn.gameObject.SetActive(false);
			Enclosure.gameObject.SetActive(false);
			scrollView1.gameObject.SetActive(false);
			scrollView2.gameObject.SetActive(true);
			contentTxt.transform.SetParent(scrollView2);
			scrollView = scrollView2.GetComponent<UIScrollView>();
			darkbg2.SetActive(false);
		}
		else if (show)
		{
			darkbg3.height = 294;
			returnBtn.gameObject.SetActive(false);
			OrangeBtn.gameObject.SetActive(true);
			scrollView1.gameObject.SetActive(true);
			scrollView2.gameObject.SetActive(false);
			contentTxt.transform.SetParent(scrollView1);
			scrollView = scrollView1.GetComponent<UIScrollView>();
			showItems(info.res);
			darkbg2.SetActive(true);
		}
		else
		{
			darkbg3.height = 432;
			returnBtn.gameObject.SetActive(false);
			OrangeBtn.gameObject.SetActive(true);
			Enclosure.gameObject.SetActive(false);
			scrollView1.gameObject.SetActive(false);
			scrollView2.gameObject.SetActive(true);
			contentTxt.transform.SetParent(scrollView2);
			scrollView = scrollView2.GetComponent<UIScrollView>();
			darkbg2.SetActive(false);
		}
		grid.gameObject.SetActive(show);
		showcont();
	}

	private void showcont()
	{
		contentTxt.UpdateNGUIText();
		// All parse state is reset because the same panel is reused for different mails.
		num1 = (num2 = (num3 = 0));
		rowsd = (rowsd1 = (rowsd2 = 1));
		txt1 = (txt2 = (txt3 = (txtx = (txty = (txtpos1 = (txtpos2 = (wholelong = string.Empty)))))));
		rowsdlist = "0";
		// Each growing prefix is measured at width 522 and the integer part of the height is read
		// from the printed Vector2 string; when it exceeds rowsd × 34 a new line is taken to start
		// at i. For example, a first height of 68 at index 40 makes rowsd 2 and rowsdlist "0;40".
		for (int i = 0; i < contentTxt.text.Length; i++)
		{
			string sizeText = Convert.ToString(NGUIText.CalculatePrintedSize(contentTxt.text.Substring(0, i + 1), 522f));
			string[] sizeParts = sizeText.Split(',');
			string[] heightParts = sizeParts[1].Split('.');
			int height = Convert.ToInt32(heightParts[0]);
			if (height > rowsd * 34)
			{
				rowsd++;
				rowsdlist = rowsdlist + ";" + i;
			}
		}
		for (int j = 0; j < contentTxt.text.Length; j++)
		{
			if (contentTxt.text[j] != '(')
			{
				continue;
			}
			num1 = j;
			// The comma must lie within 10 characters of '(' and the ')' within 6 characters of
			// the comma; these loops do not stop at the first match.
			for (int k = j; k < contentTxt.text.Length && k - j < 10; k++)
			{
				if (contentTxt.text[k] != ',')
				{
					continue;
				}
				num2 = k;
				for (int l = k; l < contentTxt.text.Length && l - k < 6; l++)
				{
					if (contentTxt.text[l] != ')')
					{
						continue;
					}
					num3 = l;
					txt1 = (txt2 = (txt3 = string.Empty));
					for (int m = num1 + 1; m < num2; m++)
					{
						txt1 += contentTxt.text[m];
					}
					for (int n = num2 + 1; n < num3; n++)
					{
						txt2 += contentTxt.text[n];
					}
					// Both parts must be nonempty digit strings no larger than 1000, so (a,b) or
					// (2000,5) get no button.
					if (bolNum(txt1) && bolNum(txt2))
					{
						int lineStart = 0;
						int wrapStart = 0;
						string[] lineStarts = rowsdlist.Split(';');
						// Finds the last line start at or before '(' and its 1-based row; txt3 is
						// the unwrapped printed size of that line up to and including '(', whose
						// width becomes the button's x offset.
						for (int row = 0; row < lineStarts.Length; row++)
						{
							if (j >= Convert.ToInt32(lineStarts[row]))
							{
								lineStart = Convert.ToInt32(lineStarts[row]);
								rowsd1 = row + 1;
							}
						}
						txt3 = Convert.ToString(NGUIText.CalculatePrintedSize(contentTxt.text.Substring(lineStart, j + 1 - lineStart), 0f));
						// If a line start falls inside the coordinate, wrapStart records it and
						// txt4 and rowsd2 describe the second segment.
						for (int pos = j + 1; pos <= l; pos++)
						{
							for (int row2 = 0; row2 < lineStarts.Length; row2++)
							{
								if (pos == Convert.ToInt32(lineStarts[row2]))
								{
									wrapStart = Convert.ToInt32(lineStarts[row2]);
									txt4 = Convert.ToString(NGUIText.CalculatePrintedSize(contentTxt.text.Substring(wrapStart, wrapStart + 1 - wrapStart), 0f));
									rowsd2 = row2 + 1;
								}
							}
						}
						// Example: "Go to (12,345)" unwrapped gives txt1 "12", txt2 "345", numlong
						// 6 (digits plus comma), one txtpos1 entry "<size>*1" and wholelong "6".
						numlong = txt1.Length + txt2.Length + 1;
						// A wrapped coordinate adds two entries to every list, with x and y
						// repeated, so each button index still maps to its pair; its lengths are
						// the characters before and after the break.
						if (txtx == string.Empty)
						{
							txtx = ((wrapStart == 0) ? txt1 : (txt1 + ";" + txt1));
							txty = ((wrapStart == 0) ? txt2 : (txt2 + ";" + txt2));
							txtpos1 = ((wrapStart == 0) ? (txt3 + "*" + rowsd1) : (txt3 + "*" + rowsd1 + ";" + txt4 + "*" + rowsd2));
							wholelong = ((wrapStart == 0) ? Convert.ToString(numlong) : (Convert.ToString(wrapStart - j) + ";" + Convert.ToString(l - wrapStart)));
						}
						else
						{
							txtx = ((wrapStart == 0) ? (txtx + ";" + txt1) : (txtx + ";" + txt1 + ";" + txt1));
							txty = ((wrapStart == 0) ? (txty + ";" + txt2) : (txty + ";" + txt2 + ";" + txt2));
							txtpos1 = ((wrapStart == 0) ? (txtpos1 + ";" + txt3 + "*" + rowsd1) : (txtpos1 + ";" + txt3 + "*" + rowsd1 + ";" + txt4 + "*" + rowsd2));
							wholelong = ((wrapStart == 0) ? (wholelong + ";" + Convert.ToString(numlong)) : (wholelong + ";" + Convert.ToString(wrapStart - j) + ";" + Convert.ToString(l - wrapStart)));
						}
					}
				}
			}
		}
		coord(txtpos1, wholelong);
	}

	/// <summary>
	/// Every character must be below 256 so Convert.ToByte succeeds, then between '0' and '9'
	/// (48–57); an empty string fails, and the value must be at most 1000.
	/// </summary>
	public bool bolNum(string temp)
	{
		for (int i = 0; i < temp.Length; i++)
		{
			if (temp[i] > 255)
			{
				return false;
			}
			if (Convert.ToByte(temp[i]) < 48 || Convert.ToByte(temp[i]) > 57)
			{
				return false;
			}
		}
		if (temp != string.Empty && Convert.ToInt64(temp) <= 1000)
		{
			return true;
		}
		return false;
	}

	private void coord(string _txtpos, string _wholelong)
	{
		string[] lengths = null;
		string[] positions = null;
		for (int i = 0; (i < num4 && num4 != 0); i++)
		{
			UnityEngine.Object.Destroy(contentTxt.transform.FindChild("cordBtn." + i).gameObject);
		}
		if (_txtpos == string.Empty)
		{
			num4 = 0;
		}
		else
		{
			lengths = _wholelong.Split(';');
			positions = _txtpos.Split(';');
			// num takes the number of button positions, which counts a wrapped coordinate twice.
			num = positions.Length;
		}
		if (_txtpos != string.Empty)
		{
			num4 = 0;
			for (int j = 0; j < positions.Length; j++)
			{
				// Each position entry has the form "(w, h)*row"; successive splits take the
				// integer parts of w and h.
				string[] posParts = positions[j].Split('*');
				string[] openParts = posParts[0].Split('(');
				string[] closeParts = openParts[1].Split(')');
				string[] coords = closeParts[0].Split(',');
				string[] xParts = coords[0].Split('.');
				string[] yParts = coords[1].Split('.');
				int posX = Convert.ToInt32(xParts[0]);
				// y is the measured height times the row; subtracting 34 and negating puts row 1
				// at 0 and row 2 at -34 when a line measures 34.
				int posY = Convert.ToInt32(yParts[0]) * Convert.ToInt32(posParts[1]);
				GameObject btn = NGUITools.AddChild(contentTxt.gameObject, cordBtn);
				btn.transform.localPosition = new Vector3(posX, (posY - 34) * -1, 0f);
				// The button is stretched along x by the character count taken from wholelong.
				btn.transform.localScale = new Vector3(Convert.ToInt32(lengths[j]), 1f, 1f);
				// The name carries the index that OnPopItemClick uses to look up txtx and txty.
				btn.name = "cordBtn." + j;
				btn.gameObject.SetActive(true);
				UIEventListener.Get(btn).onClick = OnPopItemClick;
				num4++;
			}
		}
	}

	/// <summary>
	/// Reads the index from the button name, fetches the matching x and y, and switches from the
	/// mail panel to the world-war map at that position.
	/// </summary>
	private void OnPopItemClick(GameObject button)
	{
		SoundUtils.PlaySFX(SoundUtils.effect.click);
		string[] nameParts = button.name.Split('.');
		int index = Convert.ToInt32(nameParts[1]);
		string[] xList = txtx.Split(';');
		string[] yList = txty.Split(';');
		int x = Convert.ToInt32(xList[index]);
		int y = Convert.ToInt32(yList[index]);
		if (x <= 1000 && y <= 1000)
		{
			main.showWorldWarPos(x, y);
			main.hideWow3EmailPanel();
			main.showWorldWarPanel();
		}
	}

	/// <summary>
	/// All slots are hidden first so a mail with fewer items leaves none from the last one; items
	/// beyond the fifth are dropped, and the grid is repositioned afterwards.
	/// </summary>
	private void showItems(string itemStr)
	{
		for (int i = 0; i < list.Count; i++)
		{
			EmailContentItem emailContentItem = (EmailContentItem)list[i];
			emailContentItem.gameObject.SetActive(false);
		}
		List<ItemInfo> itemList = ResInfo.str2itemList(itemStr);
		for (int j = 0; j < itemList.Count; j++)
		{
			if (j >= list.Count)
			{
				break;
			}
			ItemInfo info = itemList[j];
			EmailContentItem emailContentItem2 = (EmailContentItem)list[j];
			emailContentItem2.show(info);
		}
		grid.Reposition();
	}
}
