/*
 * Shows a hero's name, power, level and experience bar beside three experience books. The show
 * method stores the hero's pid, activates the panel and fills every field from the given HeroInfo.
 * While the panel is enabled, each RoleHero_addexp reply re-reads that hero from Data.hero by the
 * stored pid and refreshes the bar, labels and books.
 */
using UnityEngine;
using LitJson;

public class ExpUsePanel : BaseMonoBehaviour {

	//<----左侧信息--->
	public UILabel nameTxt;
	public UILabel cpiTxt;
	public UILabel levelTxt;
	public HeroBox hero;
	public UISprite line;
	public ExpBook book1;
	public ExpBook book2;
	public ExpBook book3;

	public GameObject closeBtn;

	/// <summary>
	/// Set by show and used by onAddExp to look up the same hero again.
	/// </summary>
	int pid;

	void Awake(){
		UIEventListener.Get(closeBtn).onClick = onClick;
	}

	public void OnEnable(){
		if(Socket){
			Socket.addCallBack(CMD.RoleHero_addexp,onAddExp);
		}
	}

	public void OnDisable(){
		if(Socket){
			Socket.removeCallBack(CMD.RoleHero_addexp,onAddExp);
		}
	}

	private void onAddExp(JsonData msg){
		HeroInfo info =  Data.hero.getHeroInfo(pid);
		//更新经验条
		hero_exp exp = (hero_exp)Cache.HeroExpList[info.level+1];	
		// The bar is the current experience over the requirement stored under level+1, e.g. 50 of
		// 200 gives 0.25.
		line.fillAmount = (float)info.exp / (float)exp.getExp;
		levelTxt.text=string.Concat(info.level,"");
		cpiTxt.text = "战力 " + info.cpi;
		//显示物品数量
		book1.show(info,"exp_hero_card_1");
		book2.show(info,"exp_hero_card_2");
		book3.show(info,"exp_hero_card_3");
	}

	private void onClick(GameObject go){
		gameObject.SetActive(false);
	}

	public void show(HeroInfo info){
		// Stored before activation so that any reply after the callback is registered finds the
		// right hero.
		pid = info.pid;
		gameObject.SetActive(true);
		//左侧
		book1.show(info,"exp_hero_card_1");
		book2.show(info,"exp_hero_card_2");
		book3.show(info,"exp_hero_card_3");
		hero.show(info.mod+"",info.quality,true);
		nameTxt.text = HeroConstants.getHeroName(info);
		cpiTxt.text = "战力 " + info.cpi;

		levelTxt.text = string.Concat(info.level,"");
		//更新经验条
		hero_exp exp = (hero_exp)Cache.HeroExpList[info.level+1];	
		line.fillAmount = (float)info.exp / (float)exp.getExp;
	}
}
