/*
 * Shows world war news reports one at a time in a popup, fetched from the server and paged through
 * with a short flip animation. Enabling the panel registers socket callbacks and requests the
 * pending news keys; onNewsInfo then asks for the details of the first key, and onNewInfo stores
 * them and calls show, which picks a layout by news type and fills the reward area. The shared
 * queue Data.worldWar.mainNews.newsList drives paging: its head is the news being read, it is
 * popped when a news without rewards arrives or when an award is claimed, and pushed keys are
 * appended to it. Pressing OK or claiming an award plays newsAnim, which requests the new head
 * when it ends, or closes the panel once the queue is empty.
 */
using LitJson;
using System;
using System.Collections.Generic;
using UnityEngine;

public class Wow3NewsPanel : BaseMonoBehaviour
{
	UILabel titleTxt;
	GameObject closeBtn;
	GameObject okBtn;
	GameObject getBtn;
	UISprite titleSp;

	UILabel nameTxt1;
	UILabel countryTxt1;
	UILabel posTxt1;
	UILabel descTxt11;
	UILabel descTxt12;
	UILabel descTxt13;
	UILabel descTxt14;

	UILabel descTxt22;
	UILabel descTxt23;
	UILabel descTxt24;
	UILabel descTxt21;
	UILabel descTxt25;
	UILabel descTxt51;
	UILabel descTxt52;
	UILabel countryTxt2;
	UILabel allianceTxt2;
	UILabel nameTxt2;
	UILabel cityTxt2;

	UILabel firstTxt21;
	UILabel twiceTxt21;
	UILabel thirdTxt21;

	UILabel firstTxt22;
	UILabel twiceTxt22;
	UILabel thirdTxt22;

	UILabel countryTxt5;
	UILabel allianceTxt5A;
	UILabel allianceTxt5B;
	UILabel cityTxt5;

	UILabel timeTxt3;
	UILabel descTxt31;
	UILabel descTxt33;
	UILabel noneObj;

	UILabel numTxt6;
	UILabel descTxt61;
	UILabel descTxt62;
	UILabel descTxt65;

	/// <summary>
	/// Parent of the news6 row transforms; InitPanel copies its children into news6List by name.
	/// </summary>
	Transform items;
	List<Transform> news6List;
	/// <summary>
	/// Scrolling list shared by news types 5 and 6; it is emptied before each fill.
	/// </summary>
	Wow3News3ScrollView news3ScrollView;

	/// <summary>
	/// Layout containers: hideNews switches all four off, and each showNewsN turns one back on
	/// (news2 serves types 2 and 3, news3 serves 5 and 6, news6 serves type 4).
	/// </summary>
	GameObject news1;
	GameObject news2;
	GameObject news3;
	GameObject news6;

	GameObject resObj;
	Transform resGrid;

	/// <summary>
	/// Reward slots in resGrid order; show fills them from the start and hides the rest.
	/// </summary>
	List<ItemBox> boxList;

	Transform anims;
	List<GameObject> animList;
	/// <summary>
	/// Step counter for newsAnim, running 0 to 5 and reset to 0 when the animation ends.
	/// </summary>
	int animIndex;

	void Awake ()
	{
		// Lookups run once here, before OnEnable sends the first request, so every field is set
		// before any server reply is handled.
		InitPanel ();
	}

