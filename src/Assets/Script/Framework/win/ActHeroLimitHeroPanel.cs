/*
 * Shows a sub-panel listing the heroes of the hero-limit activity. show hides the parent
 * background and rebuilds the scroll list from heroList. The return button hides this panel,
 * restores the parent background and hides TopPanel.
 */
using UnityEngine;

public class ActHeroLimitHeroPanel : BaseMonoBehaviour 
{
	public ActHeroLimitHeroScrollView scrollView;
	public ActHeroLimitPanel actHeroLimitPanel;
	public GameObject returnBtn;

	private UILabel titleTxt;
	private UILabel descTxt;
	

	void Awake()
	{
		titleTxt = transform.Find("bg/title").GetComponent<UILabel>();
		descTxt = transform.Find("bg/descTxt").GetComponent<UILabel>();
		titleTxt.text = Manager.Language.GetString("ActHeroLimitHeroPanel.titleTxt", string.Empty);
		descTxt.text = Manager.Language.GetString("ActHeroLimitHeroPanel.descTxt", string.Empty);
		UIEventListener.Get (returnBtn).onClick = onClick;
	}

	void onClick(GameObject go)
	{
		if(returnBtn == go)
		{
			gameObject.SetActive(false);
			actHeroLimitPanel.bg.SetActive(true);
			main.TopPanel.gameObject.SetActive(false);
		}
	}
	public void show()
	{
		this.gameObject.SetActive(true);
		actHeroLimitPanel.bg.SetActive(false);
		// Clearing first stops the list from growing on every show call.
		scrollView.removeItems();
		for(int i=0; i<Data.activity.actHeroLimit.heroList.Count; i++)
		{
			hero_info info = HeroConstants.getHeroInfo(Data.activity.actHeroLimit.heroList[i]);
			GameObject item = scrollView.addItem(info);
			item.SetActive(true);
		}
		
		scrollView.Reposition();
	}
}
