/*
 * Shows a detail popup for one bag item. show stores the ItemInfo, fills the quality box, icon,
 * coloured title, count, description and sell price from it, and then activates the panel. Awake
 * sends clicks on all six buttons to one handler. That handler plays a click sound, then closes
 * the panel, shows a tip or opens the sell panel, depending on which button was hit. The sell
 * branch reads the stored item, so show must run before the sell button can be used.
 */
using System.Text;
using UnityEngine;

/// <summary>
/// 道具详细
/// </summary>
public class BagDetailPanel : BaseMonoBehaviour {
	/// <summary>
	/// 关闭按钮
	/// </summary>
	public GameObject closeBtn;
	/// <summary>
	/// 标题
	/// </summary>
	public UILabel TitleTxt;
	/// <summary>
	/// 描述
	/// </summary>
	public UILabel DescTxt;
	/// <summary>
	/// 数量
	/// </summary>
	public UILabel CountTxt;
	/// <summary>
	/// 价格
	/// </summary>
	public UILabel PriceTxt;
	/// <summary>
	/// 1链接说明
	/// </summary>
	public UILabel goTxt1;

	/// <summary>
	/// 2链接说明
	/// </summary>
	public UILabel goTxt2;

	/// <summary>
	/// 3链接说明
	/// </summary>
	public UILabel goTxt3;
	/// <summary>
	/// 盒子
	/// </summary>
	public UISprite box;
	/// <summary>
	/// 图标
	/// </summary>
	public UISprite icon;
	/// <summary>
	/// 查看来源按钮
	/// </summary>
	public GameObject goBtn1;

	/// <summary>
	/// 2
	/// </summary>
	public GameObject goBtn2;

	/// <summary>
	/// 3
	/// </summary>
	public GameObject goBtn3;
	/// <summary>
	/// 合成按钮
	/// </summary>
	public GameObject megyBtn;

	public GameObject sellBtn;

	public SellPanel sellPanel;

	/// <summary>
	/// Set by show and read only by the sell branch of ButtonClick; it stays null until show has
	/// run once.
	/// </summary>
	private ItemInfo _showInfo;

	public void Awake() {
		// Every button shares ButtonClick, which tells them apart by comparing the clicked
		// GameObject with each field.
		UIEventListener.Get (closeBtn).onClick = ButtonClick;
		UIEventListener.Get (goBtn1).onClick = ButtonClick;
		UIEventListener.Get (goBtn2).onClick = ButtonClick;
		UIEventListener.Get (goBtn3).onClick = ButtonClick;
		UIEventListener.Get (megyBtn).onClick = ButtonClick;
		UIEventListener.Get (sellBtn).onClick = ButtonClick;
	}

	void ButtonClick(GameObject go) {
		SoundUtils.PlaySFX(SoundUtils.effect.click);
		if (go == goBtn1) {
		} else if (go == goBtn2) {
		} else if (go == goBtn3) {
		} else if (go == closeBtn) {
			gameObject.SetActive(false);
		} else if (go == megyBtn) {
			// The compose button only shows a tip and closes the panel; 20 is passed to Tip.show
			// along with the localized text.
			Tip.show (Manager.Language.GetString("BagDetailPanel.Tip1", string.Empty), 20);
			gameObject.SetActive(false);
		} else if (go == sellBtn) {
			// Selling is allowed only when can_sell is exactly 1. Any other value shows a tip
			// instead and leaves the detail panel open.
			if (_showInfo.baseInfo.can_sell == 1) {
				sellPanel.show(_showInfo);
			} else {
				Tip.show (Manager.Language.GetString("BagDetailPanel.Tip2", string.Empty), 20);
			}
		}
	}

	public void show(ItemInfo info) {
		this._showInfo = info;
		// The frame sprite is chosen from the item's appraise value, the same way BagItem picks
		// its box.
		box.spriteName = ItemConstants.getBoxNameByQuality (info.baseInfo.appraise);
		Res.showItemIcon (icon, info, true);
		TitleTxt.text = ItemConstants.getColorNameByQuality (info);
		// Appending string.Empty turns the numeric count into label text.
		CountTxt.text = info.num + string.Empty;
		DescTxt.text = info.baseInfo.desc;
		PriceTxt.text = StringUtil.format (info.baseInfo.sell_price); 

		goTxt1.text = "???";
		goTxt2.text = "???";
		goTxt3.text = "???";
		// The panel becomes visible only after every label and sprite has been filled.
		gameObject.SetActive (true);
	}

}
