 /*
  * Animates a battle character with tweens. Most movement methods reuse one shared TweenPosition,
  * tp: each one overwrites its from, to, delay and duration and chains the next stage through a
  * one-shot onFinished handler. Several methods start from tp.to, so they rely on the last
  * movement having ended there. Jump height and timing fields, State and changeDirect are shared
  * with the base avatar, and methods overwrite them before each jump. HP is tracked here and
  * drives the health bar and the death animation.
  */
 using System;
using UnityEngine;

public class SuperAvatar : BaseAvatar {

	public UILabel talkTxt;
	public GameObject talkBg;
	public UISpriteAnimation skillLight;
	public UISpriteAnimation skillEffect;
	public UISpriteAnimation hitTail;
	public UISprite hpLine;
	public float hp = 0;
	private float hpMax = 0;
	public Vector3 standInit;
	/// <summary>
	/// Created lazily by whichever movement method runs first, then shared by all later position
	/// tweens on this object.
	/// </summary>
	private TweenPosition tp;
	const float downTime = 0.5f;
	const float walkTime = 1.5f; 
	const float initX = 400f;
	const float jumpX = 60f;

	public void OnEnable(){
		hitTail.gameObject.SetActive(false);
	}

	/// <summary>
	/// Sets hp to 100, and showHP(0) redraws the bar without changing hp.
	/// </summary>
	public void initHero(){
		hpMax = 100;
		hp = hpMax;
		showHP(0);
		hpLine.gameObject.SetActive(true);
	}

	public bool dead{
		get {
			return hp<=0;
		}
	}

	public void initPosition(Vector3 pos){
		standInit = pos;
		this.transform.localPosition = pos;
	}

