/*
 * Plays the result popup for changing from one weapon type to another. show(nowType, oldId) fills
 * the old and new heads, icons, text sprites and avatars from Cache.WeaponTypeChangeList and hides
 * the animated parts. It then runs a chain of NGUI tweens, each step started from the previous
 * one's onFinished: the background opens, both frames slide in, the success text shrinks into
 * place, the ring grows and the tip fades in. Tapping black closes the popup.
 */
using UnityEngine;
using LitJson;

public class ChangeMajorOKPanel : BaseMonoBehaviour
{
    public GameObject black;
    public GameObject title; 
    public GameObject kuang1, kuang2;
    public GameObject bg;
    public GameObject ring;
    public GameObject arrow;
    public GameObject pan1, pan2;
    public GameObject sucTxt;
    public GameObject tipTxt;

    public UISprite head1, head2;
    public UISprite majorIcon1, majorIcon2;
    public UISprite txt1, txt2;

    public BaseAvatar avatar1, avatar2;
    UILabel defaultTxt;

    void Awake()
    {
        // Set up once: the hint label is localized, and a tap on black plays the click sound and
        // deactivates the panel.
        defaultTxt = transform.FindChild("bg/Label").GetComponent<UILabel>();
        defaultTxt.text = Manager.Language.GetString("ClickCancelTip");
        UIEventListener.Get(black).onClick = onClick;
    }
    
	public void OnEnable()
	{
		if (Socket)
		{
		}
	}

	public void OnDisable()
	{
		if (Socket)
		{
			
		}
	}

    void onClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        gameObject.SetActive(false);
    }


    public void show(int nowType,int oldId)
    {
        gameObject.SetActive(true);
        weapon_type_change oldChange = (weapon_type_change)Cache.WeaponTypeChangeList[oldId];
        weapon_type_change nowChange = (weapon_type_change)Cache.WeaponTypeChangeList[nowType];

        // Sprite names come from the entry: "t"+type for heads, the id itself for icons and "m"+id
        // for text sprites, so id 3 gives "3" and "m3".
        head1.spriteName = "t" + oldChange.type;
        head2.spriteName = "t" + nowChange.type;

        majorIcon1.spriteName = "" + oldChange.id;
        majorIcon2.spriteName = "" + nowChange.id;

        txt1.spriteName = "m" + oldChange.id;
        txt2.spriteName = "m" + nowChange.id;

        avatar1.show(oldChange.model);
        avatar2.show(nowChange.model);

        // Everything the tween chain reveals starts hidden, so each call replays from the same
        // state.
        sucTxt.SetActive(false);
        title.SetActive(false);
        kuang1.SetActive(false);
        kuang2.SetActive(false);
        pan1.SetActive(false);
        pan2.SetActive(false);
        arrow.SetActive(false);
        ring.SetActive(false);
        tipTxt.SetActive(false);

        // The background opens vertically from 0.1 to full height in 0.15 s. EventDelegate.Set
        // replaces any earlier onFinished, so repeated show calls do not stack callbacks.
        TweenScale qqkuangs = MovieUtils.getComponent<TweenScale>(bg);
        qqkuangs.duration = 0.15f;
        qqkuangs.from = new Vector3(1,0.1f);
        qqkuangs.delay = 0;
        qqkuangs.to = new Vector3(1, 1);
        qqkuangs.ResetToBeginning();
        qqkuangs.PlayForward();
        EventDelegate.Set(qqkuangs.onFinished, delegate
        {
            title.SetActive(true);
            pan1.SetActive(true);
            pan2.SetActive(true);
            arrow.SetActive(true);

            kuang1.gameObject.SetActive(true);
            kuang2.gameObject.SetActive(true);
            // Each frame slides 250 units in from outside to its current local position in 0.2 s,
            // kuang1 from the left and kuang2 from the right, both started together.
            TweenPosition tgkuang1 = MovieUtils.getComponent<TweenPosition>(kuang1);
            tgkuang1.duration = 0.2f;
            tgkuang1.to = kuang1.transform.localPosition;
            tgkuang1.from = new Vector3(kuang1.transform.localPosition.x - 250, kuang1.transform.localPosition.y);
            tgkuang1.delay = 0;
            tgkuang1.ResetToBeginning();
            tgkuang1.PlayForward();
            // Only kuang1's finish drives the rest of the chain; kuang2 runs alongside with no
            // callback.
            EventDelegate.Set(tgkuang1.onFinished, delegate
            {
                sucTxt.SetActive(true);
                TweenScale sucTxts = MovieUtils.getComponent<TweenScale>(sucTxt);
                sucTxts.duration = 0.15f;
                // The success text shrinks from 5.1 times its size to normal in 0.15 s.
                sucTxts.from = new Vector3(5.1f, 5.1f);
                sucTxts.delay = 0;
                sucTxts.to = new Vector3(1f, 1f);
                sucTxts.ResetToBeginning();
                sucTxts.PlayForward();

                EventDelegate.Set(sucTxts.onFinished, delegate
                {
                    ring.SetActive(true);
                    TweenScale ribbons = MovieUtils.getComponent<TweenScale>(ring);
                    ribbons.duration = 0.15f;
                    ribbons.from = new Vector3(0.1f, 0.1f);
                    ribbons.delay = 0;
                    ribbons.to = new Vector3(1f, 1f);
                    ribbons.ResetToBeginning();
                    ribbons.PlayForward();
                    // Last step of the chain: the tip text fades in.
                    hideGameObject(tipTxt, false);
                });
            });

            TweenPosition tgkuang2 = MovieUtils.getComponent<TweenPosition>(kuang2);
            tgkuang2.duration = 0.2f;
            tgkuang2.to = kuang2.transform.localPosition;
            tgkuang2.from = new Vector3(kuang2.transform.localPosition.x + 250, kuang2.transform.localPosition.y);
            tgkuang2.delay = 0;
            tgkuang2.ResetToBeginning();
            tgkuang2.PlayForward();
        });
    }

    /// <summary>
    /// Fades run over 0.5 s, alpha 0 to 1 when hide is false and 1 to 0 when true. The object is
    /// activated first so the fade is visible. After a fade-out it is deactivated and its alpha set
    /// back to 1, so a later activation is not invisible.
    /// </summary>
    private void hideGameObject(GameObject go, bool hide)
    {
        go.SetActive(true);
        TweenAlpha ta;
        ta = MovieUtils.getComponent<TweenAlpha>(go);
        ta.delay = 0;
        ta.duration = 0.5f;
        if (hide)
        {
            ta.from = 1;
            ta.to = 0;
        }
        else
        {
            ta.from = 0;
            ta.to = 1;
        }
        ta.PlayForward();
        // Old callbacks are cleared and the new one is added as one-shot (the true argument), so
        // it runs once per fade.
        ta.onFinished.Clear();
        EventDelegate.Add(ta.onFinished, delegate()
        {
            if (hide)
            {
                go.SetActive(false);
                MovieUtils.setGameObjectAlpha(go, 1);
            }
        }, true);
    }


}
