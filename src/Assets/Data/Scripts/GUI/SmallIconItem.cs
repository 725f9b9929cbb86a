/*
 * Small reward icon with a count; holding it down shows a tooltip, and releasing it hides the
 * tooltip.
 */
using UnityEngine;

public class SmallIconItem : BaseMonoBehaviour 
{
	public UISprite box;
	public UISprite icon;
	public UILabel countTxt;
	
	private ItemInfo _info;
	
	public void Awake()
	{
		UIEventListener.Get(box.gameObject).onPress = onPress;
	}
	
	private void onPress(GameObject go,bool state)
	{
		if(state)
		{			
			// The tooltip is the quality-coloured name, a line break, then the description; show
			// must have run first so that _info is set.
			string txt = ItemConstants.getColorNameByQuality(_info) + "\n" + _info.baseInfo.desc;
			UITooltip.Show(txt);			
		}else
		{
			UITooltip.Hide();
		}
	}
	
	public void show(ItemInfo info)
	{
		_info = info;
		Res.showItemIcon(icon,info,false);
		// The frame sprite comes from the item's rating, so appraise 2 gives smallBox2.
		box.spriteName = "smallBox" + info.baseInfo.appraise;
		countTxt.text = "x" + StringUtil.formatCount(info.num);
	}
}
