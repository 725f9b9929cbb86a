/*
 * Plays a hit reaction on a stone sprite: a random effect from a configured list, a red tint that
 * returns to white, and a shake. Awake splits two comma-separated settings into attack and
 * clutch-attack effect lists, and UnderAttack picks one list by isAtk.
 */
using System.Collections;
using UnityEngine;

public class LeagueWarStone : BaseMonoBehaviour
{
		public UISpriteAnimation skillEffect;
		public GameObject killCon;
		public UISprite stone;
		private Vector3 init;
		/// <summary>
		/// Static, so they are shared by every stone, and each Awake rebuilds them.
		/// </summary>
		static ArrayList attackList, skillList;
    
		private void Awake ()
		{
				attackList = new ArrayList ();
				skillList = new ArrayList ();
				CacheWrap<Skill_info> SkillWrap = Cache.SkillInfo;
				setting_info attSetting = (setting_info)Cache.SettingInfo ["league_attack_movie"];
				setting_info skillSetting = (setting_info)Cache.SettingInfo ["league_clutch_attack_movie"];
				string[] attackMovies = StringUtil.Split (attSetting.value, ",");
				string[] skillMovies = StringUtil.Split (skillSetting.value, ",");
				for (int i = 0; i < attackMovies.Length; i++) {
						attackList.Add (attackMovies [i]);
				}
				for (int i = 0; i < skillMovies.Length; i++) {
						skillList.Add (skillMovies [i]);
				}
				// Rest position for the shake, so the stone always returns to where it started.
				init = this.transform.localPosition;
		}

		public void UnderAttack (bool isAtk)
		{
				ArrayList resList = isAtk ? attackList : skillList;
				// Random.Range on ints excludes its upper bound, so with 3 entries only index 0 or
				// 1 is picked; a single-entry list gives Range(0,0), which returns 0.
				string curEffect = (string)resList [(UnityEngine.Random.Range (0, resList.Count - 1))];
				if (!string.IsNullOrEmpty (curEffect)) {
						// The effect container is moved up to the stone's parent and scaled 1.5
						// times.
						killCon.transform.parent = this.transform.parent.transform;
						killCon.transform.localScale = new Vector3 (1.5f, 1.5f);
						skillEffect.gameObject.SetActive (true);
						Res.showSkillEffect (skillEffect, curEffect, false);
						// Set replaces any earlier finish handler, so repeated hits do not stack
						// handlers on the effect.
						EventDelegate.Set (skillEffect.onFinished, delegate() {
								skillEffect.gameObject.SetActive (false);
						}
						);
				}

				stone.color = new Color (1, 0, 0, 1);
				TweenColor colorTween = TweenColor.Begin (stone.gameObject, 0.5F, new Color (1, 0, 0, 1));
				colorTween.ResetToBeginning ();
				colorTween.PlayForward ();
				// Add keeps earlier handlers, so each hit adds another reset to white.
				EventDelegate.Add (colorTween.onFinished, delegate() {
						stone.color = new Color (1, 1, 1, 1);
				}
				);

				MovieUtils.shake (this.gameObject, 3, init, 20, 0.08f, true);
		}
}