	void InitPanel ()
	{
		titleTxt = transform.FindChild ("titleTxt").GetComponent <UILabel> ();
		closeBtn = transform.FindChild ("closeBtn").gameObject;
		okBtn = transform.FindChild ("okBtn").gameObject;
		getBtn = transform.FindChild ("getBtn").gameObject;
		titleSp = transform.FindChild ("titleSp").GetComponent <UISprite> ();

		nameTxt1 = transform.FindChild ("news1/nameTxt1").GetComponent <UILabel> ();
		countryTxt1 = transform.FindChild ("news1/countryTxt1").GetComponent <UILabel> ();
		posTxt1 = transform.FindChild ("news1/posTxt1").GetComponent <UILabel> ();
		descTxt11 = transform.FindChild ("news1/descTxt11").GetComponent <UILabel> ();
		descTxt12 = transform.FindChild ("news1/descTxt12").GetComponent <UILabel> ();
		descTxt13 = transform.FindChild ("news1/descTxt13").GetComponent <UILabel> ();
		descTxt14 = transform.FindChild ("news1/descTxt14").GetComponent <UILabel> ();

		descTxt22 = transform.FindChild ("news2/descTxt22").GetComponent <UILabel> ();
		descTxt23 = transform.FindChild ("news2/descTxt23").GetComponent <UILabel> ();
		descTxt24 = transform.FindChild ("news2/descTxt24").GetComponent <UILabel> ();
		descTxt21 = transform.FindChild ("news2/descTxt21").GetComponent <UILabel> ();
		descTxt25 = transform.FindChild ("news2/descTxt25").GetComponent <UILabel> ();
		descTxt51 = transform.FindChild ("news2/descTxt51").GetComponent <UILabel> ();
		descTxt52 = transform.FindChild ("news2/descTxt52").GetComponent <UILabel> ();

		firstTxt21 = transform.FindChild ("news2/descTxt23/firstTxt21").GetComponent <UILabel> ();
		twiceTxt21 = transform.FindChild ("news2/descTxt23/twiceTxt21").GetComponent <UILabel> ();
		thirdTxt21 = transform.FindChild ("news2/descTxt23/thirdTxt21").GetComponent <UILabel> ();

		firstTxt22 = transform.FindChild ("news2/descTxt24/firstTxt22").GetComponent <UILabel> ();
		twiceTxt22 = transform.FindChild ("news2/descTxt24/twiceTxt22").GetComponent <UILabel> ();
		thirdTxt22 = transform.FindChild ("news2/descTxt24/thirdTxt22").GetComponent <UILabel> ();

		countryTxt2 = transform.FindChild ("news2/descTxt21/countryTxt2").GetComponent <UILabel> ();
		allianceTxt2 = transform.FindChild ("news2/descTxt21/allianceTxt2").GetComponent <UILabel> ();
		nameTxt2 = transform.FindChild ("news2/descTxt21/nameTxt2").GetComponent <UILabel> ();
		cityTxt2 = transform.FindChild ("news2/descTxt21/cityTxt2").GetComponent <UILabel> ();

		countryTxt5 = transform.FindChild ("news2/descTxt51/countryTxt5").GetComponent <UILabel> ();
		allianceTxt5A = transform.FindChild ("news2/descTxt51/allianceTxt5A").GetComponent <UILabel> ();
		allianceTxt5B = transform.FindChild ("news2/descTxt51/allianceTxt5B").GetComponent <UILabel> ();
		cityTxt5 = transform.FindChild ("news2/descTxt51/cityTxt5").GetComponent <UILabel> ();

		timeTxt3 = transform.FindChild ("news3/timeTxt3").GetComponent <UILabel> ();
		noneObj = transform.FindChild ("news3/noneObj").GetComponent <UILabel> ();
		descTxt31 = transform.FindChild ("news3/descTxt31").GetComponent <UILabel> ();
		descTxt33 = transform.FindChild ("news3/descTxt33").GetComponent <UILabel> ();

		numTxt6 = transform.FindChild ("news6/numTxt6").GetComponent <UILabel> ();
		descTxt61 = transform.FindChild ("news6/descTxt61").GetComponent <UILabel> ();
		descTxt62 = transform.FindChild ("news6/descTxt62").GetComponent <UILabel> ();
		descTxt65 = transform.FindChild ("news6/descTxt65").GetComponent <UILabel> ();

		items = transform.FindChild ("news6/items");

		news3ScrollView = transform.FindChild ("news3/Wow3News3ScrollView").GetComponent <Wow3News3ScrollView> ();

		anims = transform.FindChild ("anims");



		news1 = transform.FindChild ("news1").gameObject;
		news2 = transform.FindChild ("news2").gameObject;
		news3 = transform.FindChild ("news3").gameObject;
		news6 = transform.FindChild ("news6").gameObject;

		resObj = transform.FindChild ("res").gameObject;
		resGrid = transform.FindChild ("res/Grid");

		// Fixed texts are localized once; texts that depend on the news are set later in the
		// showNews methods.
		titleTxt.text = Manager.Language.GetString ("Wow3NewsPanel.titleTxt");
		descTxt11.text = Manager.Language.GetString ("Wow3NewsPanel.descTxt11");
		descTxt12.text = Manager.Language.GetString ("Wow3NewsPanel.descTxt12");
		descTxt13.text = Manager.Language.GetString ("Wow3NewsPanel.descTxt13");
		descTxt14.text = Manager.Language.GetString ("Wow3NewsPanel.descTxt14");

		descTxt21.text = Manager.Language.GetString ("Wow3NewsPanel.descTxt21");
		descTxt22.text = Manager.Language.GetString ("Wow3NewsPanel.descTxt22");
		descTxt23.text = Manager.Language.GetString ("Wow3NewsPanel.descTxt23");
		descTxt24.text = Manager.Language.GetString ("Wow3NewsPanel.descTxt24");
		descTxt25.text = Manager.Language.GetString ("Wow3NewsPanel.descTxt25");
		descTxt51.text = Manager.Language.GetString ("Wow3NewsPanel.descTxt51");
		descTxt52.text = Manager.Language.GetString ("Wow3NewsPanel.descTxt52");

		descTxt31.text = Manager.Language.GetString ("Wow3NewsPanel.descTxt31");
		descTxt33.text = Manager.Language.GetString ("Wow3NewsPanel.descTxt33");

		descTxt61.text = Manager.Language.GetString ("Wow3NewsPanel.descTxt61");
		descTxt62.text = Manager.Language.GetString ("Wow3NewsPanel.descTxt62");
		descTxt65.text = Manager.Language.GetString ("Wow3NewsPanel.descTxt65");

		noneObj.text = Manager.Language.GetString ("Wow3NewsPanel.noneObj");

		boxList = new List<ItemBox> ();
		// Children must be named ItemBox1, ItemBox2 and so on; a gap in the names makes FindChild
		// return null and GetComponent then throws.
		for (int i = 0; i < resGrid.childCount; i++) {
			ItemBox box = resGrid.FindChild (string.Format ("ItemBox{0}", i + 1)).GetComponent <ItemBox> ();
			boxList.Add (box);
		}

		news6List = new List<Transform> ();
		// Rows are taken as news6item1 up to the child count; a missing name adds a null entry
		// that showNews4 later dereferences.
		for (int i = 0; i < items.childCount; i++) {
			Transform item = items.FindChild (string.Format ("news6item{0}", i + 1));
			news6List.Add (item);
		}

		animList = new List<GameObject> ();
		// Counts from 1 because the children are named anim1, anim2 and so on; newsAnim reads up
		// to animList[4], so at least five are needed.
		for (int i = 1; i <= anims.childCount; i++) {
			GameObject anim = anims.FindChild (string.Format ("anim{0}", i)).gameObject;
			animList.Add (anim);
		}

		// All three buttons share one handler, which tells them apart by comparing the clicked
		// object.
		UIEventListener.Get (okBtn).onClick = onMouseClick;
		UIEventListener.Get (getBtn).onClick = onMouseClick;
		UIEventListener.Get (closeBtn).onClick = onMouseClick;
	}

