/*
 * Tabbed container for the quest board and the hero story board, with a back button. show
 * refreshes both tab badges from Data counters, activates the panel and selects a tab by index.
 * Picking a tab hides its badge, and picking the story tab also zeroes Data.hero.storyTip. While
 * the panel is enabled, the back button is bound to a game guide step.
 */
using UnityEngine;

public class QuestAndHeroPanel : BaseMonoBehaviour
{
	public GameObject backBtn;//返回按钮
	public UIToggle questBtn;//任务按钮
	public UIToggle storyBtn;//名将按钮
	public GameObject quest;//任务板子
	public GameObject story;//名将板子

	public TipSign tipQuest;//newTips
	public TipSign storyQuest;//newTips

	public UILabel titleTxt; //标题
    
	void Awake()
	{
		titleTxt.text = Manager.Language.GetString("QuestAndHeroPanel.title");
		UIEventListener.Get(backBtn).onClick = onClick;
		UIEventListener.Get(questBtn.gameObject).onClick = onClick;
		UIEventListener.Get(storyBtn.gameObject).onClick = onClick;
	}

	private void onClick(GameObject go)
	{
		SoundUtils.PlaySFX (SoundUtils.effect.click);

		if(backBtn == go)
		{
			main.showIndexPanel();
		}
		else if(storyBtn.gameObject == go)
		{
			storyQuest.hide();
			// Zeroed so that the next show passes 0 to the story badge.
			Data.hero.storyTip = 0;
		}
		else if(questBtn.gameObject == go)
		{
			tipQuest.hide();
		}
	}

	public void OnEnable()
	{	 
		if (Socket)
		{
			main.gameGuide.bind(backBtn, 16003);
		}
	}
	
	public void OnDisable()
	{
		
		if (Socket)
		{
			main.gameGuide.unbind(backBtn);	
		}
	}

	public void show(int count = 0)
	{
		tipQuest.show (Data.quest.doneCount,true);
		storyQuest.show (Data.hero.storyTip,true);
		
		gameObject.SetActive(true);

		// 0 selects the quest tab and 1 the story tab; any other value keeps the current toggle
		// state and leaves both badges shown.
		switch(count)
		{
		case 0:
			questBtn.value = true;
			tipQuest.hide();
			break;
		case 1:
			storyBtn.value = true;
			storyQuest.hide();
			break;
		}
	}
}
