/*
 * Shows one reply in a mail conversation with its title, text and a relative send time, and lays
 * clickable buttons over any (x,y) coordinate pairs in the text that jump the world-war map there.
 * show resets the parse state, measures where the label wraps, and builds the same parallel
 * semicolon lists of x values, y values, positions and lengths that coord and OnPopItemClick read
 * back by index. The counter num records how many buttons coord made, so the next show can destroy
 * them.
 */
using UnityEngine;
using System;

public class Wow3EmailDialogueItem : BaseMonoBehaviour
{
	private UILabel nameTxt;

	private UILabel timeTxt;

	private UILabel dialogueTxt;

	public WorldWarData.MailGetMsgReplyInfo _info;

	private string txtx = string.Empty;

	private string txty = string.Empty;

	private string txtpos1 = string.Empty;

	private string txtpos2 = string.Empty;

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

	private string rowsdlist = "0";

	public int num;

	public GameObject cordBtn;

	private void Awake()
	{
		nameTxt = base.transform.FindChild("nameTxt").GetComponent<UILabel>();
		timeTxt = base.transform.FindChild("timeTxt").GetComponent<UILabel>();
		dialogueTxt = base.transform.FindChild("dialogueTxt").GetComponent<UILabel>();
	}

	public void show(WorldWarData.MailGetMsgReplyInfo info)
	{
		base.gameObject.SetActive(true);
		_info = info;
		dialogueTxt.text = info.text;
		nameTxt.text = info.title;
		System.DateTime sendTime = StringUtil.ConvertIntDateTime(info.time);
		// The time text is the difference between the send time and the role's local time.
		timeTxt.text = StringUtil.DateDiff(sendTime, StringUtil.ConvertIntDateTime(Data.role.local_time)) + string.Empty;
		dialogueTxt.UpdateNGUIText();
		// Parse state is reset because an item can be shown again with another reply.
		num1 = (num2 = (num3 = 0));
		rowsd = (rowsd1 = (rowsd2 = 1));
		txt1 = (txt2 = (txt3 = (txtx = (txty = (txtpos1 = (txtpos2 = (wholelong = string.Empty)))))));
		rowsdlist = "0";
		// Wrap points are found by measuring each growing prefix at width 522; a height above
		// rowsd × 34 marks a new line starting at i.
		for (int i = 0; i < dialogueTxt.text.Length; i++)
		{
			string sizeText = Convert.ToString(NGUIText.CalculatePrintedSize(dialogueTxt.text.Substring(0, i + 1), 522f));
			string[] sizeParts = sizeText.Split(',');
			string[] heightParts = sizeParts[1].Split('.');
			int height = Convert.ToInt32(heightParts[0]);
			if (height > rowsd * 34)
			{
				rowsd++;
				rowsdlist = rowsdlist + ";" + i;
			}
		}
		for (int j = 0; j < dialogueTxt.text.Length; j++)
		{
			if (dialogueTxt.text[j] != '(')
			{
				continue;
			}
			num1 = j;
			// The comma must be within 10 characters of '(' and ')' within 6 characters of the
			// comma.
			for (int k = j; k < dialogueTxt.text.Length && k - j < 10; k++)
			{
				if (dialogueTxt.text[k] != ',')
				{
					continue;
				}
				num2 = k;
				for (int l = k; l < dialogueTxt.text.Length && l - k < 6; l++)
				{
					if (dialogueTxt.text[l] != ')')
					{
						continue;
					}
					num3 = l;
					txt1 = (txt2 = (txt3 = string.Empty));
					for (int m = num1 + 1; m < num2; m++)
					{
						txt1 += dialogueTxt.text[m];
					}
					for (int n = num2 + 1; n < num3; n++)
					{
						txt2 += dialogueTxt.text[n];
					}
					if (bolNum(txt1) && bolNum(txt2))
					{
						int lineStart = 0;
						int wrapStart = 0;
						string[] lineStarts = rowsdlist.Split(';');
						// Picks the line holding '(' and its 1-based row; the printed width of
						// that line up to '(' becomes the button's x offset.
						for (int row = 0; row < lineStarts.Length; row++)
						{
							if (j >= Convert.ToInt32(lineStarts[row]))
							{
								lineStart = Convert.ToInt32(lineStarts[row]);
								rowsd1 = row + 1;
							}
						}
						txt3 = Convert.ToString(NGUIText.CalculatePrintedSize(dialogueTxt.text.Substring(lineStart, j + 1 - lineStart), 0f));
						for (int pos = j + 1; pos <= l; pos++)
						{
							for (int row2 = 0; row2 < lineStarts.Length; row2++)
							{
								if (pos == Convert.ToInt32(lineStarts[row2]))
								{
									wrapStart = Convert.ToInt32(lineStarts[row2]);
									txt4 = Convert.ToString(NGUIText.CalculatePrintedSize(dialogueTxt.text.Substring(wrapStart, wrapStart + 1 - wrapStart), 0f));
									rowsd2 = row2 + 1;
								}
							}
						}
						// The length counts digits only, so (12,345) gives 5.
						numlong = txt1.Length + txt2.Length;
						if (txtx == string.Empty)
						{
							// A coordinate split by a line break adds two entries, with x and y
							// repeated, so both button halves lead to the same pair.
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
	/// Accepts only nonempty strings of characters '0' to '9' whose value parses and is at most
	/// 1000; TryParse returns false instead of throwing on a value too large for long.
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
		long value;
		if (temp != string.Empty && long.TryParse(temp, out value) && value <= 1000)
		{
			return true;
		}
		return false;
	}

	private void coord(string _txtpos, string _wholelong)
	{
		string[] lengths = null;
		string[] positions = null;
		// num still holds the count from the previous show, so exactly those buttons are destroyed
		// before new ones are made.
		for (int i = 0; (i < num && num != 0); i++)
		{
			UnityEngine.Object.Destroy(dialogueTxt.transform.FindChild("cordBtn." + i).gameObject);
		}
		if (_txtpos == string.Empty)
		{
			num = 0;
		}
		else
		{
			lengths = _wholelong.Split(';');
			positions = _txtpos.Split(';');
			num = positions.Length;
		}
		if (_txtpos != string.Empty)
		{
			for (int j = 0; j < positions.Length; j++)
			{
				string[] posParts = positions[j].Split('*');
				string[] openParts = posParts[0].Split('(');
				string[] closeParts = openParts[1].Split(')');
				string[] coords = closeParts[0].Split(',');
				string[] xParts = coords[0].Split('.');
				string[] yParts = coords[1].Split('.');
				int posX = Convert.ToInt32(xParts[0]);
				int posY = Convert.ToInt32(yParts[0]) * Convert.ToInt32(posParts[1]);
				GameObject btn = NGUITools.AddChild(dialogueTxt.gameObject, cordBtn);
				// Rows are placed by measured height times row, shifted by 20 and negated; with
				// 20-high lines row 1 lands at 0.
				btn.transform.localPosition = new Vector3(posX, (posY - 20) * -1, 0f);
				btn.transform.localScale = new Vector3(Convert.ToInt32(lengths[j]), 1f, 1f);
				// The index in the name lets OnPopItemClick find the matching x and y.
				btn.name = "cordBtn." + j;
				btn.gameObject.SetActive(true);
				UIEventListener.Get(btn).onClick = OnPopItemClick;
			}
		}
	}

	/// <summary>
	/// Looks up the coordinate by the index in the button name, then shows that world-war position,
	/// hides the mail panel and opens the world-war panel.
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
}
