/*
 * Shows the player's ladder card history in a scrolling list. Enabling the panel registers
 * onArenaBack for Ladder_getCardList and sends that request. The reply is stored through
 * Data.ladder.initCardLogs, then show rebuilds the list from Data.ladder.cardHisList. Disabling
 * removes the handler, and the back button hides the panel.
 */
using System.Collections;
using UnityEngine;
using LitJson;

public class ArenaCardListPanel :BaseMonoBehaviour
{
	public GameObject backBtn;
	public ArenaCardListScrollView list;

	private UILabel title;
	void InitPanel()
	{
		// A missing "Sprite/Label" child makes this line throw, which also stops Awake before the
		// back button gets its listener.
		title = transform.FindChild ("Sprite/Label").GetComponent<UILabel> ();
		InitDefaultUIlabel ();


	}
	void InitDefaultUIlabel()
	{
		title.text = Manager.Language.GetString("ArenaCardListPanel.title",string.Empty);
	}
	public void Awake()
	{
		InitPanel ();

		UIEventListener.Get(backBtn).onClick = onClick;

	}

	public void OnEnable()
	{
		// With no Socket nothing is requested, so the list keeps whatever a previous show built.
		if (Socket!=null)
		{
			Socket.addCallBack(CMD.Ladder_getCardList, onArenaBack);
			Socket.Send(CMD.Ladder_getCardList,null,null);

		}
	}

	public void OnDisable()
	{
		if (Socket!=null)
		{
			// Removes the handler added in OnEnable, so a reply that arrives while the panel is
			// hidden does not rebuild the list.
			Socket.removeCallBack(CMD.Ladder_getCardList, onArenaBack);
			
		}
	}
	private void onArenaBack(JsonData msg)
	{
		Data.ladder.initCardLogs(msg["data"]["list"]);
		show ();
		
	}
	private void onClick(GameObject go)
	{

		SoundUtils.PlaySFX(SoundUtils.effect.click);

		gameObject.SetActive(false);
	}
	public void show()
	{
		// Clears old rows first so that each reply rebuilds the list instead of appending to it.
		list.removeItems ();
		ArrayList list1 = Data.ladder.cardHisList;
		int num = list1.Count;
		for (int i=0; i<num; i++)
		{
			LadderData.CardHis m = (LadderData.CardHis)list1[i];
			list.addItem (m);

		}
		// Lays out the grid once, after all rows are added.
		list.Reposition ();
	}


}
