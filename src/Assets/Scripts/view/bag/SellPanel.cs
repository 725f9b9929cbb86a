/*
 * Lets the player choose how many of one bag item to sell and sends the sale. The show method
 * opens the panel with the whole stack selected, which is also the upper limit. The add and reduce
 * buttons step the count by one within 1 to the stack size and re-price the sale. OK sends the
 * item id and count; close hides the panel.
 */
using UnityEngine;
using LitJson;

public class SellPanel : BaseMonoBehaviour {

	public GameObject closeBtn;
	public UILabel title;
	public UILabel sellNum;
	public UILabel sellPrice;
	public GameObject addBtn;
	public GameObject reduceBtn;
	public GameObject okBtn;
	/// <summary>
	/// itemNum is the count to sell and max is the stack size captured by show.
	/// </summary>
	long itemNum;
	long max;
	private const int min = 1;

	ItemInfo _info;

	public void Awake(){
		UIEventListener.Get(closeBtn).onClick = ButtonClick;
		UIEventListener.Get(addBtn).onClick = ButtonClick;
		UIEventListener.Get(reduceBtn).onClick = ButtonClick;
		UIEventListener.Get(okBtn).onClick = ButtonClick;
	}

	private void ButtonClick(GameObject go){
		SoundUtils.PlaySFX(SoundUtils.effect.click);
		if(go == addBtn){
			// The count is stepped first and then clamped, so at the top, e.g. 5 of 5, it goes to
			// 6 and back to 5.
			itemNum  = checkCount(++itemNum);
			sellNum.text = itemNum.ToString();
			sellPrice.text = getSellPrice(_info);
		}else if(go == reduceBtn){
			itemNum = checkCount(--itemNum);
			sellNum.text = itemNum.ToString();
			sellPrice.text = getSellPrice(_info);
		}else if(go == okBtn){
			JsonData data = new JsonData();
			data["id"] = _info.id;
			data["num"] = itemNum;
			// Sends with no reply handler; this method leaves the panel open.
			Socket.Send(CMD.RoleItem_sell,data,null);
		}else if(go == closeBtn){
			gameObject.SetActive(false);
		}
			
	}

	/// <summary>
	/// 背包的数量
	/// </summary>
	/// <param name="info">Info.</param>
	public void show(ItemInfo info){
		_info = info;
		title.text = ItemConstants.getColorNameByQuality(info);
		sellNum.text = info.num.ToString();
		// Starts at the full stack, so the count begins equal to its cap.
		itemNum = info.num;
		max = info.num;
		sellPrice.text = getSellPrice(info);
		gameObject.SetActive(true);
	}

	/// <summary>
	/// 玩家选择要出售的数量
	/// </summary>
	/// <param name="go">Go.</param>
	public void show(GameObject go){
		BagItem item = go.GetComponent<BagItem>();
		show(item.info);
	}


	/// <summary>
	/// 控制数值范围
	/// </summary>
	/// <returns>The count.</returns>
	/// <param name="num">Number.</param>
	long checkCount(long num){
		// The cap is checked before the floor, so with a stack of 0 the result is 0 rather than 1.
		if (num  >  max)
			return max;
		if(num <  min)
			return min;
		return num;
	}


	/// <summary>
	/// 获取售价
	/// </summary>
	/// <returns>The sell price.</returns>
	/// <param name="info">Info.</param>
	string getSellPrice(ItemInfo info){		
		// Total is count times unit price, e.g. 3 × 20 gives 60 before formatting.
		long sell_price = itemNum * info.baseInfo.sell_price;
		return StringUtil.format(sell_price);
	}

}