	void onMouseClick (GameObject go)
	{
		SoundUtils.PlaySFX (SoundUtils.effect.click);
		if (go == okBtn) {
			// When the queue still holds keys, the flip animation plays and requests the next news
			// when it ends; otherwise the panel closes and the news button on the world war panel
			// is hidden with its counter cleared.
			if (Data.worldWar.mainNews.newsList.Count != 0) {
				InvokeRepeating ("newsAnim", 0f, 0.07f);
				SoundUtils.PlaySFX (SoundUtils.effect.news);
			} else {
				gameObject.SetActive (false);
				main._worldWarPanel.newsBtn.SetActive (false);
				main._worldWarPanel.newsCountTip = 0;
				main.showWorldWarPanel ();
			}
		} else if (go == getBtn) {
			// The claimed news is still the queue head here, because onNewInfo only pops news
			// without rewards; onAward pops it after the server confirms.
			JsonData jd = new JsonData ();
			jd ["key"] = Data.worldWar.news.key;
			Socket.Send (CMD.WorldWar_getNewAward, jd);
		} else if (go == closeBtn) {
			gameObject.SetActive (false);
			// Closing keeps unread keys: the badge counter becomes the remaining queue length, and
			// the news button stays visible only if it is above zero.
			main._worldWarPanel.newsCountTip = Data.worldWar.mainNews.newsList.Count;
			main._worldWarPanel.newsBtn.SetActive (main._worldWarPanel.newsCountTip != 0);
			main._worldWarPanel.newsTipTxt.text = main._worldWarPanel.newsCountTip.ToString ();
			main.showWorldWarPanel ();
		}
	}

