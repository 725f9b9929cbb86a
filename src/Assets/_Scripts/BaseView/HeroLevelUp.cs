/*
 * Plays a level-up banner for each hero in a queue, one after another. show keeps the list, starts
 * the first entry and drops it from the list. When a banner finishes fading, callback takes the
 * next entry the same way, until the list is empty. Each banner slides in, fades out, and plays a
 * sign that scales up, rises and fades. Tweens are fetched through MovieUtils.getComponent and
 * reused between runs.
 */
using System;
using System.Collections;
using UnityEngine;


public class HeroLevelUp : BaseMonoBehaviour
{

	public GameObject levelUpSign;

	public UISpriteAnimation levelUpEffect;

	public UILabel nameTxt;

	public BaseAvatar avatar;

	/// <summary>
	/// Horizontal start and end of the slide-in; y is kept as it is.
	/// </summary>
	const float fromX = -400;
	const float toX = -242;
	
	private ArrayList list;
	void Awake ()
	{
		
	}


	void OnEnable ()
	{
		
	}

	void OnDisable ()
	{

	}

	public void show (ArrayList showList)
	{
		list = showList;
		if (showList == null || showList.Count == 0) {
			// An empty or null list shows nothing.
			return;
		}
		HeroInfo heroInfo = ((HeroInfo)list [0]);
		main.adventrue.showHeroLevelUp (heroInfo.pid);
		this.showMovie (heroInfo, new System.Action (callback));
		// showMovie only schedules tweens, so the entry is removed before its callback can run and
		// read the list again.
		list.RemoveAt (0);
		
	}

	private void callback ()
	{
		if (list.Count > 0) {
			HeroInfo heroInfo = ((HeroInfo)list [0]);
			main.adventrue.showHeroLevelUp (heroInfo.pid);
			this.showMovie (heroInfo, new System.Action (callback));
			list.RemoveAt (0);
		}
	}
	


	private void showMovie (HeroInfo info, System.Action callback)
	{

		// If a banner is already on screen, this returns without playing anything or scheduling
		// callback.
		if (gameObject.activeSelf) {
			return;
		}

		// master == 1 marks the player's own hero, which uses the role's icon and name instead of
		// the hero's base data.
		string picture = info.master == 1 ? Data.role.icon : info.baseInfo.model;

		avatar.show (picture);
		nameTxt.text = info.master == 1 ? HeroConstants.getHeroName (Data.role.role_name, Data.role.quality) : HeroConstants.getHeroName (info.baseInfo);
		this.gameObject.SetActive (true);
		
		this.levelUpEffect.gameObject.SetActive (false);
		this.levelUpSign.SetActive (false);


		//移动
		this.gameObject.transform.localPosition = new Vector3 (fromX, base.transform.localPosition.y);
		TweenPosition tweenPos = MovieUtils.getComponent<TweenPosition> (this.gameObject);
		tweenPos.method = UITweener.Method.EaseOut;
		tweenPos.duration = 0.3f;
		tweenPos.from = this.gameObject.transform.localPosition;
		
		tweenPos.delay = 0.0f;
		tweenPos.to = new Vector3 (toX, base.transform.localPosition.y);
		tweenPos.ResetToBeginning ();
		tweenPos.PlayForward ();
		
		// Handlers are cleared before adding one, because the reused tween would otherwise keep
		// the handlers of earlier runs.
		tweenPos.onFinished.Clear ();
		EventDelegate.Add (tweenPos.onFinished, delegate {
			
			//消失
			TweenAlpha ta = MovieUtils.getComponent<TweenAlpha> (this.gameObject);
			ta.duration = 0.5f;
			ta.from = 1f;
				
			// The fade waits 1.2 seconds and then runs for 0.5 seconds, so the banner hides about
			// 1.7 seconds after the slide ends.
			ta.delay = 1.2f;
			ta.to = 0f;
			ta.ResetToBeginning ();
			ta.PlayForward ();
				
			ta.onFinished.Clear ();
			EventDelegate.Add (ta.onFinished, delegate {
					
				ta.ResetToBeginning ();
				// The banner is hidden before callback runs, so the next showMovie passes the
				// activeSelf check.
				this.gameObject.SetActive (false);
				this.levelUpEffect.gameObject.SetActive (false);
				if (callback != null) {
					callback.Invoke ();
				}
			});


			this.levelUpEffect.gameObject.SetActive (true);
			this.levelUpEffect.ResetToBeginning ();
			this.levelUpEffect.Play ();

			this.levelUpSign.SetActive (true);
			//升级牌
			//			 放大
			TweenScale ts = MovieUtils.getComponent<TweenScale> (this.levelUpSign);
			ts.method = UITweener.Method.EaseOut;
			ts.onFinished.Clear ();
				
			ts.duration = 0.15f;
			ts.from = new Vector3 (0f, 0f);
			// The sign scales from 0 to 1 between 0.3 and 0.45 seconds. Its fade-in starts at 0.15
			// seconds, because its delay is ts.duration, and lasts 0.1 seconds.
			ts.delay = 0.3f;
			ts.to = new Vector3 (1f, 1f);
			ts.ResetToBeginning ();
			ts.PlayForward ();
				
			//	出现
			TweenAlpha ta2 = MovieUtils.getComponent<TweenAlpha> (this.levelUpSign);
			ta2.duration = 0.1f;
			ta2.from = 0f;
			ta2.delay = ts.duration;
			ta2.to = 1f;
			ta2.ResetToBeginning ();
			ta2.PlayForward ();
				
			// 升级牌方大以后开始移动
			EventDelegate.Add (ts.onFinished, delegate {

				//	位移
				TweenPosition tp2 = MovieUtils.getComponent<TweenPosition> (this.levelUpSign);
						  		
				tp2.method = UITweener.Method.EaseOut;
				tp2.onFinished.Clear ();
				tp2.duration = 0.6f;
				tp2.from = new Vector3 (this.levelUpSign.transform.localPosition.x, 35);

				tp2.delay = 0.0f;
				// The sign rises from y = 35 to y = 70 over 0.6 seconds while fading out.
				tp2.to = new Vector3 (this.levelUpSign.transform.localPosition.x, 70);
						  		
				tp2.ResetToBeginning ();
				tp2.PlayForward ();
						  	
				//	消失
				ta2 = MovieUtils.getComponent<TweenAlpha> (this.levelUpSign);
				ta2.duration = 0.5f;
				ta2.from = 1f;
					
				ta2.delay = 0.1f;
				ta2.to = 0f;
				ta2.ResetToBeginning ();
				ta2.PlayForward ();

				EventDelegate.Add (tp2.onFinished, delegate {
					// The sign is put back at y = 35 so that the next run starts from the same
					// place.
					this.levelUpSign.transform.localPosition = tp2.from;
					this.levelUpSign.gameObject.SetActive (false);
				});

			});
			
		});
	}

}