	/// <summary>
	/// Adds redHp, so damage is passed as a negative value, then clamps hp at 0 and sets the bar
	/// fill to hp/hpMax. For example, hp 100 with -30 gives 70 and a fill of 0.7. Reaching 0 starts
	/// the death animation and hides the bar.
	/// </summary>
	public void showHP(float redHp){
		this.hp += redHp;
		this.hp = this.hp<0?0:this.hp;
		hpLine.fillAmount = this.hp/this.hpMax;
		if(this.hp<=0){
			showDead();
			hpLine.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Plays several chained stages. First the character hops from from to to, tilting 90 degrees
	/// toward dir from 0.1s before the top of the jump. Next it slides 50 units (positive when
	/// left) with a small double hop. It then holds the tilt for 0.5s, and finally makes a 90-high
	/// jump back upright. callback runs when that last jump ends.
	/// </summary>
	public void showFallDown(Vector2 from,Vector2 to,bool left, System.Action callback){
		
		jumpHeight = jumpX;
		jumpUpTime = 0.2f;
		jumpDownTime = 0.15f;
		int dir = left?-1:1;
		TweenRotation tr = model.gameObject.GetComponent<TweenRotation>()?? model.gameObject.AddComponent<TweenRotation>();
		State = Action.stand;
		tr.delay = jumpUpTime-0.1f;
		tr.duration = jumpDownTime;
		tr.style = UITweener.Style.Once;

		tr.from = new Vector3(0, 0, 0);
		tr.to = new Vector3(0, 0, 90*dir);
		tr.enabled = true;
		tr.ResetToBeginning();
		tr.PlayForward();

		if(tp == null)
			tp = this.gameObject.GetComponent<TweenPosition>()?? this.gameObject.AddComponent<TweenPosition>();

		tp.duration = jumpUpTime;
		tp.from = from;
		tp.delay = 0;
		tp.to = to;
		tp.ResetToBeginning();
		tp.PlayForward();

		showJump(Vector2.zero, new Vector2(0, -15), ()=>{
			float width = -50f;
			if(left){
				width = width * -1;
			}
			Vector3 init = this.transform.localPosition;
			tp.duration = 0.4f;
			tp.from = (Vector3)init;
			tp.delay = 0;
			tp.to = new Vector2(this.transform.localPosition.x+width, this.transform.localPosition.y);
			tp.enabled = true;
			tp.ResetToBeginning();
			tp.PlayForward();

			showSmallJump(()=>{

				// from and to are equal, so this pass only holds the tilted pose for the 0.5s
				// delay before its onFinished fires.
				tr.delay = 0.5f;
				tr.duration = 0.3f;
				tr.style = UITweener.Style.Once;
				tr.from = new Vector3(0, 0, 90*dir);
				tr.to = new Vector3(0, 0, 90*dir);
				tr.ResetToBeginning();
				tr.PlayForward();
				EventDelegate.Add(tr.onFinished, delegate() {
					jumpHeight = 90f;
					jumpUpTime = 0.15f;
					jumpDownTime = 0.1f;

					showJump(new Vector2(0, -15), Vector2.zero,  callback);

					tr.delay = 0;
					tr.duration = 0.2f;
					tr.style = UITweener.Style.Once;
					tr.from = tr.to;
					tr.to = new Vector3(0, 0, 0);
					tr.ResetToBeginning();
					tr.PlayForward();
				},true);

			});
		});
	}

	/// <summary>
	/// Two hops at the same offset; the second uses half the height, 8 then 4.
	/// </summary>
	void showSmallJump(System.Action callback){
		jumpHeight = 8;
		jumpUpTime = 0.15f;
		jumpDownTime = 0.05f;

		showJump(new Vector2(0, -15), new Vector2(0, -15), ()=>{
			jumpHeight = jumpHeight/2;
			showJump(new Vector2(0, -15), new Vector2(0, -15),  callback);
		});
	}

	/// <summary>
	/// Walks from the outer start (initX, or fromX when non-zero) to the inner point (55, or toX
	/// when non-zero), mirrored to negative x when left, then falls. With fallWidth 0 it lands at
	/// the mirror of the inner point; otherwise it lands at inner point plus fallWidth. For
	/// example, left with defaults walks -400 to -55 and lands at 55.
	/// </summary>
	public void showMoveFallDown(float delay,bool left,float fromY, System.Action callback, float runTime=0,float fromX=0,float toX=0, float fallWidth=0){
		if(tp == null)
			tp = this.gameObject.GetComponent<TweenPosition>()?? this.gameObject.AddComponent<TweenPosition>();
		tp.ignoreTimeScale = false;

		float initNow = fromX==0?initX:fromX;

		float jumpXNow = toX==0?55f:toX;

		if(left){
			initNow = initNow * -1;
			jumpXNow = jumpXNow * -1;
			changeDirect = Direct.Right;
		}
		else{
			changeDirect = Direct.Left;
		}
		Vector3 init = new Vector2(initNow, fromY);
		tp.duration = runTime==0?walkTime:runTime;
		tp.from = init;
		tp.delay = delay;
		tp.to = new Vector2(jumpXNow, init.y);
		tp.enabled = true;
		tp.ResetToBeginning();
		tp.PlayForward();

		State = Action.walk;

		EventDelegate.Add(tp.onFinished,delegate() {

			float fallWidthNow = fallWidth ==0?-jumpXNow:jumpXNow+fallWidth;
			showFallDown(tp.to,new Vector2(fallWidthNow , init.y), left, ()=>{
				if(callback != null){
					callback();
				}
			});
		},true);
	}

	/// <summary>
	/// Walks from tp.to, which is taken as the current position, to the opposite side. When left,
	/// the start value is -400 and the target is 400.
	/// </summary>
	public void showOutScreen(bool left, float fromY, System.Action callback){
		tp = tp ?? MovieUtils.getComponent<TweenPosition>(this.gameObject);

		float initNow = initX;
		if(left){
			initNow = initNow * -1;
			changeDirect = Direct.Right;
		}
		else{
			changeDirect = Direct.Left;
		}
		Vector3 init = new Vector2(initNow, fromY);

		State = Action.walk;

		tp.duration = walkTime;
		tp.from = tp.to;
		tp.delay = 0;	
		tp.to = new Vector2(-initNow, init.y);
		tp.ResetToBeginning();
		tp.PlayForward();

		EventDelegate.Add(tp.onFinished,delegate() {
			if(callback != null){
				callback();
			}
		},true);
	}

	/// <summary>
	/// Moves from tp.to to -60 when left or to 60 otherwise, over 0.3s, then sets State back to
	/// stand.
	/// </summary>
	public void showMoveToStone(bool left,float fromY, System.Action callback){
		tp = tp ?? MovieUtils.getComponent<TweenPosition>(this.gameObject);

		tp.ignoreTimeScale = false;

		float jumpXNow = jumpX;
		if(left){
			changeDirect = Direct.Right;

		}
		else{
			changeDirect = Direct.Left;
			jumpXNow = jumpXNow * -1;
		}
		Vector3 init = new Vector2(jumpXNow, fromY);
		State = Action.walk;

		tp.duration = 0.3f;
		tp.from = tp.to;
		tp.delay = 0;
		tp.to = new Vector2(-jumpXNow, init.y);
		tp.ResetToBeginning();
		tp.PlayForward();

		EventDelegate.Add(tp.onFinished,delegate() {
			State = Action.stand;
			if(callback != null){
				callback();
			}
		},true);
	}

	/// <summary>
	/// Starts initX minus toX away and walks to toX. For example, toX 100 starts at 300, or at -300
	/// when left.
	/// </summary>
	public void showEnterScreen(bool left,int toX,float fromY, System.Action callback,float runTime=0){
		tp = tp ?? MovieUtils.getComponent<TweenPosition>(this.gameObject);

		float initNow = initX - toX;
		if(left){
			initNow = initNow * -1;
			changeDirect = Direct.Right;
		}
		else{
			changeDirect = Direct.Left;
		}

		Vector3 init = new Vector2(initNow, fromY);

		State = Action.walk;
		tp.duration = runTime ==0?walkTime:runTime;
		tp.from = init;
		tp.delay = 0;
		tp.to = new Vector2(toX, init.y);
		tp.ResetToBeginning();
		tp.PlayForward();
		EventDelegate.Add(tp.onFinished,delegate() {
			State = Action.stand;
			if(callback != null){
				callback();
			}
		},true);
	}

	/// <summary>
	/// Runs three legs in sequence. The character walks from ±400 to ±60 over walkTime, jumps
	/// across to the mirrored point over jumpUpTime while showJump animates the height, then walks
	/// out to the mirrored edge. Each leg's handler adds the next leg's handler to the same tween.
	/// </summary>
	public void jumpStone(float delay,bool left,float fromY, System.Action callback){
		tp = tp ?? MovieUtils.getComponent<TweenPosition>(this.gameObject);

		tp.ignoreTimeScale = false;

		float initNow = initX;
		float jumpXNow = jumpX;
		if(left){
			initNow = initNow * -1;
			jumpXNow = jumpXNow * -1;
			changeDirect = Direct.Right;
		}
		else{
			changeDirect = Direct.Left;
		}
		Vector3 init = new Vector2(initNow, fromY);

		tp.duration = walkTime;
		tp.from = init;
		tp.delay = delay;
		tp.to = new Vector2(jumpXNow, init.y);
		tp.enabled = true;
		tp.ResetToBeginning();
		tp.PlayForward();

		State = Action.walk;

		EventDelegate.Add(tp.onFinished,delegate() {

			jumpHeight = 65f;
			jumpUpTime = 0.3f;
			jumpDownTime = 0.2f;
			showJump(Vector2.zero,Vector2.zero);

			tp.duration = jumpUpTime;
			tp.from = tp.to;
			tp.delay = 0;
			tp.to = new Vector2(-jumpXNow, init.y);
			tp.ResetToBeginning();
			tp.PlayForward();

			EventDelegate.Add(tp.onFinished,delegate() {

				tp.duration = walkTime;
				tp.from = tp.to;
				tp.delay = 0;
				tp.to = new Vector2(-initNow, init.y);
				tp.ResetToBeginning();
				tp.PlayForward();
				EventDelegate.Add(tp.onFinished,delegate() {
					if(callback != null){
						callback();
					}
				},true);
			},true);

		},true);
	}

	/// <summary>
	/// The bubble fades in over 0.35s after delay while scaling from 0.1 to 1 with no delay. The
	/// text is filled only after the fade-in, stays for showTime, then fades out over 0.2s. After
	/// that the bubble is deactivated and callback runs. For left, the label's x scale is set to
	/// -1.
	/// </summary>
	public void showTalkMsg(string msg,bool left, System.Action callback,float showTime=3f,float delay=0f){
		talkBg.SetActive(true);
		talkTxt.transform.localScale = (left)?new Vector2(-1,1):new Vector2(1,1);
		talkTxt.text = string.Empty;

		hideEmotion();

		TweenAlpha ta = MovieUtils.getComponent<TweenAlpha>(talkBg);
		ta.duration = 0.35f;
		ta.from = 0;
		ta.delay = delay;
		ta.to = 1;
		ta.ResetToBeginning();
		ta.PlayForward();

		TweenScale ts = MovieUtils.getComponent<TweenScale>(talkBg);
		ts.duration = ta.duration;
		ts.from = new Vector3(0.1f, 0.1f);
		ts.delay = 0;	
		ts.to = new Vector3(1, 1);
		ts.ResetToBeginning();
		ts.PlayForward();

		EventDelegate.Add(ta.onFinished,delegate() {
			talkTxt.text = msg;
			ta.duration = 0.2f;
			ta.from = 1;
			ta.delay = showTime;
			ta.to = 0;
			ta.ResetToBeginning();
			ta.PlayForward();

			EventDelegate.Add(ta.onFinished,delegate() {
				talkBg.SetActive(false);
				if(callback != null){
					callback();
				}
			},true);
		},true);
	}

	/// <summary>
	/// Flips the facing, waits delayTime, then repeats while count is above zero. The default count
	/// of 2 gives three flips, and callback runs after the last wait.
	/// </summary>
	public void lookLeftAndRight(System.Action callback,int count = 2, float delayTime = 0.7f){
		changeDirect = cDirect == Direct.Right?Direct.Left:Direct.Right;
		changeState = Action.stand;
		MovieUtils.delayCall(gameObject, delayTime, delegate() {
			if(count>0){
				count --;
				lookLeftAndRight(callback,count,delayTime);
			}
			else{
				if(callback != null){
					callback();
				}
			}
		});
	}

	/// <summary>
	/// The effect is moved under the avatar's parent, so the avatar's own position tweens do not
	/// carry it; OnDestroy destroys it for that reason. A null or empty skill skips the effect.
	/// Shaking is skipped when isDead is set.
	/// </summary>
	public void UnderAttack(string skill = "boow",bool isDead = false){
		skillEffect.transform.parent = this.transform.parent.transform;
		if((!String.IsNullOrEmpty(skill))){
			skillEffect.gameObject.SetActive(true);
			Res.showSkillEffect(skillEffect,skill);
			EventDelegate.Set (skillEffect.onFinished, delegate() {
				skillEffect.gameObject.SetActive(false);
			});
		}

		model.color = new Color(1, 0, 0, 1);

		TweenColor tc = TweenColor.Begin(model.gameObject, 0.5f, new Color(1, 0, 0, 1));
		tc.ResetToBeginning();
		tc.PlayForward();


		EventDelegate.Add (tc.onFinished, delegate() {
			model.color = new Color(1, 1, 1, 1);
		});

		if (!isDead) {
			Vector2 init = this.transform.localPosition;
			shake(5, init, 20, 0.08f, true, null);
		}

	}

	/// <summary>
	/// Each leg tweens to a random offset around init: within -gap/2..gap/2-1 in x and -gap..gap-1
	/// in y, because integer Random.Range excludes the top. A count of 5 gives six random legs.
	/// backInit then adds a final leg back to init, and after that shakeBack runs.
	/// </summary>
	void shake(int count,Vector2 init,int gap=20, float duration=0.08f,bool backInit=true,System.Action shakeBack =null){
		if (tp == null) {
			tp = MovieUtils.getComponent<TweenPosition>(this.gameObject);
		}
		tp.ignoreTimeScale = false;
		tp.duration = duration;
		tp.from = backInit ? (Vector3)init : this.transform.localPosition;
		tp.delay = 0;	
		tp.to = new Vector3(init.x+UnityEngine.Random.Range(-gap/2,gap/2), init.y+ UnityEngine.Random.Range(-gap,gap));
		tp.ResetToBeginning();
		tp.PlayForward();
		if(count <=0){
			EventDelegate.Add(tp.onFinished,delegate() {
				if (backInit) {
					tp.duration = duration;
					tp.from = tp.to;
					tp.delay = 0;	
					tp.to = init;
					tp.ResetToBeginning();
					tp.PlayForward();
				}
				if(shakeBack!=null){
					shakeBack();
				}
			},true);
		}
		else{
			EventDelegate.Add(tp.onFinished,delegate() {
				count --;
				shake(count, init,gap,duration, backInit,shakeBack);
			},true);
		}
	}

	/// <summary>
	/// Hides the shadow and spins the model in a loop while flying off. Set replaces every pending
	/// tp.onFinished handler with an empty one, so chained movement callbacks no longer fire. The
	/// flight covers 600 to 750 in x, moving left when facing Right and right otherwise, and rises
	/// 400 to 499 in y over 0.6 to 0.8s.
	/// </summary>
	public void showDead(){
		this.shadow.gameObject.SetActive(false);
		model.color = new Color(1, 1, 1, 1);
		TweenRotation tr = TweenRotation.Begin(model.gameObject, 0.3f, Quaternion.identity);
		tr.delay = UnityEngine.Random.Range(0.2f, 0.01f);
		tr.style = UITweener.Style.Loop;

		tp = this.GetComponent<TweenPosition>();
		EventDelegate.Set(tp.onFinished,delegate() {
		});
		tp.duration = UnityEngine.Random.Range(0.6f, 0.8f);
		tp.from = this.transform.localPosition;
		tp.delay = tr.delay;	
		float offsetX = UnityEngine.Random.Range(400,500)*walkTime;
		if (nowDirect == Direct.Right) {
			tr.from = new Vector3(0, 0, 0);
			tr.to = new Vector3(0, 0, 360f);
			tp.to = new Vector2(tp.from.x-offsetX, tp.from.y+UnityEngine.Random.Range(400,500));

		}else {
			tr.to = new Vector3(0, 0, 0);
			tr.from = new Vector3(0, 0, -360f);
			tp.to = new Vector2(tp.from.x+offsetX, tp.from.y+UnityEngine.Random.Range(400,500));
		}
		tr.ResetToBeginning();
		tr.PlayForward();

		tp.ResetToBeginning();
		tp.PlayForward();
	}

	/// <summary>
	/// Set replaces earlier finish handlers, so only the latest callback is kept.
	/// </summary>
	public void showSkillLight(System.Action callback){
		skillLight.gameObject.SetActive(true);
		skillLight.ResetToBeginning();
		skillLight.Play();
		EventDelegate.Set (skillLight.onFinished, delegate() {
			if(callback != null){
				callback();
			}
		});
	}

	/// <summary>
	/// The tail effect and the base attack play together, and callback waits only for the tail
	/// animation.
	/// </summary>
	public void showNormalAttack(System.Action callback){
		showTail(()=>{
			if(callback!= null){
				callback();
			}
		});
		showAttack(null);
	}

	/// <summary>
	/// Jumps, and from 0.1s before the top of the jump tilts the model 90 degrees and grows it to
	/// 1.2 scale. The signs come from the facing: dir is -1 when facing Right, which also mirrors
	/// the x scale. Tilt and scale then return over 0.1s, jumping is cleared and callback runs
	/// once.
	/// </summary>
	public void showHeadAttack(System.Action callback){
		showJump(Vector2.zero,Vector2.zero);
		TweenRotation tr = MovieUtils.getComponent<TweenRotation>(model.gameObject);
		State = Action.stand;
		tr.delay = jumpUpTime-0.1f;
		tr.duration = jumpDownTime;
		tr.style = UITweener.Style.Once;

		tr.from = new Vector3(0, 0, 0);

		int dir = nowDirect == Direct.Right?-1:1;
		tr.to = new Vector3(0, 0, 90*dir);

		tr.enabled = true;
		tr.ResetToBeginning();
		tr.PlayForward();

		TweenScale ts = MovieUtils.getComponent<TweenScale>(model.gameObject);
		ts.delay = jumpUpTime-0.1f;
		ts.duration = jumpDownTime;
		ts.from = new Vector3(1*dir,1);
		ts.to = new Vector3(1.2f*dir, 1.2f);

		ts.ResetToBeginning();
		ts.PlayForward();
		EventDelegate.Add(tr.onFinished,delegate() {

			tr.delay = 0;
			tr.duration = 0.1f;
			tr.style = UITweener.Style.Once;
			tr.from = tr.to;
			tr.to = new Vector3(0,0);

			tr.ResetToBeginning();
			tr.PlayForward();

			ts.delay = 0;
			ts.duration = tr.duration;
			ts.from = new Vector3(1.2f*dir, 1.2f);
			ts.to = new Vector3(1*dir, 1);

			ts.ResetToBeginning();
			ts.PlayForward();

			EventDelegate.Add(tr.onFinished,delegate() {
				jumping = false;
				if(callback!= null){
					callback();
					callback = null;
				}
			},true);
		},true);

	}

	/// <summary>
	/// Mirrors the tail to match the facing. Set replaces earlier finish handlers.
	/// </summary>
	void showTail(System.Action callback = null){
		if (nowDirect == Direct.Right) {
			hitTail.gameObject.transform.localScale = new Vector3(1, 1, 1);
		} else {
			hitTail.gameObject.transform.localScale = new Vector3(-1, 1, 1);
		}

		hitTail.gameObject.SetActive(true);
		if (nowDirect == Direct.Right) {
			hitTail.gameObject.transform.localPosition = new Vector2(0, 12);
		} else {
			hitTail.gameObject.transform.localPosition = new Vector2(0, 12);
		}
		hitTail.ResetToBeginning();
		hitTail.Play();
		EventDelegate.Set (hitTail.onFinished,delegate() {
			if(callback!=null){
				callback();
			}
		});
	}

	public void OnDestroy(){
		GameObject.Destroy(skillEffect.gameObject);
	}
}
