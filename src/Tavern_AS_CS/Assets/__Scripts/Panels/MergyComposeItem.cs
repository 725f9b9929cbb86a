/*
 * Shows one merge material with a coloured name and rewrites its count as owned over required,
 * green when enough is owned and red otherwise; MergyEqipItem only holds a merge slot's id and
 * sprites.
 */
using UnityEngine;

public class MergyComposeItem : BaseMonoBehaviour
{
	public ItemBox  itemBox;
	public UILabel  nameTxt;
    private ItemInfo _info;

	public void show(ItemInfo info)
	{
        _info = info;
		itemBox.show(info, true);

		nameTxt.text = ItemConstants.getColorNameByQuality(info.baseInfo);

		if (info.sysid == "coin")
		{
			// Coins are counted from the role total and other items from the bag; Substring(1)
			// drops the first character of the text itemBox.show left in countTxt.
			itemBox.countTxt.text = (Data.role.coin >= info.num? "[00FF00]" : "[FF0000]") + StringUtil.formatCount(Data.role.coin) + "/" + itemBox.countTxt.text.Substring(1);
		}
		else
		{
			itemBox.countTxt.text = (Data.bag.getItemCount(info.sysid) >= info.num ? "[00FF00]" : "[FF0000]") + Data.bag.getItemCount(info.sysid) + "/" + itemBox.countTxt.text.Substring(1);
		}
	}
}

public class MergyEqipItem : MonoBehaviour
{
	public string id;
	public UISprite box;
	public UISprite icon;
	public UISprite star;
	public UILabel  starTxt;
}
