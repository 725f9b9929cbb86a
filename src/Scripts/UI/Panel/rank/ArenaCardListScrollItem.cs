/*
 * One tile in the event list. show stores the event, looks up its card definition by cardid and
 * picks the sprite. Holding the tile shows the card's tooltip text, releasing hides it, and
 * clicking opens the panel's arenaEventPanel for the event.
 */
using UnityEngine;

public class ArenaCardListScrollItem :BaseMonoBehaviour
{

	
	public UISprite card;
	
	public ArenaPanel panel;
	
	public LadderData.Event _info;

	private ladder_card cardInfo;

	public void Awake()
	{
		UIEventListener.Get(gameObject).onClick = onClick;
		UIEventListener.Get(gameObject).onPress = onPress;
	}

	private void onPress(GameObject go, bool state)
	{
		if (state)
		{
			// cardInfo stays null until show runs, so a press before that shows no tooltip.
			if(cardInfo==null)return;
			string con=cardInfo.tips_des;

			UITooltip.Show(con);
		}
		else
		{
			UITooltip.Hide();
		}
		
	}

	void onClick(GameObject go)
	{
		panel.arenaEventPanel.show (_info);
	}

	public void show(LadderData.Event info)
	{
		gameObject.SetActive (true);
		_info = info;
		cardInfo = (ladder_card)Cache.ladderCardList [_info.cardid];
		// For example, cardid 3 gives the sprite "event3".
		card.spriteName = "event"+info.cardid;



	}
}
