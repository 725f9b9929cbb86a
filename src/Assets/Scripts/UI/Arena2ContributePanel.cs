/*
 * Popup that lists the arena contribute entries from Data.arena.contributeList and marks an entry
 * as claimed when the server replies. Each show clears and refills the scroll view. The
 * Arena_achievementres callback is registered only while the panel is enabled. It updates
 * whichever item getItem points at, so getItem must be set before that reply arrives.
 */
using UnityEngine;
using LitJson;

public class Arena2ContributePanel : BaseMonoBehaviour
{
	public Arena2ContributeScrollView scrollView;
	public Arena2ContributeItem getItem;
	public UnityEngine.GameObject closeBtn;
	
	UILabel titleTxt;
	void InitPanel()
	{
		titleTxt = base.transform.Find("bg/Sprite/Label").GetComponent<UILabel>();
		titleTxt.text = Manager.Language.GetString("Arena2ContributePanel.titleTxt");
	}
	
	void Awake()
	{
		UIEventListener.Get(closeBtn).onClick = onClick;
		
		InitPanel();
	}
	
	void onClick(UnityEngine.GameObject go) {
		SoundUtils.PlaySFX(SoundUtils.effect.click);
		if(go == closeBtn)
		{
			gameObject.SetActive(false);
		}
	}
	
	void OnEnable()
	{
		// Registering in OnEnable and removing in OnDisable keeps a hidden panel from reacting to
		// replies.
		if(Socket)
		{
			Socket.addCallBack(CMD.Arena_achievementres, onAchievementres);
		}
	}
	
	void OnDisable()
	{
		if(Socket)
		{
			Socket.removeCallBack(CMD.Arena_achievementres, onAchievementres);
		}
	}
	
	void onAchievementres(JsonData msg)
	{
		// The state is set to 2 and then the same info is passed back in so the row redraws.
		getItem._info.state = 2;
		getItem.show(getItem._info);
		scrollView.Reposition();
	}

	public void show () {
		gameObject.SetActive(true);
		scrollView.removeItems();
		for(int i = 0; i < Data.arena.contributeList.Count; i++)
		{
			ArenaData.ContributeList info = Data.arena.contributeList[i];
			scrollView.addItem(info);
		}
		scrollView.Reposition();
	}
}
