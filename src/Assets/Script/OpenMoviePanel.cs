/*
 * Plays a scripted intro each time the panel is enabled. The NPC texture slides in first. Four
 * images then pop in one after another, each followed by a text row and an icon, and a button
 * scales in at the end. Each step starts from the finish callback of the tween before it, so the
 * steps run strictly in order. Clicks on the black backdrop count up in moving, and once it has
 * reached 2 a further click slides everything out and asks main to hide the panel. The game guide
 * object is hidden while the panel is active.
 */
using System.Collections;
using UnityEngine;

public class OpenMoviePanel : BaseMonoBehaviour
{
    public GameObject black;
    public UISprite image1;
    public UISprite image2;
    public UISprite image3;
    public UISprite image4;

    public GameObject black11;
    public GameObject text11;
    public GameObject icon11;
    public GameObject black22;
    public GameObject text22;
    public GameObject icon22;
    public GameObject black33;
    public GameObject text33;
    public GameObject icon33;
    public GameObject black44;
    public GameObject text44;

    public UISprite go;

    public UITexture npc;

    public UISpriteAnimation ani;
    /// <summary>
    /// Click counter for the backdrop. onClick raises it up to 2, and the final step of the
    /// sequence sets it to 3, so in either case the next click calls moveOut.
    /// </summary>
    private int moving;
    /// <summary>
    /// The four main images in display order; moveOut slides each of them out to the left.
    /// </summary>
    private ArrayList list;
    /// <summary>
    /// Objects hidden at the start of every show: the backdrop, text and icon of the first three
    /// rows, plus the final button.
    /// </summary>
    private ArrayList lettleList;
    /// <summary>
    /// Number of images popped in during the current run. show resets it, and showMovie uses
    /// whether it is odd or even to pick the rotation direction.
    /// </summary>
    private int count = 0;
    // Use this for initialization
    public void Awake()
    {
        UIEventListener.Get(black).onClick = onClick;
        // The blink handler is added as one-shot, so it removes itself once the eye animation
        // finishes and has to be added again for the next blink.
        EventDelegate.Add(ani.onFinished, blinkEye, true);



        // Zero scale keeps the images invisible until showMovie grows them.
        image1.transform.localScale = new Vector3(0, 0);
        image2.transform.localScale = new Vector3(0, 0);
        image3.transform.localScale = new Vector3(0, 0);
        image4.transform.localScale = new Vector3(0, 0);

        list = new ArrayList();
        list.Add(image1.gameObject);
        list.Add(image2.gameObject);
        list.Add(image3.gameObject);
        list.Add(image4.gameObject);

        lettleList = new ArrayList();
        lettleList.Add(black11);
        lettleList.Add(text11);
        lettleList.Add(icon11);
        lettleList.Add(black22);
        lettleList.Add(text22);
        lettleList.Add(icon22);
        lettleList.Add(black33);
        lettleList.Add(text33);
        lettleList.Add(icon33);
        lettleList.Add(go.gameObject);
    }

    private void blinkEye() {
        // After a delay of 3 through MovieUtils.delayCall, the animation restarts from its first
        // frame. The one-shot registration has been used up, so blinkEye is cleared and added
        // again, which makes the blink keep repeating.
        MovieUtils.delayCall(gameObject,3,delegate() {
            ani.ResetToBeginning();
            ani.Play();
            ani.onFinished.Clear();
            EventDelegate.Add(ani.onFinished, blinkEye, true);
        });
    }

    public void OnEnable()
    {
        // The guide overlay is hidden only when a guide is running, and OnDisable shows it again
        // under the same condition.
        if (BaseMonoBehaviour.main.gameGuide.isGuide)
        {
            BaseMonoBehaviour.main.gameGuide.gameObject.SetActive(false);    
        }
        show();
    }

    public void OnDisable()
    {
        if (BaseMonoBehaviour.main.gameGuide.isGuide)
        {
            BaseMonoBehaviour.main.gameGuide.gameObject.SetActive(true);
        }

        // Music volume is set back to full when the panel closes.
        SoundManager.SetVolumeMusic(1.0f);
    }


    void onClick(GameObject go)
    { 
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        // Example from moving 0: the first two clicks raise it to 1 and then 2, and the third
        // click calls moveOut. If the sequence has already finished, moving is 3 and the next
        // click calls moveOut at once.
        if (moving >= 2)
        {
            moveOut();
        }
        else
        {
            moving++;
        }
    }

