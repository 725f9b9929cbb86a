/*
 * Shows the gold sign exchange shop. Enabling the panel registers socket handlers and requests the
 * shop list. The shop reply fills Data.activity and rebuilds one row per exchange entry through
 * the scroll view, and an exchange reply updates the coin count and the matching row in place. The
 * itemList built by show is shared with showArrow and onExchange, so both need show to have run
 * first. The arrow hint is shown while the last row is not visible and is rechecked whenever
 * scrolling stops.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;

public class ActGoldExchangePanel : BaseMonoBehaviour
{
	public GameObject closeBtn;
	public GameObject arrow;
	public ActGoldExchangeScrollView scrollView;
	public UIScrollView uiScrollView;
	public UILabel coinTxt;
	
	private List<ActGoldExchangeItem> itemList;
	private UILabel bgTxt;
		
	private UILabel titleTxt;
	
	void Awake()
	{	
		bgTxt = transform.FindChild("BG/Label1").GetComponent<UILabel>();
		titleTxt = transform.FindChild("titleTxt").GetComponent<UILabel>();
	
		bgTxt.text = Manager.Language.GetString("ActGoldExchangePanel.bgTxt");
		titleTxt.text = Manager.Language.GetString("ActGoldExchangePanel.titleTxt");
	
		UIEventListener.Get(closeBtn).onClick = onClick;
		uiScrollView.onStoppedMoving = this.showArrow;
	}
	
	/// <summary>
	/// Judges visibility by the UIWidget of the last row in itemList, so it needs at least one row
	/// to be present.
	/// </summary>
	void showArrow()
	{
		if(itemList[itemList.Count-1].GetComponent<UIWidget>().isVisible)
		{
			arrow.SetActive(false);
		}
		else
		{
			arrow.SetActive(true);
		}
	}
	
	void onClick(GameObject go)
	{
		SoundUtils.PlaySFX(SoundUtils.effect.click);
		if (go == closeBtn)
		{
			gameObject.SetActive(false);
		}
	}

	void OnEnable()
	{
		// Without a socket no shop data can arrive, so the panel deactivates itself instead of
		// waiting for a reply.
		if(Socket)
		{
			Socket.addCallBack(CMD.ActGoldSign_shop, onShop);
			Socket.addCallBack(CMD.ActGoldSign_exchange, onExchange);

			Socket.Send(CMD.ActGoldSign_shop, null);
		}
		else
		{
			gameObject.SetActive(false);
		}

	}

	void OnDisable()
	{
		if(Socket)
		{
			Socket.removeCallBack(CMD.ActGoldSign_shop, onShop);
			Socket.removeCallBack(CMD.ActGoldSign_exchange, onExchange);
		}
	}

	void onShop(JsonData msg)
	{
		Data.activity.initGoldSignExchange(msg["data"]["list"]);
		show();
		
	}

	/// <summary>
	/// Finds the row whose entry id matches the reply, stores the server's num, counts one more
	/// exchange in total and redraws only that row.
	/// </summary>
	void onExchange(JsonData msg)
	{
		int id = (int)msg["data"]["id"];
		int num = (int)msg["data"]["num"];

		coinTxt.text = StringUtil.formatCount(Data.bag.getItemCount("x_coin"));

		for(int i = 0; i < itemList.Count; i++)
		{
			ActivityData.GoldSignExchange info = itemList[i]._info;

			if(info.id == id)
			{
				info.num = num;
				info.total++;
				itemList[i].show(info);
				break;
			}
		}
	}
	
	public void show()
	{
		coinTxt.text = StringUtil.formatCount(Data.bag.getItemCount("x_coin"));
		
		// A fresh list replaces the old one while removeItems clears the previous rows, so
		// onExchange only searches rows from the latest shop reply.
		itemList = new List<ActGoldExchangeItem>();
		scrollView.removeItems();
		
		for(int i = 0; i < Data.activity.goldSign.exchangeList.Count; i++)
		{
			ActivityData.GoldSignExchange info = Data.activity.goldSign.exchangeList[i];
			GameObject item = scrollView.addItem(info);
		
			itemList.Add(item.GetComponent<ActGoldExchangeItem>());
		}
		
		scrollView.Reposition();
		showArrow();
	}
}
