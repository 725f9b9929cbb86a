/*
 * Exchange card for a hero bought with summon soul. showInfo draws the hero and its discounted
 * price. showLimitTxt then enables the exchange button only when the role has enough soul and the
 * exchange limit is not used up. Clicking the button sends Tavern_exchange, and clicking elsewhere
 * on the card opens the hero card.
 */
using UnityEngine;

public class RecuitNewHeroItem : BaseMonoBehaviour {

	public BaseAvatar Avatar;
	public UISprite majorSign;
	public UISprite classSign;
	public UILabel heroName;
	public GameObject exchangeBtn;
	public UILabel limitTxt;
	public UILabel priceTxt;

	public int exchangeCount = 0;

	public  hero_info _info;
	
	public void Awake(){
		UIEventListener.Get(gameObject).onClick = ButtonClick;
		UIEventListener.Get(exchangeBtn).onClick = ButtonClick;
	}
	private void ButtonClick(GameObject go){
		SoundUtils.PlaySFX(SoundUtils.effect.click);
		// 报名
		if(exchangeBtn == go){
			LitJson.JsonData msg = new LitJson.JsonData();
			msg["sysid"] = _info.uid;
			Socket.Send(CMD.Tavern_exchange, msg);
		}
		// 查看
		else{
			main.showCardPanel(_info);
		}
	}
	public void showInfo(hero_info info){
		if(info == null)
		{
			gameObject.SetActive(false);
			return;
		}
		gameObject.SetActive(true);
		_info = info;

		Avatar.show(info.model);
		heroName.text = HeroConstants.getHeroName(info);
		majorSign.spriteName = 	HeroConstants.getMajor(info);
		classSign.spriteName = 	HeroConstants.getClassStr(info);
		// The price is the number parsed from special_exchange_req after its first 14 characters,
		// times discount over 100, rounded up for display. For example, 250 at discount 75 gives
		// 187.5, shown as 188.
		float price = (float)(System.Convert.ToDouble(info.special_exchange_req.Substring(14))*(info.discount)/100);
		priceTxt.text = string.Format(Manager.Language.GetString("RecuitNewHeroItem.priceTxt"),
			Mathf.CeilToInt(price), info.discount/10);
	}

	public void showLimitTxt()
	{
		if(_info == null)
		{
			return;
		}
		float price = (float)(System.Convert.ToDouble(_info.special_exchange_req.Substring (14))*(_info.discount)/100);
		if(Data.role.summon_soul >= price)
		{
			exchangeBtn.GetComponent<UIButton>().isEnabled = (true);
		}
		else
		{
			exchangeBtn.GetComponent<UIButton>().isEnabled = (false);
		}
		// An exchange_limit of -1 hides the limit label. Otherwise, with a limit of 3 and
		// exchangeCount 1, the label shows 2 of 3 remaining in green; it turns red and the button
		// is disabled once the count reaches the limit.
		if(_info.exchange_limit == -1)
		{
			limitTxt.gameObject.SetActive(false);
		}
		else
		{
			limitTxt.gameObject.SetActive(true);
			limitTxt.text = string.Format(Manager.Language.GetString("RecuitNewHeroItem.limitTxt"),"[00FF00]",_info.exchange_limit - exchangeCount,_info.exchange_limit);
			if(exchangeCount >= (_info.exchange_limit))
			{
				limitTxt.text = string.Format(Manager.Language.GetString("RecuitNewHeroItem.limitTxt"),"[FF0000]",_info.exchange_limit - exchangeCount, _info.exchange_limit);
				exchangeBtn.GetComponent<UIButton>().isEnabled = (false);
			}
		}

	}
}
