/*
 * Crystal shop panel. show() rebuilds the exchange list from the cached table and shows the
 * player's crystal count, which is refreshed again after each exchange reply while the panel is
 * enabled. The add button hides this panel and switches to the reward panel through the parent's
 * bottom toggle.
 */
using UnityEngine;
using LitJson;
using DG.Tweening;

public class KnightWarShopPanel : BaseMonoBehaviour {

	public GameObject closeBtn;
	public GameObject addBtn;
	public KnightWarShopScrollView scrollView;

	public KnightWarPanel knightWarPanel;

	public UILabel numTxt;

	private UILabel title;
	private void InitPanel(){
		title = transform.Find("titleTxt").GetComponent<UILabel>();
		title.text = Manager.Language.GetString("KnightWarShopPanel.title");
	}

	// Use this for initialization
	void Awake () {

		UIEventListener.Get(closeBtn).onClick = OnClick;
		UIEventListener.Get(addBtn).onClick = OnClick;

		InitPanel();
	}


	private void OnClick(GameObject go){
		SoundUtils.PlaySFX(SoundUtils.effect.click);

		if (go == closeBtn) {

			main.hideKnightWarPanel();
			main.showIndexPanel();

		} else if(go == addBtn){
			gameObject.SetActive(false);

			knightWarPanel.bottomBtn3.value = true ;
			knightWarPanel.showRewardPanel();

		}
	}

	void OnEnable () 
	{
		if(Socket)
		{
			Socket.addCallBack(CMD.KingWar_exchange,OnExchange);
	
		}
	}
	
	void OnDisable () 
	{	
		if(Socket)
		{
			Socket.removeCallBack(CMD.KingWar_exchange,OnExchange);
		}
	}

	private void OnExchange(JsonData msg){
		numTxt.text = StringUtil.formatCount(Data.role.crystal);

	}

	public void show(){
		gameObject.SetActive(true);
		numTxt.text = StringUtil.formatCount(Data.role.crystal);
		scrollView.removeItems();
		for (int i = 0; i < Cache.KingwarCrystalExchangeList.Count; i++) {
			// Entries are read at i+1, running from 1 to Count, so the table must hold an entry at
			// each of those positions.
			kingwar_crystal_exchange info = (kingwar_crystal_exchange)Cache.KingwarCrystalExchangeList[i+1];
			scrollView.addItem(info); 
		}

		scrollView.Reposition();
	}
}
