/*
 * Shows a battle result popup with score, hit count, a held or not-held title and a win line,
 * unless a battle is in progress. show fills the texts and plays a staged intro: the background
 * stretches open, then the title grows, then the ring, and only then do sp1 and sp2 appear. While
 * open, the panel hides the guide or the level-up panel and restores one of them on close. Taps on
 * the dark backdrop close it only once moving reaches 2, and the intro sets moving to 3.
 */
using DG.Tweening;
using UnityEngine;

public class LandWarFirePanel : BaseMonoBehaviour {
	public UISprite titleSp;
	public UISpriteAnimation effect;
	public UISpriteAnimation effect1;

	public GameObject sp1;
	public GameObject sp2;

	public UILabel scoreTxt;
	
	public UILabel hitTxt;

	public UILabel winTxt;

	public GameObject black;
	
	public GameObject title;

	public GameObject ring;

	public GameObject bg;

	public int moving;

	private UILabel tipTxt;
	public void Awake() {
		tipTxt = transform.FindChild("bg/Label").GetComponent<UILabel>();
		tipTxt.text = Manager.Language.GetString("ClickCancelTip");
		UIEventListener.Get(black).onClick = onClick;
		EventDelegate.Add(effect.onFinished, delegate() {
			effect.gameObject.SetActive(false);
		});
		EventDelegate.Add(effect1.onFinished, delegate() {
			effect1.gameObject.SetActive(false);
		});
	}

	private string _showStr;

	/// <summary>
	/// Set when the level-up panel was hidden on open, so OnDisable reopens that panel instead of
	/// the guide.
	/// </summary>
	private bool openLevelPanel;
	private bool openLevelGift;
	public void OnEnable() {
		if(main.gameGuide.isGuide){
			main.gameGuide.gameObject.SetActive (false);
		}

		if(main.levelUpPanel.gameObject.activeSelf){
			main.levelUpPanel.gameObject.SetActive(false);
			openLevelPanel = true;
		}

		effect.gameObject.SetActive(false);
		effect1.gameObject.SetActive(false);
	}

	public void OnDisable() {
		if(openLevelPanel){
			main.levelUpPanel.gameObject.SetActive(true);
		}else if(main.gameGuide.isGuide ){
			main.gameGuide.gameObject.SetActive (true);
		}
		openLevelPanel = false;
		effect.gameObject.SetActive(false);
		effect1.gameObject.SetActive(false);
	}

	private void onClick(GameObject go){
		// Until the intro sets moving to 3, each tap only increments it; starting from 0, the
		// third tap closes the panel.
		if(moving >= 2){
			SoundUtils.PlaySFX(SoundUtils.effect.click);
			gameObject.SetActive(false);
		}else{
			moving++;
		}
	}

	public void show(int score, int hit, int held, int win){
		CancelInvoke();
		showAward(score, hit, held, win);
	}
	
	private void showAward(int score, int hit, int held, int win){
		// During a battle the result is dropped: nothing is filled or shown.
		if(main.inBattle){
			return;
		}
		moving = 0;
		showItem(score, hit, held, win);
		gameObject.SetActive(true);
		showMovie();
	}

	public void showMovie(){
		effect.gameObject.SetActive(false);
		effect1.gameObject.SetActive(false);
		title.SetActive(false);
		ring.SetActive(false);
		bg.transform.localScale = new Vector3(1, 0.1f);
		bg.transform.DOScaleY(1, 0.1f).OnComplete(()=>{
			title.SetActive(true);
			title.transform.localScale = new Vector3(0.1f, 0.1f);
			title.transform.DOScale(new Vector3(1, 1), 0.1f).OnComplete(()=>{
				ring.SetActive(true);
				ring.transform.localScale = new Vector3(0.1f, 0.1f);
				// moving becomes 3 once the title has finished growing, so any later tap closes
				// the panel at once.
				moving = 3;
				ring.transform.DOScale(new Vector3(1, 1), 0.15f).OnComplete(()=>{
					sp1.SetActive(true);
					sp2.SetActive(true);
				});
			});
		});
	}

	private void delayShowEffect(){
		effect1.gameObject.SetActive(true);
		effect1.ResetToBeginning();
		effect1.Play();
	}

	private void showItem(int score, int hit, int held, int win){
		sp1.SetActive(false);
		sp2.SetActive(false);
		// Only positive scores get a plus sign; zero and negative scores show as they are.
		string symbol = score > 0 ? "+" : string.Empty;
		scoreTxt.text = string.Format(Manager.Language.GetString("LandWarFirePanel.scoreTxt"), symbol + score);
		hitTxt.text = string.Format(Manager.Language.GetString("LandWarFirePanel.hitTxt"), hit);
		// win 0 selects the first text, any other value the second.
		winTxt.text = win == 0 ? Manager.Language.GetString("LandWarFirePanel.winTxt1") : Manager.Language.GetString("LandWarFirePanel.winTxt2");
		// held 1 picks the first title sprite; MakePixelPerfect then resizes it to that sprite's
		// size.
		titleSp.spriteName = held == 1 ? "cgjbdr" : "gjxg";
		titleSp.MakePixelPerfect();
	}
}
