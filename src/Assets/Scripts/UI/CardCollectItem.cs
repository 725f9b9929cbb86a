/*
 * One entry in the card collection list. show fills the icon, name, countdown label and tip badge
 * from the server entry and its cached row, and keeps both for later. showSelect copies the cached
 * texts, a background texture and the end label into the owning CardCollectPanel, and hideSelect
 * clears the highlight.
 */
using System;
using UnityEngine;

public class CardCollectItem : BaseMonoBehaviour
{
	public UISprite kuang;
	public UISprite icon;
	public UILabel nameTxt;
	public UILabel dateTxt;
	public TipSign tipNum;
	public GameObject select;

	public ActivityData.CardCollectListInfo cc_benkEndInfo;
	public card_collect_list cc_cacheInfo;
	public CardCollectPanel cardCollectPanel;

	public void show(ActivityData.CardCollectListInfo listInfo)
	{
		this.gameObject.SetActive(true);
		card_collect_list _info = (card_collect_list)Cache.CardCollectListList[listInfo.id]; 
		cc_benkEndInfo = listInfo;
		cc_cacheInfo = _info;
		
		// The frame sprite always uses suffix 5, whatever the card.
		kuang.spriteName = string.Format("fettersring{0}", 5);
		Res.showHeadIcon(icon, _info.model,true);
		nameTxt.text = _info.name;
		// An end_time of 0 shows the dateTxt3 text. Otherwise, an end_day that parses to 1000 or
		// more shows the dateTxt4 text, and anything smaller shows the end date, green when urgent
		// is 0 and red otherwise.
		if(listInfo.end_time != 0)
		{
			int end_day = -1;
			int.TryParse(_info.end_day,out end_day);
			if(end_day != -1 && end_day >= 1000)
			{
				dateTxt.text = Manager.Language.GetString("CardCollectItem.dateTxt4");
				
			}
			else
			{
				DateTime time = StringUtil.ConvertIntDateTime(listInfo.end_time);
				dateTxt.text = string.Format(
					Manager.Language.GetString("CardCollectItem.dateTxt1"),
					listInfo.urgent == 0 ? "[00FF00]" : "[FF0000]",
					time.ToString(Manager.Language.GetString("CardCollectItem.dateTxt2"))
					);
			}
		}
		else
		{
			dateTxt.text = Manager.Language.GetString("CardCollectItem.dateTxt3");
		}

		// The badge shows the server's tip count; showSelect hides it again.
		tipNum.show(listInfo.tips, true);

	}
	

	public void showSelect()
	{
		select.SetActive(true);
		tipNum.hide();
		
		cardCollectPanel.titleTxt.text = cc_cacheInfo.name;
		
		cardCollectPanel.descTxt.text = cc_cacheInfo.desc_1;
		cardCollectPanel.charaDescTxt.text = cc_cacheInfo.desc_2;
		cardCollectPanel.effectTxt.text = cc_cacheInfo.desc;


		// Checks Resources for a per-card background named by the card id and falls back to the
		// 51001 background when none is found.
		Texture findTexture = Resources.Load<Texture>("UIbg/" + "cardCollect" + cc_cacheInfo.id);

		if (findTexture != null) {
			Res.showUIbgTexture (cardCollectPanel.texture, "cardCollect" + cc_cacheInfo.id);
		} else {
			Res.showUIbgTexture (cardCollectPanel.texture, "cardCollect" + 51001);
		}

		// Same end-time rules as show, except that an end_time of 0 reads the
		// CardCollectItem.cardCollectPanel string.
		if(cc_benkEndInfo.end_time != 0)
		{	
			int end_day = -1;
			int.TryParse(cc_cacheInfo.end_day,out end_day);
			if(end_day != -1 && end_day >= 1000)
			{
				cardCollectPanel.endTimeTxt.text = Manager.Language.GetString("CardCollectItem.dateTxt4");
				
			}
			else
			{
				DateTime time = StringUtil.ConvertIntDateTime(cc_benkEndInfo.end_time);
				cardCollectPanel.endTimeTxt.text = string.Format(
					Manager.Language.GetString("CardCollectItem.dateTxt1"),
					cc_benkEndInfo.urgent == 0 ? "[00FF00]" : "[FF0000]",
					time.ToString(Manager.Language.GetString("CardCollectItem.dateTxt2"))
					);
			}
		}
		else
		{
			cardCollectPanel.endTimeTxt.text = Manager.Language.GetString("CardCollectItem.cardCollectPanel");

		}

	}
	
	public void hideSelect()
	{
		select.SetActive(false);
	}
}
