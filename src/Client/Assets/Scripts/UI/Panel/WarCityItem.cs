/*
 * Shows one war city: an icon chosen by area and former faction, the city name, the faction bonus,
 * a reward item chosen by server age, and an occupation mark when the defender differs from the
 * former faction.
 */
using System.Text;
using UnityEngine;

public class WarCityItem : BaseMonoBehaviour
{
		public UILabel titleTxt, infoTxt;
		public SmallIconItem icon;
		public UISprite zhanSign, cityIcon;

		public WarCityItem ()
		{
		}

		public void Awake ()
		{

		}


		public void show (LeagueWarData.Map info)
		{
				// Areas 1, 2 and any unknown area give "city", 3 gives "citym" and 4 gives
				// "capital"; area 4 with old_faction 2 gives "capital2".
				string _cityIcon = "city";
				if (info.city.area == 1) {
						_cityIcon = "city";
				} else if (info.city.area == 2) {
						_cityIcon = "city";
				} else if (info.city.area == 3) {
						_cityIcon = "citym";
				} else if (info.city.area == 4) {
						_cityIcon = "capital";
				}

				cityIcon.spriteName = _cityIcon + info.city.old_faction;
				titleTxt.text = info.city.name;
				infoTxt.text = string.Format (Manager.Language.GetString ("WarCityItem.infoTxt"), info.city.faction_bonus);

				string res;
				// Days 0 to 6 use res, 7 to 30 res_2, 31 to 59 res_3 and 60 or more res_4; day 45
				// uses res_3.
				if (Data.role.server_day < 7) {
						res = info.city.res;
				} else if (Data.role.server_day >= 7 && Data.role.server_day < 31) {
						res = info.city.res_2;
				} else if (Data.role.server_day >= 60) {
						res = info.city.res_4;
				} else {
						res = info.city.res_3;
				}

				ItemInfo ifo = ResInfo.str2item (res);
				icon.show (ifo);


				// The mark sprite is "occupymark" plus the defending league id.
				if (info.defend != info.city.old_faction) {
						zhanSign.gameObject.SetActive (true);
						zhanSign.spriteName = "occupymark" + info.defend;
				} else {
						zhanSign.gameObject.SetActive (false);
				}
		}



		public void OnDisable ()
		{

		}
}