	public void OnEnable ()
	{
		// Callbacks are attached only when Socket evaluates true, and before the request is sent
		// so the reply is handled by onNewsInfo.
		if (Socket) {
			Socket.addCallBack (CMD.WorldWar_getNewsInfo, onNewsInfo);
			Socket.addCallBack (CMD.WorldWar_getNewInfo, onNewInfo);
			Socket.addCallBack (CMD.WorldWar_getNewAward, onAward);
			Socket.addCallBack (CMD.WorldWar_putnew, onPutNews);
			Socket.Send (CMD.WorldWar_getNewsInfo);
		}
	}

	public void OnDisable ()
	{
		if (Socket) {
			// Detaching here stops a hidden panel from reacting to replies or pushed news;
			// OnEnable attaches them again on the next show.
			Socket.removeCallBack (CMD.WorldWar_getNewsInfo, onNewsInfo);
			Socket.removeCallBack (CMD.WorldWar_getNewInfo, onNewInfo);
			Socket.removeCallBack (CMD.WorldWar_getNewAward, onAward);
			Socket.removeCallBack (CMD.WorldWar_putnew, onPutNews);
		}
	}

	void onPutNews (JsonData msg)
	{
		// A pushed news key is only queued; it is fetched when it reaches the head after the
		// earlier news are paged through.
		int key = (int)msg ["data"] ["key"];
		Data.worldWar.mainNews.newsList.Add (key);
	}

	void onAward (JsonData msg)
	{
		// The confirmed award belongs to the head key, so it is dropped before deciding whether
		// more news remains.
		Data.worldWar.mainNews.newsList.RemoveAt (0);
		if (Data.worldWar.mainNews.newsList.Count != 0) {
			InvokeRepeating ("newsAnim", 0f, 0.07f);
			SoundUtils.PlaySFX (SoundUtils.effect.news);
		} else {
			gameObject.SetActive (false);
			main._worldWarPanel.newsBtn.SetActive (false);
			main._worldWarPanel.newsCountTip = 0;
			main.showWorldWarPanel ();
		}
	}

	void onNewsInfo (JsonData msg)
	{
		// Fills mainNews from the reply; a nonzero count means the queue has a head whose details
		// can be requested.
		Data.worldWar.initMainNewsInfo (msg ["data"]);
		if (Data.worldWar.mainNews.count != 0) {
			noneObj.gameObject.SetActive (false);
			JsonData jd = new JsonData ();
			jd ["key"] = Data.worldWar.mainNews.newsList [0];
			Socket.Send (CMD.WorldWar_getNewInfo, jd);
		} else {
			noneObj.gameObject.SetActive (true);
		}
	}

	void onNewInfo (JsonData msg)
	{
		Data.worldWar.initNewsInfo (msg ["data"]);
		// News without rewards counts as read once it arrives, so its key is popped at once;
		// rewarded news stays queued until onAward confirms the claim.
		if (string.IsNullOrEmpty (Data.worldWar.news.res)) {
			Data.worldWar.mainNews.newsList.RemoveAt (0);
		}
		show ();
	}

