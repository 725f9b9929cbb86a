/*
 * Animates one war participant: its avatar and name, jumps between positions, two attack styles
 * against another WarPlayerItem, attacks on a LeagueWarStone, a skill glow, and reactions to being
 * hit. Attacks chain through callbacks. The item jumps to the target, plays a head-butt or normal
 * attack with a hit trail, and makes the target react. It then jumps back to its saved home
 * position and calls the caller's callback after 0.1 seconds. Movement uses DOTween, while
 * rotation, scale, colour and shake use NGUI tweens, and the jumping flag blocks a new jump while
 * one is running.
 */
using UnityEngine;
using DG.Tweening;
using System;

public class WarPlayerItem : BaseMonoBehaviour
{
    private Vector3 scaleInit = new Vector3(1, 1, 1);

	public UISpriteAnimation skillLight;
	
	public UISpriteAnimation skillEffect;
	
	public UISpriteAnimation hitTail;

	public GameObject selSign;

	public GameObject killCon;
	
	public BaseAvatar Avatar;
	
	public UILabel heroNameTxt;

	public float jumpHeight = 50f;

	public float jumpUpTime = 0.15f;

	public float jumpDownTime = 0.1f;

	public LeagueWarData.Enemy info;

	/// <summary>
	/// Home position saved on the first attack and used as the return point. A zero value counts as
	/// unset, so in that case it is read again from the transform.
	/// </summary>
	private Vector2 old;

	public Action lightCallback;

	protected TweenPosition jumpUp;

	/// <summary>
	/// Set from the start of showJumpTo until the model lands, and cleared again at the end of
	/// showHeadAttack. While it is set, showJumpTo does nothing, including not calling its
	/// callback.
	/// </summary>
	protected bool jumping = false;

	private TweenPosition tp;

    public void Awake()
    {
        hitTail.gameObject.SetActive(false);
        hide();
    }

	public void OnDestroy()
	{
	}

    /// <summary>
    /// A null entry hides the avatar and name. Otherwise both are shown and the avatar loads the
    /// entry's mod.
    /// </summary>
    public void show(LeagueWarData.Enemy hinfo)
    {
		info = hinfo;

		if(hinfo == null){
			hide();
			return;
		}
		hide(true);

		heroNameTxt.text = HeroConstants.getHeroName(info.role_name,info.quality);
		Avatar.gameObject.SetActive (true);
		Avatar.show (hinfo.mod);
    }

	/// <summary>
	/// Pauses the skill light and sets the avatar and name visibility to show. The selection mark
	/// is cleared in every case.
	/// </summary>
	public void hide(bool show = false)
    {
        skillLight.Pause();

		Avatar.gameObject.SetActive(show);
		heroNameTxt.gameObject.SetActive(show);

		selSign.SetActive (false);
    }
	/// <summary>
	/// Jumps to a point 50 units short of the target on this avatar's facing side. For example, a
	/// target at x 200 while facing right gives a landing at x 150.
	/// </summary>
	public void showAttack(WarPlayerItem atkAvatar,Action callback = null)
	{
		Vector2 far = atkAvatar.transform.localPosition;

		if (old == default(Vector2))
        {
			old = transform.localPosition;
		}
		//显示攻击往左跳，显示被打往右跳
		int hor = (int)Avatar.nowDirect == (int)BaseAvatar.Direct.Right?50:-50;

		showJumpTo(new Vector2(far.x - hor, far.y),() =>
        {
			// Range(0,100) yields 0 to 99, so values 51 to 99 (49 of 100) take the head attack,
			// and the rest take the normal attack.
			if(UnityEngine.Random.Range(0,100) > 50)
            {
				showHeadAttack(()=>{
				
					showTail();
					
					atkAvatar.UnderAttack();
					
                    showJumpTo(old, () =>
                    {
						MovieUtils.delayCall(gameObject,0.1f,()=>
                        {
							//最后回调
							if(callback != null)
								callback();
						});
					});
					
				});
			}
            else
            {
				Avatar.changeState = BaseAvatar.Action.attack;
				
				showTail(()=>{
					
					atkAvatar.UnderAttack();
					
                    showJumpTo(old, () =>
                    {
						MovieUtils.delayCall(gameObject,0.1f,()=>
                        {
							//最后回调
							if(callback != null)
								callback();
						});
					});
					
				});
			}
		});


    }

	//攻击石头 isSkill 是否是战斗技能
	public void showAttack(bool isSkill, LeagueWarStone obj, Action callback = null)
    {
		// Stone targets are fixed spots mirrored about x = 0, picked by object name. Any name
		// other than stone1 goes to the right spot.
		Vector2 far = obj.gameObject.name == "stone1" ? new Vector2(-165, -141) : new Vector2(165, -141);
		
		if (old == default(Vector2)) {
			old = transform.localPosition;
		}

		showJumpTo(far, () => {
			
			Avatar.changeState = BaseAvatar.Action.attack;
			
			showTail(()=>{
				
				obj.UnderAttack(isSkill);
				
				// The callback is scheduled 0.1 seconds after the hit while the jump back runs at
				// the same time, so the caller may continue before the avatar has returned.
				MovieUtils.delayCall(gameObject,0.1f,()=>
                {
					//最后回调
					if(callback != null)
						callback();
				});
				
				showJumpTo(old ,()=>{});
				
			});
			
		});

	}