    public void show()
    { 
        //初始化
        for (int i = 0; i < lettleList.Count; i++)
        {
            GameObject o = (GameObject)lettleList[i];
            o.SetActive(false);
        }

        // count restarts at 0, so image1 gets count 1 and rotates in from 90 degrees, image2 from
        // -90, and so on.
        count = 0;
        // Scales are zeroed again because an earlier run left the images at full size.
        image1.transform.localScale = new Vector3(0, 0);
        image2.transform.localScale = new Vector3(0, 0);
        image3.transform.localScale = new Vector3(0, 0);
        image4.transform.localScale = new Vector3(0, 0);
        TweenPosition tp = MovieUtils.getComponent<TweenPosition>(npc.gameObject);
        tp.delay = 0;
        tp.duration = 0.3f;
        tp.from = new Vector3(-586, 77);
        // The destination is read from the NPC's current position before ResetToBeginning moves it
        // to the from point. Reading it afterwards would give the start point instead.
        tp.to = npc.transform.localPosition;
  
        tp.ResetToBeginning();
        tp.PlayForward();
        // moveOut also drives the NPC's TweenPosition with its own finish handler. Clearing first
        // leaves only this chain as the handler that starts the sequence.
        tp.onFinished.Clear();
        // Start of the chain, registered as one-shot: the guide sound plays, then image1, text row
        // 1 and icon11 appear. Every later step begins in the finish callback of the tween before
        // it.
        EventDelegate.Add(tp.onFinished, delegate()
        {
          
            SoundUtils.PlayGuideSFX("1");
            showMovie(image1.gameObject, delegate()
            {
                showTextMovie(black11, text11, delegate()
                {
                    icon11.SetActive(true);
                    // The icon grows from zero to full scale in 0.3 seconds, and
                    // MovieUtils.addCallback then moves on to the second image.
                    TweenScale ts = MovieUtils.getComponent<TweenScale>(icon11);
                    ts.duration = 0.3f;
                    ts.@from = new Vector3(0, 0, 0);
                    ts.delay = 0;
                    ts.to = new Vector3(1, 1, 1);

                    ts.ResetToBeginning();
                    ts.PlayForward();
                    MovieUtils.addCallback(ts, delegate()
                    {
                        showMovie(image2.gameObject, delegate()
                        {
                            showTextMovie(black22, text22, delegate()
                            {
                                icon22.SetActive(true);
                                // Reassigns the captured ts variable to icon22's scale tween; the
                                // first icon's tween has already finished by this point.
                                ts = MovieUtils.getComponent<TweenScale>(icon22);
                                ts.duration = 0.3f;
                                ts.@from = new Vector3(0, 0, 0);
                                ts.delay = 0;
                                ts.to = new Vector3(1, 1, 1);

                                ts.ResetToBeginning();
                                ts.PlayForward();
                                MovieUtils.addCallback(ts, delegate()
                                {
                                    showMovie(image3.gameObject, delegate()
                                    {
                                        showTextMovie(black33, text33, delegate()
                                        {
                                            icon33.SetActive(true);
                                            // The third icon drops in instead of scaling: it
                                            // starts at its own x with y 700 and moves to its
                                            // laid-out position.
                                            TweenPosition tp1 = MovieUtils.getComponent<TweenPosition>(icon33);
                                            tp1.delay = 0;
                                            tp1.duration = 0.3f;
                                            tp1.from = new Vector3(icon33.transform.localPosition.x, 700);
                                            tp1.to = icon33.transform.localPosition;

                                            tp1.ResetToBeginning();
                                            tp1.PlayForward();
                                            MovieUtils.addCallback(tp1, delegate()
                                            {
                                                showMovie(image4.gameObject, delegate()
                                                {
                                                    showTextMovie(black44, text44, delegate()
                                                    {
                                                        // The last row has no icon. The button scales in
                                                        // instead, and once it reaches full size moving is
                                                        // set to 3, so the next backdrop click ends the
                                                        // intro.
                                                        go.gameObject.SetActive(true);
                                                        ts = MovieUtils.getComponent<TweenScale>(go.gameObject);
                                                        ts.duration = 0.3f;
                                                        ts.@from = new Vector3(0, 0, 0);
                                                        ts.delay = 0;
                                                        ts.to = new Vector3(1, 1, 1);

                                                        ts.ResetToBeginning();
                                                        ts.PlayForward();
                                                        MovieUtils.addCallback(ts, delegate()
                                                        {
                                                            moving = 3;
                                                        });
                                                    });
                                                });
                                            });
                                        });
                                    });
                                });
                            });
                        });
                    });
                });
            });
        }, true);


        // Runs right after the chain is registered, so the button stays hidden until the final
        // step shows it.
        go.gameObject.SetActive(false);
    }


  