	void show ()
	{
		// Any type outside 1 to 6 changes no layout container, but the reward area below is still
		// updated.
		if (Data.worldWar.news.type == 1) {
			showNews1 ();
		} else if (Data.worldWar.news.type == 2) {
			showNews2 ();
		} else if (Data.worldWar.news.type == 3) {
			showNews3 ();
		} else if (Data.worldWar.news.type == 4) {
			showNews4 ();
		} else if (Data.worldWar.news.type == 5) {
			showNews5 ();
		} else if (Data.worldWar.news.type == 6) {
			showNews6 ();
		}

		// All slots are hidden first so rewards of the previous news do not stay visible.
		for (int i = 0; i < boxList.Count; i++) {
			boxList [i].gameObject.SetActive (false);
		}

		// A non-empty res swaps OK for the claim button. Items beyond the slot count are not
		// shown: with 7 items and 5 slots, slots 0 to 4 show items 0 to 4.
		if (!string.IsNullOrEmpty (Data.worldWar.news.res)) {
			okBtn.SetActive (false);
			getBtn.SetActive (true);
			resObj.SetActive (true);
			List<ItemInfo> list = ResInfo.str2itemList (Data.worldWar.news.res);
			for (int i = 0; i < list.Count; i++) {
				if (i < boxList.Count) {
					boxList [i].gameObject.SetActive (true);
					boxList [i].show (list [i], true);
				}
			}
		} else {
			okBtn.SetActive (true);
			getBtn.SetActive (false);
			resObj.SetActive (false);
		}

		// Runs after the showNews method has set the sprite name, so the title is resized to the
		// new sprite.
		titleSp.MakePixelPerfect ();
	}

	void showNews1 ()
	{
		titleSp.spriteName = "N_Title1";

		hideNews ();
		news1.SetActive (true);

		// The bracketed hex prefix is NGUI inline color markup, so the value is drawn in that
		// color.
		nameTxt1.text = string.Format ("[c92828]{0}", Data.role.role_name);

		// The city comes from the player's own world war city, not from the news payload; the cast
		// requires the cache entry to be a wow_city_map.
		wow_city_map d_wow_city_map = (wow_city_map)Cache.WowCityMapList [Data.worldWar.city];

		countryTxt1.text = string.Format ("[c92828]{0}", d_wow_city_map.name);

		posTxt1.text = Manager.Language.GetString ("Wow3NewsPanel.posTxt1");
	}

	void showNews2 ()
	{
		hideNews ();
		news2.SetActive (true);
		titleSp.spriteName = "N_Title5";

		// Types 2 and 3 share the news2 layout and differ by which sub-groups are visible:
		// descTxt21/25 here, descTxt51/52 for type 3.
		descTxt21.gameObject.SetActive (true);
		descTxt25.gameObject.SetActive (true);
		descTxt51.gameObject.SetActive (false);
		descTxt52.gameObject.SetActive (false);

		wow_alliance_building_info d_wow_alliance_building_info = (wow_alliance_building_info)Cache.WowAllianceBuildingInfoList [Data.worldWar.news.news23.city_id];

		countryTxt2.text = string.Format ("[c92828]{0}", Data.worldWar.news.news23.country_name);
		// An empty alliance name is replaced by the localized no-alliance text, still in the same
		// color.
		allianceTxt2.text = string.IsNullOrEmpty (Data.worldWar.news.news23.name) ? "[c92828]" + Manager.Language.GetString ("Wow3NewsPanel.noAllianece") : string.Format ("[c92828]{0}", Data.worldWar.news.news23.name);
		nameTxt2.text = string.Format ("[c92828]{0}", Data.worldWar.news.news23.owner);
		cityTxt2.text = string.Format ("[c92828]{0}Lv.{1}", d_wow_alliance_building_info.name, d_wow_alliance_building_info.level);

		UILabel[] ranks = new []{ firstTxt21, twiceTxt21, thirdTxt21 };
		// Entries are split on ';' dropping empty ones, then each on ','; for example "a,3;b,1;"
		// fills the first label from ("a", 3), the second from ("b", 1) and clears the third. Each
		// entry needs two fields with an integer second field, or the parse throws.
		string[] powerRanks = Data.worldWar.news.news23.power_ranks.Split (new []{ ';' }, StringSplitOptions.RemoveEmptyEntries);
		for (int i = 0; i < ranks.Length; i++) {
			if (i < powerRanks.Length) {
				string[] ranksInfo = powerRanks [i].Split (',');
				ranks [i].text = HeroConstants.getHeroName (ranksInfo [0], Convert.ToInt32 (ranksInfo [1]));
			} else {
				ranks [i].text = string.Empty;
			}
		}
		// Same parsing as above, for the second ranking and its three labels.
		UILabel[] ranks2 = new []{ firstTxt22, twiceTxt22, thirdTxt22 };
		string[] hurtRanks = Data.worldWar.news.news23.hurt_ranks.Split (new []{ ';' }, StringSplitOptions.RemoveEmptyEntries);
		for (int i = 0; i < ranks2.Length; i++) {
			if (i < hurtRanks.Length) {
				string[] ranksInfo = hurtRanks [i].Split (',');
				ranks2 [i].text = HeroConstants.getHeroName (ranksInfo [0], Convert.ToInt32 (ranksInfo [1]));
			} else {
				ranks2 [i].text = string.Empty;
			}
		}
	}