    /// <summary>
    /// The callback is stored at once, before the 0.2 second delay, and delayShowSkill calls it
    /// when the light animation ends. A second call within the delay replaces it for both pending
    /// invokes.
    /// </summary>
    public void showSkillLight(Action lightback)
    {
        Invoke("delayShowSkill", .2f);
        lightCallback = lightback;
    }

    private void delayShowSkill()
    {
        skillLight.gameObject.SetActive(true);
        skillLight.ResetToBeginning();
		skillLight.Play();
        // Old listeners are cleared so only this callback fires.
        skillLight.onFinished.Clear();
		//执行缩小动画，然后在缩小动画里执行回调
        EventDelegate.Add(skillLight.onFinished, delegate()
        {
            lightCallback();
        }, true);

        // Meanwhile the item scales to twice its size over 0.2 seconds, then after a 1 second
        // pause shrinks back to scaleInit over 0.2 seconds.
        TweenScale ts = MovieUtils.getComponent<TweenScale>(gameObject);
        ts.duration = 0.2f;
        ts.from = scaleInit;
        ts.delay = 0f;
        ts.to = new Vector2(2 * scaleInit.x, 2 * scaleInit.y);
        ts.ResetToBeginning();
        ts.PlayForward();
        ts.onFinished.Clear();
        EventDelegate.Add(ts.onFinished, delegate()
        {
            ts.duration = 0.2f;
            ts.from = ts.to;
            ts.delay = 1f;
            ts.to = scaleInit;
            ts.ResetToBeginning();
            ts.PlayForward();
        }, true);
    }
    /// <summary>
    /// 移动, 使用DOTween替代tween前缀脚本
    /// </summary>
	public void showJumpTo(Vector2 jumpTo = default(Vector2), Action callback = null)
    {
		// The root moves to jumpTo over jumpUpTime while the model rises jumpHeight and falls
		// back. A full jump takes jumpUpTime + jumpDownTime, which is 0.25 seconds with the
		// defaults.
		if(jumping) return;
		if(jumpUp == null)
        {
			jumpUp = Avatar.model.GetComponent<TweenPosition>();
		}
		transform.DOLocalMove(jumpTo,jumpUpTime,false);

		Avatar.model.transform.DOLocalMoveY(jumpHeight,jumpUpTime,false).OnComplete(()=>{
			Avatar.model.transform.DOLocalMoveY(0,jumpDownTime,false).OnComplete(()=>
			{
				jumping = false;

				// The model's local position is zeroed only after the callback has run.
				if(callback!=null)callback();
				Avatar.model.transform.localPosition = Vector2.zero;
			});
		});

		jumping = true;
		
		if(Avatar.shadow != null)
        {
			TweenScale shadowScale = Avatar.shadow.GetComponent<TweenScale>();
			shadowScale.ResetToBeginning();
			shadowScale.enabled = true;
			shadowScale.PlayForward();
		}

    }

	/// <summary>
	/// Rotation and scale start jumpUpTime - 0.08 seconds in (0.07 with defaults) and last
	/// jumpDownTime. The model tips 90 degrees and grows to 1.2, then both ease back over 0.08
	/// seconds before the callback.
	/// </summary>
	public void showHeadAttack(Action callback)
    {
		Avatar.showJump();
		
		TweenRotation tr = MovieUtils.getComponent<TweenRotation>(Avatar.model.gameObject);
		
		Avatar.State = BaseAvatar.Action.stand;
		
		tr.delay = jumpUpTime - 0.08f;
		tr.duration = jumpDownTime;
		tr.style = UITweener.Style.Once;
		tr.from = new Vector3(0,0,0);
		
		// dir is -1 when facing right and 1 otherwise. It signs both the rotation and the x scale,
		// so the x scale is negative when facing right.
		int dir = Avatar.nowDirect == BaseAvatar.Direct.Right ? -1 : 1;

		tr.to = new Vector3(0,0,90 * dir);
		tr.enabled = true;
		tr.ResetToBeginning();
		tr.PlayForward();

		TweenScale ts = MovieUtils.getComponent<TweenScale>(Avatar.model.gameObject);
		
		ts.delay = jumpUpTime - 0.08f;
		ts.duration = jumpDownTime;
		ts.from = new Vector3(1 * dir, 1);
		ts.to = new Vector3(1.2f * dir, 1.2f);
		ts.ResetToBeginning();
		ts.PlayForward();

		//执行缩小动画，然后在缩小动画里执行回调
		EventDelegate.Add(tr.onFinished, delegate()
        {
			tr.delay = 0;
			tr.duration = 0.08f;
			tr.style = UITweener.Style.Once;
			tr.from = tr.to;
			tr.to = new Vector3(0,0,0);
			
			tr.ResetToBeginning();
			tr.PlayForward();
			
			ts.delay = 0f;
			ts.duration = tr.duration;
			ts.from = new Vector3(1.2f * dir, 1.2f);
			ts.to = new Vector3(1 * dir, 1);
			ts.ResetToBeginning();
			ts.PlayForward();
			
			EventDelegate.Add(tr.onFinished, delegate()
			                  {
				jumping = false;
				if(callback!=null)
                {
					callback();
					// Cleared after the call so it runs at most once.
					callback = null;
				}
			},true);
			
		},true);
	}
	
