/*
 * Drives one row of a world-war rank list. Awake looks up the row's widgets by fixed child paths
 * under three groups, knight, league and my, and sends clicks from three buttons to one handler.
 * Because show may be called before Unity has run Awake, both use the initAwake flag so the lookup
 * and binding happen only once, whichever comes first.
 */
using UnityEngine;
using LitJson;

public class WorldWarRankItem : BaseMonoBehaviour {


	private UISprite guanSign;
	private UILabel rankTxt;
	private GameObject goodBtn;
	private GameObject yellowBox;
	private GameObject knight;
	private UILabel knight_shortTxt;
	private UILabel knight_nameTxt;
	private UILabel knight_leagueNameTxt;
	private UILabel knight_levelTxt;
	private GameObject knight_lookBtn;
	private UILabel knight_numTxt;

	private GameObject league;
	private UILabel league_shortTxt;
	private UILabel league_nameTxt;
	private UILabel league_kingTxt;
	private UILabel league_numTxt;
	private UISprite league_icon;
	
	private GameObject my;
	private UILabel my_nameTxt;
	private UISprite my_sprite;
	private UILabel my_numTxt;
	private UISprite my_model;
	private GameObject my_lookBtn;
	/// <summary>
	/// Set at the end of Awake. Once true, both a later Unity Awake and show skip the lookups.
	/// </summary>
	private bool initAwake = false;

	private void Awake () {
		
		if(initAwake){
			return;
		}
		
		// Each path must match the prefab hierarchy. If Transform.Find finds nothing it returns
		// null, and the chained GetComponent or gameObject call then throws.
		guanSign = transform.Find("guanSign").GetComponent<UISprite>();
		rankTxt = transform.Find("rankTxt").GetComponent<UILabel>();
		goodBtn = transform.Find("goodBtn").gameObject;
		yellowBox = transform.Find("yellowBox").gameObject;
		
		knight = transform.Find("knight").gameObject;
		knight_shortTxt = transform.Find("knight/shortTxt").GetComponent<UILabel>();
		knight_nameTxt = transform.Find("knight/nameTxt").GetComponent<UILabel>();
		knight_leagueNameTxt = transform.Find("knight/leagueNameTxt").GetComponent<UILabel>();
		knight_levelTxt = transform.Find("knight/levelTxt").GetComponent<UILabel>();
		knight_numTxt = transform.Find("knight/numTxt").GetComponent<UILabel>();
		knight_lookBtn = transform.Find("knight/lookBtn").gameObject;
		
		league = transform.Find("league").gameObject;
		league_shortTxt = transform.Find("league/shortTxt").GetComponent<UILabel>();
		league_nameTxt = transform.Find("league/nameTxt").GetComponent<UILabel>();
		league_kingTxt = transform.Find("league/kingTxt").GetComponent<UILabel>();
		league_numTxt = transform.Find("league/numTxt").GetComponent<UILabel>();
		league_icon = transform.Find("league/icon").GetComponent<UISprite>();
		
		my = transform.Find("my").gameObject;
		my_nameTxt = transform.Find("my/nameTxt").GetComponent<UILabel>();
		my_sprite = transform.Find("my/Sprite").GetComponent<UISprite>();
		my_numTxt = transform.Find("my/numTxt").GetComponent<UILabel>();
		my_model = transform.Find("my/model").GetComponent<UISprite>();
		my_lookBtn = transform.Find("my/lookBtn").gameObject;
		
		// Assigning with = replaces any earlier delegate, so these handlers cannot stack up.
		UIEventListener.Get(goodBtn).onClick = OnClick;
		UIEventListener.Get(knight_lookBtn).onClick = OnClick;
		UIEventListener.Get(my_lookBtn).onClick = OnClick;
		
		initAwake = true;
	}

	private void OnClick(GameObject go)
	{
        // The click sound plays for every bound button before the handler checks which one was
        // pressed.
        SoundUtils.PlaySFX(SoundUtils.effect.click);
		if (go == goodBtn){
			
		}else if(go == knight_lookBtn){
			
		}else if(go == my_lookBtn){
			
		}
	}
	
	private void OnEnable () {

    }
	
	private void OnDisable () {
		
	}
	
	/// <summary>
	/// On an inactive object Unity defers Awake until activation, so the widget cache is filled
	/// here first. Activating the object then triggers Unity's Awake, which returns at once.
	/// </summary>
	public void show()
	{
		if(!initAwake){
			Awake();
		}
		gameObject.SetActive(true);
	}
	
	public void showLike(){
		
	}
}