	void showNews3 ()
	{
		hideNews ();
		news2.SetActive (true);
		titleSp.spriteName = "N_Title6";

		// Mirror of the type 2 toggles; the two ranking groups under descTxt23 and descTxt24 stay
		// visible in both layouts.
		descTxt21.gameObject.SetActive (false);
		descTxt25.gameObject.SetActive (false);
		descTxt51.gameObject.SetActive (true);
		descTxt52.gameObject.SetActive (true);

		wow_alliance_building_info d_wow_alliance_building_info = (wow_alliance_building_info)Cache.WowAllianceBuildingInfoList [Data.worldWar.news.news23.city_id];

		countryTxt5.text = string.Format ("[c92828]{0}", Data.worldWar.news.news23.country_name);
		// Both sides fall back to the no-alliance text when their name is empty.
		allianceTxt5A.text = string.IsNullOrEmpty (Data.worldWar.news.news23.name_a) ? "[c92828]" + Manager.Language.GetString ("Wow3NewsPanel.noAllianece") : string.Format ("[c92828]{0}", Data.worldWar.news.news23.name_a);
		allianceTxt5B.text = string.IsNullOrEmpty (Data.worldWar.news.news23.name_b) ? "[c92828]" + Manager.Language.GetString ("Wow3NewsPanel.noAllianece") : string.Format ("[c92828]{0}", Data.worldWar.news.news23.name_b);
		cityTxt5.text = string.Format ("[c92828]{0}Lv.{1}", d_wow_alliance_building_info.name, d_wow_alliance_building_info.level);

		UILabel[] ranks = new []{ firstTxt21, twiceTxt21, thirdTxt21 };
		string[] powerRanks = Data.worldWar.news.news23.power_ranks.Split (new []{ ';' }, StringSplitOptions.RemoveEmptyEntries);
		for (int i = 0; i < ranks.Length; i++) {
			if (i < powerRanks.Length) {
				string[] ranksInfo = powerRanks [i].Split (',');
				ranks [i].text = HeroConstants.getHeroName (ranksInfo [0], Convert.ToInt32 (ranksInfo [1]));
			} else {
				ranks [i].text = string.Empty;
			}
		}
		UILabel[] ranks2 = new []{ firstTxt22, twiceTxt22, thirdTxt22 };
		string[] hurtRanks = Data.worldWar.news.news23.hurt_ranks.Split (new []{ ';' }, StringSplitOptions.RemoveEmptyEntries);
		for (int i = 0; i < ranks2.Length; i++) {
			if (i < hurtRanks.Length) {
				string[] ranksInfo = hurtRanks [i].Split (',');
				ranks2 [i].text = HeroConstants.getHeroName (ranksInfo [0], Convert.ToInt32 (ranksInfo [1]));
			} else {
				ranks2 [i].text = string.Empty;
			}
		}
	}

	void showNews4 ()
	{
		hideNews ();
		news6.SetActive (true);
		titleSp.spriteName = "N_Title2";

		// Type 4 uses the news6 layout with news4 data.
		numTxt6.text = "[c92828]" + Data.worldWar.news.news4.num;
		for (int i = 0; i < news6List.Count; i++) {
			Transform trans = news6List [i];
			// Rows beyond the data are blanked; their numTxt6 label is not cleared and keeps
			// whatever text it held before.
			if (i < Data.worldWar.news.news4.news4List.Count) {
				WorldWarData.News4List item = Data.worldWar.news.news4.news4List [i];
				trans.FindChild ("numTxt6").GetComponent <UILabel> ().text = item.rank.ToString ();
				trans.FindChild ("nameTxt6").GetComponent <UILabel> ().text = item.name;
				trans.FindChild ("countryTxt6").GetComponent <UILabel> ().text = item.country_name;
				trans.FindChild ("allianceTxt6").GetComponent <UILabel> ().text = string.IsNullOrEmpty (item.alliance_name) ? Manager.Language.GetString ("Wow3NewsPanel.noAllianece") : item.alliance_name;
				trans.FindChild ("powerTxt6").GetComponent <UILabel> ().text = StringUtil.formatCount (item.power);
			} else {
				trans.FindChild ("nameTxt6").GetComponent <UILabel> ().text = string.Empty;
				trans.FindChild ("countryTxt6").GetComponent <UILabel> ().text = string.Empty;
				trans.FindChild ("allianceTxt6").GetComponent <UILabel> ().text = string.Empty;
				trans.FindChild ("powerTxt6").GetComponent <UILabel> ().text = string.Empty;
			}
		}
	}