	/// <summary>
	/// About half the time a wind effect plays, with killCon moved under this item's parent at 1.5
	/// scale. The model is tinted red, tweened for 0.5 seconds, and reset to white at the end.
	/// Unless isDead is true, the item also shakes around its current position.
	/// </summary>
	public void UnderAttack(bool isDead = false)
    {
        //显示技能特效
		string skillName = string.Empty;
		if(UnityEngine.Random.Range(0,100) > 50){
			skillName = "wind";
		}

		if(!string.IsNullOrEmpty(skillName))
        {
			killCon.transform.parent = transform.parent.transform;
			killCon.transform.localScale = new Vector3(1.5f,1.5f);

            skillEffect.gameObject.SetActive(true);
            Res.showSkillEffect(skillEffect, skillName);
            EventDelegate.Set(skillEffect.onFinished, delegate()
            {
                skillEffect.gameObject.SetActive(false);
            });
        }
		Avatar.model.color = new Color(1, 0, 0, 1);
        TweenColor tc = TweenColor.Begin(Avatar.model.gameObject, 0.5f, new Color(1, 0, 0, 1));
        tc.ResetToBeginning();
        tc.PlayForward();

		EventDelegate.Add(tc.onFinished, delegate()
        {
			Avatar.model.color = new Color(1, 1, 1, 1);
		});
		
		if(!isDead)
        {
			Vector2 far = transform.localPosition;
			shake(5, far);
		}
	}
	
	/// <summary>
	/// Plays count + 1 random offsets around init, each lasting duration, with x from -gap/2 up to
	/// gap/2 - 1 and y from -gap up to gap - 1. For example, shake(5, p) plays six offsets, then
	/// with backInit one more tween back to init, and finally calls shakeBack.
	/// </summary>
	private void shake(int count,Vector2 init,int gap = 20,float duration = 0.08f,bool backInit = true,Action shakeBack = null)
    {
		if(tp == null)
			tp = MovieUtils.getComponent<TweenPosition>(gameObject);
		
		tp.ignoreTimeScale = false;
		tp.duration = duration;
		// With backInit every step starts from init, otherwise from the current position.
		tp.from = backInit ? (Vector3)init : transform.localPosition;
		tp.delay = 0;
		tp.to = new Vector3(init.x + UnityEngine.Random.Range(-gap/2,gap/2),init.y + UnityEngine.Random.Range(-gap,gap));
		
		tp.ResetToBeginning();
		tp.PlayForward();

		if(count <= 0)
        {
			EventDelegate.Add(tp.onFinished, delegate()
            {
				if(backInit)
					
				{
					tp.duration = duration;
					tp.from = tp.to;
					tp.delay = 0;
					tp.to = init;
					
					tp.ResetToBeginning();
					tp.PlayForward();
				}
				
				if(shakeBack != null)
					shakeBack();
				
			},true);
		}
        else
        {
			EventDelegate.Add(tp.onFinished, delegate()
            {
				count--;
				shake(count,init,gap,duration,backInit,shakeBack);
			},true);
		}
	}

	/// <summary>
	/// The trail is mirrored and placed at x -50 when facing right, or +50 otherwise, 50 units up.
	/// EventDelegate.Set replaces any earlier finish handler, so only this callback runs.
	/// </summary>
	private void showTail(Action callback = null)
    {
		hitTail.gameObject.transform.localScale = Avatar.nowDirect == BaseAvatar.Direct.Right ? new Vector3(-1, 1,1) : new Vector3(1, 1,1);
        hitTail.gameObject.SetActive(true);
		
		if(Avatar.nowDirect == BaseAvatar.Direct.Right){
			hitTail.gameObject.transform.localPosition = new Vector2(-50,50);
		}else{
			hitTail.gameObject.transform.localPosition = new Vector2(50,50);
		}
		
        hitTail.ResetToBeginning();
        hitTail.Play();

		EventDelegate.Set(hitTail.onFinished, delegate()
        {
			if(callback != null) callback();
		});
    }


}