    /// <summary>
    /// Slides one row in over 0.3 seconds. The backdrop moves from x -480 and the text from x 600,
    /// both at the backdrop's y. Only the text tween's finish triggers the callback, and a null
    /// callback is skipped.
    /// </summary>
    private void showTextMovie(GameObject blackObj, GameObject txtObj, System.Action callback)
    {
        blackObj.SetActive(true);
        txtObj.SetActive(true);
        TweenPosition tp = MovieUtils.getComponent<TweenPosition>(blackObj.gameObject);
        tp.delay = 0;
        tp.duration = 0.3f;
        tp.from = new Vector3(-480, blackObj.transform.localPosition.y);
        tp.to = blackObj.transform.localPosition;

        tp.ResetToBeginning();
        tp.PlayForward();

      
        tp = MovieUtils.getComponent<TweenPosition>(txtObj.gameObject);
        tp.delay = 0;
        tp.duration = 0.3f;
        tp.from = new Vector3(600, blackObj.transform.localPosition.y);
        tp.to = txtObj.transform.localPosition;

        tp.ResetToBeginning();
        tp.PlayForward();
        // Clearing leaves this callback as the only finish handler on the text tween.
        tp.onFinished.Clear();
        EventDelegate.Add(tp.onFinished, delegate()
        {
            if (callback != null)
            {
                callback();
            }
        }, true);
    }

    /// <summary>
    /// Pops an image in with three 0.35-second tweens started together: it scales up from zero,
    /// slides in from 180 units to the right, and rotates from ±90 degrees to upright.
    /// </summary>
    private void showMovie(GameObject image, System.Action callback)
    {
        // count is incremented first, so the first image of a run sees 1 (odd, from +90 degrees)
        // and the second sees 2 (even, from -90 degrees).
        count++;
        Vector3 start = image.transform.localPosition;
        TweenScale ts = MovieUtils.getComponent<TweenScale>(image);
        ts.duration = 0.35f;
        ts.@from = new Vector3(0, 0, 0);
        ts.delay = 0;
        ts.to = new Vector3(1, 1, 1);

        ts.ResetToBeginning();
        ts.PlayForward();

        //位移
        TweenPosition tp1 = MovieUtils.getComponent<TweenPosition>(image);
        tp1.delay = 0;
        tp1.duration = 0.35f;
        // start is captured before the reset. For example, an image laid out at (100, 50) moves
        // from (280, 50) back to (100, 50).
        tp1.from = new Vector3(start.x + 180, start.y);
        tp1.to = start;

        tp1.ResetToBeginning();
        tp1.PlayForward();

        //旋转
        TweenRotation tr = MovieUtils.getComponent<TweenRotation>(image);
        tr.delay = 0;
        tr.duration = 0.35f;
        tr.from = new Vector3(0, 0, count % 2 == 0 ? -90 : 90);
        tr.to = new Vector3(0, 0, 0);

        tr.ResetToBeginning();
        tr.PlayForward();


        // The callback is attached only to the scale tween. All three tweens share the same
        // duration, so its finish marks the end of the whole pop-in.
        ts.onFinished.Clear();
        EventDelegate.Add(ts.onFinished, delegate()
        {
            if (callback != null)
            {
                callback();
            }
        }, true);

    }

    /// <summary>
    /// Ends the intro: the NPC slides 500 units right and each image slides 500 units left, all
    /// over 0.35 seconds. Only the NPC tween's finish calls main.hideOpenMovie.
    /// </summary>
    private void moveOut() 
    {
        //NPC移出
        Vector3 start = npc.transform.localPosition;
        TweenPosition tp = MovieUtils.getComponent<TweenPosition>(npc.gameObject);
        tp.delay = 0;
        tp.duration = 0.35f;
        tp.from = start;
        tp.to = new Vector3(start.x + 500, start.y);
        tp.ResetToBeginning();
        tp.PlayForward();
        // Clearing removes show's start handler from the NPC tween, so the intro does not start
        // again when this slide ends.
        tp.onFinished.Clear();
        EventDelegate.Add(tp.onFinished, delegate()
        {
            main.hideOpenMovie();
        }, true);


        for (int i = 0; i < list.Count; i++)
        { 
            GameObject o = (GameObject)list[i];
            start = o.transform.localPosition;
            tp = MovieUtils.getComponent<TweenPosition>(o);
            tp.delay = 0;
            tp.duration = 0.35f;
            tp.to = new Vector3(start.x - 500, start.y);
            tp.from = start;

            tp.ResetToBeginning();
            tp.PlayForward();
        }

    }
}
