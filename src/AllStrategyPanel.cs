/*
 * Shows a strategy guide in two views on one panel: a menu listing every entry of
 * Cache.HeroStrategyList, and a detail view for one entry with its description items and
 * previous/next navigation. Every button click goes through onClick, which hides the panel,
 * returns to the menu or calls showFormation with nowId stepped by one. Entries are looked up by
 * keys 1 to Count.
 */
using UnityEngine;
using System;

public class AllStrategyPanel : BaseMonoBehaviour {

	//关闭
    public GameObject closeBtn;
    //总菜单界面
    public GameObject mainMenu;
    //阵容界面
    public GameObject formation;
    public allStrategyScrollView allStrategyScrollView;
    public GameObject backBtn;
    public GameObject leftBtn;
    public GameObject rightBtn;
    public strategyFormationScrollView strategyFormationScrollView;
  
    /// <summary>
    /// Key of the entry in the detail view; the arrows and the next label step it by one.
    /// </summary>
    private int nowId;
    //多语言
    public UILabel nextTxt;
    public UILabel titleTxt;
    private UILabel Raiders;
    private UILabel Return;
	public void Awake() {
        Raiders = transform.FindChild("BG/Label").GetComponent<UILabel>();
        Return = transform.FindChild("formation/backBtn/Label").GetComponent<UILabel>();
        Raiders.text = Manager.Language.GetString("AllStrategyPanel.Raiders");
        Return.text = Manager.Language.GetString("AllStrategyPanel.Return");

		UIEventListener.Get(closeBtn).onClick = onClick;
        UIEventListener.Get(backBtn).onClick = onClick;
        UIEventListener.Get(leftBtn).onClick = onClick;
        UIEventListener.Get(rightBtn).onClick = onClick;
    }
    
  


	public void onClick(GameObject go){
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        if (go == closeBtn)
        {
            main.hideAllStrategyPanel();
        }
        else if (go == backBtn)
        {
            showMainMenu();
        }
        else if (go == leftBtn)
        {
            showFormation(nowId - 1);
        }
        else if (go == rightBtn)
        {
            showFormation(nowId + 1);
        }else if (go == nextTxt.gameObject){
            showFormation(nowId + 1);
        }
	}
    public void OnEnable()
    {
        // Builds entry 1 first, so nowId is set and the next label gets its collider and click
        // handler, then switches to the menu view.
        showFormation();
        showMainMenu();

    }
    public void OnDisable() 
    {
    }
    public void showMainMenu()
    {
        mainMenu.SetActive(true);
        formation.SetActive(false);
        allStrategyScrollView.removeItems();
        for (int i = 1; i <= Cache.HeroStrategyList.Count; i++)
        {
            hero_strategy info = (hero_strategy)Cache.HeroStrategyList[i];
            allStrategyScrollView.addItem(info);
        }
        
        allStrategyScrollView.Reposition();
    }
    public void showFormation(int id = 1)
    {
        formation.SetActive(true);
        mainMenu.SetActive(false);

        nowId = id;
        leftBtn.SetActive(true);
        rightBtn.SetActive(true);
        nextTxt.gameObject.SetActive(true);
        if (id == 1)
        {
            leftBtn.SetActive(false);
        }
        // With a single entry, id 1 is also Count, so both arrows and the next label are hidden.
        if (id == Cache.HeroStrategyList.Count)
        {
            rightBtn.SetActive(false);
            nextTxt.gameObject.SetActive(false);
        }

        //下一个
        if (nextTxt.gameObject.activeSelf)
        {
            // Only read when id is below Count, so key id + 1 exists in the list.
            hero_strategy nextInfo = (hero_strategy)Cache.HeroStrategyList[id + 1];
            nextTxt.text = string.Format(Manager.Language.GetString("AllStrategyPanel.nextTxt") ,nextInfo.title);
        }

        // Runs on every call; the next label's click handler is only registered here, so the
        // nextTxt branch in onClick works once showFormation has run.
        NGUITools.AddWidgetCollider(nextTxt.gameObject);
        UIEventListener.Get(nextTxt.gameObject).onClick = onClick;

        hero_strategy info = (hero_strategy)Cache.HeroStrategyList[id];
        titleTxt.text = info.title;
        // question_id is a comma list of description keys; empty pieces, as from a trailing comma
        // in "3,5,", are skipped.
        string[] strs = info.question_id.Split(',');
        strategyFormationScrollView.removeItems();
        for (int i = 0; i < strs.Length; i++)
        {
            if (!string.IsNullOrEmpty(strs[i]))
            {
                hero_strategy_des formationInfo = (hero_strategy_des)Cache.HeroStrategyDesList[Convert.ToInt32(strs[i])];
                strategyFormationScrollView.addItem(formationInfo);
            }
        }
        strategyFormationScrollView.Reposition();
    }
}
