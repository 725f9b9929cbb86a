/*
 * Lets the player pick an email recipient from one of two server-loaded lists, contacts or
 * alliance members. The tab buttons and show() send a request over the socket. The replies come
 * back through callbacks that are registered only while the panel is enabled; each rebuilds its
 * scroll view and hides the other. Chosen entries and the all-members button pass control to the
 * write panel.
 */
using UnityEngine;
using LitJson;

public class Wow3EmailContactsPanel : BaseMonoBehaviour
{
	private GameObject closeBtn;

	private GameObject tabBtn1;

	private GameObject tabBtn2;

	public GameObject allBtn;

	private UILabel titleTxt;

	private UILabel tabgrayTxt1;

	private UILabel tabhighTxt1;

	private UILabel tabgrayTxt2;

	private UILabel tabhighTxt2;

	private UILabel heroNameTxt;

	public GameObject gray;

	public ContactsScrollView list;

	public UnioncontactsScrollView list1;

	public Wow3EmailWritePanel writePanel;

	private string _uid;

	/// <summary>
	/// Child widgets are found by fixed hierarchy paths, so renaming a child in the prefab makes
	/// this throw. Both lists are cleared so that no old items show before the first reply.
	/// </summary>
	private void Awake()
	{
		closeBtn = base.transform.FindChild("closeBtn").gameObject;
		tabBtn1 = base.transform.FindChild("btnGrid/tabBtn1").gameObject;
		tabBtn2 = base.transform.FindChild("btnGrid/tabBtn2").gameObject;
		titleTxt = base.transform.FindChild("title").GetComponent<UILabel>();
		tabgrayTxt1 = base.transform.FindChild("btnGrid/tabBtn1/Animation/gray/Label").GetComponent<UILabel>();
		tabhighTxt1 = base.transform.FindChild("btnGrid/tabBtn1/Animation/highLight/Label").GetComponent<UILabel>();
		tabgrayTxt2 = base.transform.FindChild("btnGrid/tabBtn2/Animation/gray/Label").GetComponent<UILabel>();
		tabhighTxt2 = base.transform.FindChild("btnGrid/tabBtn2/Animation/highLight/Label").GetComponent<UILabel>();
		heroNameTxt = base.transform.FindChild("Scroll View1/allBtn/heroNameTxt").GetComponent<UILabel>();
		titleTxt.text = Manager.Language.GetString("Wow3EmailContactsPanel.titleTxt");
		tabgrayTxt1.text = Manager.Language.GetString("Wow3EmailContactsPanel.tabgrayTxt1");
		// The highlighted labels reuse the gray keys, so each tab shows the same text in both
		// states.
		tabhighTxt1.text = Manager.Language.GetString("Wow3EmailContactsPanel.tabgrayTxt1");
		tabgrayTxt2.text = Manager.Language.GetString("Wow3EmailContactsPanel.tabgrayTxt2");
		tabhighTxt2.text = Manager.Language.GetString("Wow3EmailContactsPanel.tabgrayTxt2");
		heroNameTxt.text = Manager.Language.GetString("Wow3UnionPanel.emailTxt");
		// All four buttons share one handler, which works out the sender by comparing references.
		UIEventListener.Get(closeBtn).onClick = onClick;
		UIEventListener.Get(tabBtn1).onClick = onClick;
		UIEventListener.Get(tabBtn2).onClick = onClick;
		UIEventListener.Get(allBtn).onClick = onClick;
		list.removeItems();
		list1.removeItems();
	}

	private void onClick(GameObject go)
	{
		SoundUtils.PlaySFX(SoundUtils.effect.click);
		if (go == closeBtn)
		{
			base.gameObject.SetActive(false);
		}
		else if (go == tabBtn2)
		{
			Socket.Send(CMD.WorldWar_getContactList);
		}
		else if (go == tabBtn1)
		{
			Socket.Send(CMD.WorldWar_getMemberList);
		}
		else if (go == allBtn)
		{
			// Sends the same localized text as both arguments with mode 2, then hides this panel,
			// leaving the write panel in view.
			writePanel.showServerInfo(Manager.Language.GetString("Wow3UnionPanel.emailTxt"), Manager.Language.GetString("Wow3UnionPanel.emailTxt"), 2);
			base.gameObject.SetActive(false);
		}
	}

	public void OnEnable()
	{
		// The bool cast tests the Socket as a Unity object. Pairing this with OnDisable means
		// replies never rebuild the lists while the panel is hidden.
		if ((bool)Socket)
		{
			Socket.addCallBack(CMD.WorldWar_getContactList, onContactList);
			Socket.addCallBack(CMD.WorldWar_getMemberList, onMemberInfo);
		}
	}

	public void OnDisable()
	{
		if ((bool)Socket)
		{
			Socket.removeCallBack(CMD.WorldWar_getContactList, onContactList);
			Socket.removeCallBack(CMD.WorldWar_getMemberList, onMemberInfo);
		}
	}

	public void onContactList(JsonData msg)
	{
		// The all-members button belongs only to the member view; onMemberInfo may show it again.
		allBtn.gameObject.SetActive(false);
		list1.gameObject.SetActive(false);
		list.gameObject.SetActive(true);
		Data.worldWar.initGetContactList(msg["data"]);
		list.removeItems();
		for (int i = 0; i < Data.worldWar.getContactList.Count; i++)
		{
			WorldWarData.GetContactInfo getContactInfo = Data.worldWar.getContactList[i];
			list.addItem(getContactInfo, writePanel);
		}
		list.Reposition();
	}

	public void onMemberInfo(JsonData msg)
	{
		_uid = string.Empty;
		list1.gameObject.SetActive(true);
		list.gameObject.SetActive(false);
		Data.worldWar.initAllianceMemberList(msg["data"]);
		list1.removeItems();
		for (int i = 0; i < Data.worldWar.allianceMemberList.Count; i++)
		{
			WorldWarData.AllianceMemberInfo allianceMemberInfo = Data.worldWar.allianceMemberList[i];
			// The player's own entry is never listed. If its pos is not 3 the all-members button
			// is shown, e.g. pos 1 shows it, while pos 3 leaves it as it was.
			if (Data.worldWar.allianceMemberList[i].role_name != Data.role.role_name)
			{
				list1.addItem(Data.worldWar.allianceMemberList[i], writePanel);
			}
			else if (Data.worldWar.allianceMemberList[i].pos != 3)
			{
				allBtn.gameObject.SetActive(true);
			}
		}
		list1.Reposition();
	}

	public void show()
	{
		base.gameObject.SetActive(true);
		// Whether gray is active picks the first request: inactive asks for contacts, active asks
		// for members.
		if (!gray.activeSelf)
		{
			Socket.Send(CMD.WorldWar_getContactList);
		}
		else
		{
			Socket.Send(CMD.WorldWar_getMemberList);
		}
	}
}
