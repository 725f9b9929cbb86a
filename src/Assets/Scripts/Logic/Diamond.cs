/*
 * Plays a reward burst. show picks the sprite by type and schedules up to 20 delayed movie calls.
 * Each call clones the diamond sprite, tweens it to a nearby point, then to a fixed target, where
 * a cloned ring animation plays before both clones are destroyed. The second leg reads type when
 * it starts, so a later show call redirects pending flights.
 */
using UnityEngine;
using Vectrosity;

public class Diamond : BaseMonoBehaviour {

	public UISprite diamond;
	public UISpriteAnimation ring;

	const float gap =50;
	const float moveLen = 50;
	const float width = 250;

	int type = 1;

	// Use this for initialization
	void Awake () {
	
	}

	void onClick(GameObject go)
	{
		gameObject.SetActive(false);
	}

	void OnEnable()
	{

	}

	void OnDisable()
	{

	}

	public void show(int count,int pType =1)
	{
		// Zero or negative counts return before type changes.
		if (count <= 0)
			return;
		type = pType;
		if(type == 1)
			this.diamond.spriteName = "diamondmark";
		else
			this.diamond.spriteName = "goldicons";


		showMovie (count);
	}

	void showMovie(int count) {
		int cnt = 0;
		if (count <= 10) {
			cnt = count;
		} else {
			cnt = count;
		}



		// For example, a count of 35 yields 20 flights.
		if (cnt > 20)
			cnt = 20;

		SoundUtils.PlaySFX (SoundUtils.effect.levelup);
		for (int i = 0; i < cnt; i++) {
			// Each call is scheduled on its own, 0.5 to 0.7 seconds out.
			this.Invoke ("movie", 0.5f + Random.Range (0.0f, 0.2f));
		}
	}

	void movie() {
		GameObject obj = NGUITools.AddChild (this.gameObject, diamond.gameObject);
		TweenPosition tp = MovieUtils.getComponent<TweenPosition> (obj);
		obj.SetActive (true);

		tp.delay = 0;
		tp.duration = 0.6f;
		tp.from = new Vector2(Random.Range(-width,width), 100+Random.Range(-gap,gap));  
		// The x position shifts by up to 50 either way, and y by between +25 and -50.
		tp.to = new Vector2 (tp.from.x + Random.Range (gap, -gap), tp.from.y + Random.Range (gap / 2, -moveLen));
		tp.ignoreTimeScale = false;
		tp.ResetToBeginning ();
		tp.PlayForward ();

		tp.onFinished.Clear ();
		// These are one-shot handlers, so each leg fires once. Clearing first drops handlers left
		// on the cloned tween.
		EventDelegate.Add (tp.onFinished, delegate() {
			tp.delay = 0f;
			tp.duration = 1f;
			tp.method = UITweener.Method.EaseOut;
			tp.from =tp.to;
			if(type==1)
				tp.to = new Vector2(26,540);
			else
				tp.to = new Vector2(-168,540);
			tp.ignoreTimeScale = false;
			tp.ResetToBeginning ();
			tp.PlayForward ();


			tp.onFinished.Clear ();
			EventDelegate.Add (tp.onFinished, delegate() {
				UISpriteAnimation dAni = NGUITools.AddChild(this.gameObject,ring.gameObject).GetComponent<UISpriteAnimation>();
				dAni.gameObject.SetActive(true);
				dAni.gameObject.transform.localPosition = obj.transform.localPosition;
				dAni.ResetToBeginning ();
				dAni.Play();

				EventDelegate.Add(dAni.onFinished,delegate() {
					dAni.gameObject.SetActive(false);
					GameObject.Destroy(dAni.gameObject);
					GameObject.Destroy(obj);
				});

				// The coin is hidden while the ring plays and is destroyed with it.
				obj.SetActive(false);
			},true);
		},true);
		
	}
}