	void showNews5 ()
	{
		hideNews ();
		news3.SetActive (true);
		titleSp.spriteName = "N_Title4";

		timeTxt3.text = Manager.Language.GetString ("Wow3NewsPanel.timeTxt3.1");

		// Clearing first keeps entries from a previous type 5 or 6 news from accumulating.
		news3ScrollView.removeItems ();
		// An empty list shows the shared noneObj label, the same one onNewsInfo uses when there is
		// no news at all.
		if (Data.worldWar.news.news56List.Count == 0) {
			noneObj.gameObject.SetActive (true);
		} else {
			noneObj.gameObject.SetActive (false);
			for (int i = 0; i < Data.worldWar.news.news56List.Count; i++) {
				WorldWarData.News56List item = Data.worldWar.news.news56List [i];
				news3ScrollView.addItem (item);
			}
			news3ScrollView.Reposition ();
		}
	}

	/// <summary>
	/// Same as showNews5, with a different title sprite and time text key.
	/// </summary>
	void showNews6 ()
	{
		hideNews ();
		news3.SetActive (true);
		titleSp.spriteName = "N_Title3";

		timeTxt3.text = Manager.Language.GetString ("Wow3NewsPanel.timeTxt3.2");

		news3ScrollView.removeItems ();
		if (Data.worldWar.news.news56List.Count == 0) {
			noneObj.gameObject.SetActive (true);
		} else {
			noneObj.gameObject.SetActive (false);
			for (int i = 0; i < Data.worldWar.news.news56List.Count; i++) {
				WorldWarData.News56List item = Data.worldWar.news.news56List [i];
				news3ScrollView.addItem (item);
			}
			news3ScrollView.Reposition ();
		}
	}

	void hideNews ()
	{
		news1.SetActive (false);
		news2.SetActive (false);
		news3.SetActive (false);
		news6.SetActive (false);
	}

	/// <summary>
	/// Called every 0.07 s. Tick 0 hides the news and shows anim1, ticks 1 to 4 step through anim2
	/// to anim5, and tick 5, about 0.35 s after the start, hides anim5 and requests the new queue
	/// head.
	/// </summary>
	void newsAnim ()
	{
		if (animIndex == 0) {
			hideNews ();
			// Buttons stay unclickable while the animation runs, so a second click cannot start
			// another InvokeRepeating on top of this one.
			okBtn.GetComponent <BoxCollider> ().enabled = false;
			getBtn.GetComponent <BoxCollider> ().enabled = false;
			closeBtn.GetComponent <BoxCollider> ().enabled = false;
			animList [0].SetActive (true);
			animIndex += 1;
		} else if (animIndex == 5) {
			animList [4].gameObject.SetActive (false);
			animIndex = 0;
			
			okBtn.GetComponent <BoxCollider> ().enabled = true;
			getBtn.GetComponent <BoxCollider> ().enabled = true;
			closeBtn.GetComponent <BoxCollider> ().enabled = true;

			JsonData jd = new JsonData ();
			// Requires a non-empty queue; both callers start the animation only after checking
			// that the count is not zero.
			jd ["key"] = Data.worldWar.mainNews.newsList [0];
			Socket.Send (CMD.WorldWar_getNewInfo, jd);

			// Stops the repeat so the next OK click or award starts again from step 0.
			CancelInvoke ("newsAnim");
		} else {
			// animIndex 1 to 4: hide the previous frame and show the one at animIndex, so frame n
			// is visible for one 0.07 s tick.
			animList [animIndex - 1].SetActive (false);
			animList [animIndex].SetActive (true);
			animIndex += 1;
		}
	}
}
