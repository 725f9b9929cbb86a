/*
 * Shows up to eight hero avatars from the child objects Avatar1 to Avatar8, filled from
 * Data.hero.fightList. With type 0 it shows every fighting hero and starts a repeating jump that
 * alternates between odd and even slots; otherwise it shows only heroes whose weapon_type equals
 * type. show returns the number placed.
 */
using UnityEngine;
using System.Collections;
public class AvatarGrid : BaseMonoBehaviour {
	public UIGrid grid;
	
	private int jumpTime = 0;
	
	private ArrayList list;
	
	public void Awake () {
		list = new ArrayList();
		for (int i = 1; i <= 8; i ++) {
			BaseAvatar avatar = (BaseAvatar)gameObject.transform.FindChild("Avatar" + i).GetComponent<BaseAvatar>();
			avatar.changeState = BaseAvatar.Action.stand;
			avatar.gameObject.SetActive(false);
			list.Add(avatar);
		}
	}
	
	public void OnEnable () {
		
	}
	
	/// <summary>
	/// This stops the repeating showJump started by show(0).
	/// </summary>
	public void OnDisable () {
		CancelInvoke();
	}
	
	private void showJump () {
		jumpTime ++;
		// The jump alternates between halves: jumpTime 1 moves indices 1, 3, 5 and 7, and jumpTime
		// 2 moves indices 0, 2, 4 and 6.
		int s = jumpTime % 2;
		for (int i = 0; i < list.Count; i ++) {
			if (i % 2 == s) {
				BaseAvatar avatar = (BaseAvatar)list[i];
				avatar.showJump();
			}
		}
	}
	
	public int show (int type = 0) {
		int heroCount = 0;
		gameObject.SetActive(true);
		for (int i = 1; i <= 8; i ++) {
			BaseAvatar avatar = (BaseAvatar)gameObject.transform.FindChild("Avatar" + i).GetComponent<BaseAvatar>();
			avatar.changeState = BaseAvatar.Action.stand;
			avatar.gameObject.SetActive(false);
		}
		// Slots are filled in the order fightList enumerates, and filling stops once eight heroes
		// are placed.
		if (type == 0) {
			if (Data.hero.fightList != null) {
				heroCount = 0;
				foreach(DictionaryEntry de in Data.hero.fightList) {
					if (heroCount >= 8) {
						break;
					}
					heroCount ++;
					HeroInfo item = (HeroInfo)(de.Value);
					BaseAvatar avatar = (BaseAvatar)gameObject.transform.FindChild("Avatar" + heroCount).GetComponent<BaseAvatar>();
					avatar.show(item.mod);
					avatar.gameObject.SetActive(true);
				}
				grid.Reposition();
			}
			// The first jump comes after 3 seconds and then repeats every 5 seconds until
			// OnDisable.
			InvokeRepeating("showJump", 3f, 5f);
		}else if (Data.hero.fightList != null) {
			heroCount = 0;
			foreach(DictionaryEntry de in Data.hero.fightList) {
				if (heroCount >= 8) {
					break;
				}
				HeroInfo item = (HeroInfo)(de.Value);
				// heroCount goes up only for matching heroes, so the matches fill Avatar1, Avatar2
				// and onward with no gaps.
				if (item.baseInfo.weapon_type == type) {
					heroCount ++;
					BaseAvatar avatar = (BaseAvatar)gameObject.transform.FindChild("Avatar" + heroCount).GetComponent<BaseAvatar>();
					avatar.show(item.mod);
					avatar.gameObject.SetActive(true);
				}
			}
			if (heroCount > 0) {
				grid.Reposition();
			}
		}
		return heroCount;
	}
}
