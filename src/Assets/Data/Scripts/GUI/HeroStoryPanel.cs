/*
 * Lists hero stories and handles their claim replies. Enabling the panel registers two socket
 * callbacks and requests the story list. The reply is stored in Data.hero, and the list is rebuilt
 * from it along with a count label. After a claim reply, the claimed story's row is removed and
 * the next story's detail panel opens.
 */
using UnityEngine;
using System.Collections;
using LitJson;
using System;

public class HeroStoryPanel : BaseMonoBehaviour
{
	public HeroStoryScrollView list;//列表

	public UILabel countTxt;

	public HeroStoryDetailPanel panel;
    private UILabel defaultTxt;
    void Awake()
    {
        defaultTxt = transform.FindChild("bg/txt").GetComponent<UILabel>();
        defaultTxt.text = Manager.Language.GetString("HeroStoryPanel.defaultTxt");
    }
	public void OnEnable()
	{
		if (Socket)
		{
			Socket.addCallBack(CMD.RoleScout_getHeroNews,onMsg);
			Socket.addCallBack(CMD.RoleScout_getHeroReward,onReward);
			show ();
		}
	}
	
	public void OnDisable()
	{
		// Callbacks come off when the panel hides, so replies that arrive later do not touch its
		// list.
		if (Socket)
		{
			Socket.removeCallBack(CMD.RoleScout_getHeroNews,onMsg);
			Socket.removeCallBack(CMD.RoleScout_getHeroReward,onReward);
		}
	}

	void onReward(JsonData msg)
	{
		// The reply's data.uid identifies the claimed story; it must parse as an integer or
		// Convert throws.
		int heroId = Convert.ToInt32(msg["data"]["uid"].ToString());
		list.removeStory (heroId);
		list.showNextStory ();
	}
	
	void onMsg(JsonData msg)
	{
		Data.hero.initStory(msg["data"]);
		addQuestItems();
	}

	private void addQuestItems()
	{
		list.removeItems();

		var l = Data.hero.storyList;
		// Every entry value is taken as a hero_info, and rows appear in the collection's
		// enumeration order.
		foreach(DictionaryEntry d in l)
		{
			list.addItem((hero_info)d.Value,panel);
		}
		
		list.Reposition ();

		countTxt.text = string.Format (Manager.Language.GetString ("HeroStoryPanel.countTxt"),l.Count);
	}
	
	public void show()
	{
		Socket.Send (CMD.RoleScout_getHeroNews);
	}
}
