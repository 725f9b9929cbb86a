/*
 * Plays a timed light-burst animation around a hero card and then reports back through a callback.
 * show() resets the three sprites and the star clones, shows the hero, and starts showMovie.
 * showMovie staggers scale tweens, then rotation, then a fade of the sprites and stars, and
 * createStar adds drifting stars 0.2 seconds in. When the ring's fade ends, the stored callback
 * runs and clearAll destroys the stars and hides the object; disabling the object does the same
 * cleanup.
 */
using UnityEngine;
using System.Collections;

public class SuperLight : MonoBehaviour
{
    public GameObject star;
    public UISprite light1;
    public UISprite light2;
    public UISprite ring;
    public RecuitShowHeroItem hero;


    /// <summary>
    /// Star clones made by createStar, kept so that hideStar can fade them and clearStar can
    /// destroy them.
    /// </summary>
    ArrayList starList;

    public void OnDisable()
    {
        clearAll();
    }
    System.Action _callback;
    /// <summary>
    /// Destroys stars left from a previous run and resets the sprite alphas to 1, because the
    /// previous run ended by fading them to 0.
    /// </summary>
    public void show(int id, System.Action callback)
    {
        _callback = callback;

        clearStar();
        starList = new ArrayList();

        gameObject.SetActive(true);
        light1.gameObject.SetActive(false);
        light2.gameObject.SetActive(false);
        ring.gameObject.SetActive(false);
        light1.alpha = 1;
        light2.alpha = 1;
        ring.alpha = 1;

        hero.showInfo(id);
        hero.showMovie(null, false);

        showMovie();

    }

    /// <summary>
    /// Timeline in seconds: light1 scales 0.6 to 1.5 at 0 to 0.2, light2 at 0.2 to 0.4, and ring to
    /// 3x at 0.4 to 0.6. Both lights then rotate 30 degrees from 0.5 to 1.5. The end of light2's
    /// rotation starts a 1-second fade of everything.
    /// </summary>
    void showMovie()
    {
        TweenScale ts = MovieUtils.getComponent<TweenScale>(light1.gameObject);
        ts.duration = 0.2f;
        ts.from = new Vector3(0.6f, 0.6f);
        ts.to = new Vector3(1.5f, 1.5f);
        ts.ResetToBeginning();
        ts.PlayForward();
        light1.gameObject.SetActive(true);

        ts = MovieUtils.getComponent<TweenScale>(light2.gameObject);
        ts.delay = 0.2f;
        ts.duration = 0.2f;
        ts.from = new Vector3(0.6f, 0.6f);
        ts.to = new Vector3(1.5f, 1.5f);
        ts.ResetToBeginning();
        ts.PlayForward();
        light2.gameObject.SetActive(true);

        ts = MovieUtils.getComponent<TweenScale>(ring.gameObject);
        ts.delay = 0.4f;
        ts.duration = 0.2f;
        ts.from = new Vector3(0.6f, 0.6f);
        ts.to = new Vector3(3, 3);
        ts.ResetToBeginning();
        ts.PlayForward();
        ring.gameObject.SetActive(true);



        TweenRotation tr = MovieUtils.getComponent<TweenRotation>(light1.gameObject);
        tr.delay = 0.5f;
        tr.duration = 1f;
        tr.from = new Vector3(0, 0, 0);
        tr.to = new Vector3(0, 0, 30);
        tr.ResetToBeginning();
        tr.PlayForward();

        tr = MovieUtils.getComponent<TweenRotation>(light2.gameObject);
        tr.delay = 0.5f;
        tr.duration = 1f;
        tr.from = new Vector3(0, 0, 0);
        tr.to = new Vector3(0, 0, 30);
        tr.ResetToBeginning();
        tr.PlayForward();
        // Cleared before adding because the same tween component is reused by getComponent on
        // every show.
        tr.onFinished.Clear();
        EventDelegate.Add(tr.onFinished, () =>
        {
            TweenAlpha ta = MovieUtils.getComponent<TweenAlpha>(light1.gameObject);
            ta.delay = 0;
            ta.from = 1;
            ta.duration = 1f;
            ta.to = 0;
            ta.ResetToBeginning();
            ta.PlayForward();

            ta = MovieUtils.getComponent<TweenAlpha>(light2.gameObject);
            ta.delay = 0;
            ta.from = 1;
            ta.duration = 1f;
            ta.to = 0;
            ta.ResetToBeginning();
            ta.PlayForward();

            ta = MovieUtils.getComponent<TweenAlpha>(ring.gameObject);
            ta.delay = 0;
            ta.from = 1;
            ta.duration = 1f;
            ta.to = 0;
            ta.ResetToBeginning();
            ta.PlayForward();

            ta.onFinished.Clear();
            hideStar();
            // Hooked to the ring's fade, the last of the three to be set up, so the callback runs
            // after the burst has finished fading.
            EventDelegate.Add(ta.onFinished, () =>
            {
                if (_callback != null)
                {
                    _callback();
                }
                clearAll();
            },true);
        },true);


        // Delayed so the stars appear as the first light finishes scaling.
        Invoke("createStar", 0.2f);
    }

    /// <summary>
    /// Creates 20 star clones at random points in a 560-wide square centred on this object. Each
    /// drifts up by 50 to 120 units over 2 seconds after a random delay of up to 0.5 seconds.
    /// </summary>
    void createStar()
    {
        for (int i = 0; i < 20; i++)
        {
            GameObject go = NGUITools.AddChild(gameObject, star.gameObject);
            starList.Add(go);
            go.SetActive(true);
            TweenPosition tp = MovieUtils.getComponent<TweenPosition>(go);
            tp.delay = Random.Range(0, 0.5f);

            float s_f=Random.Range(-280f,280f);
            float s_f2=Random.Range(-280f,280f);
            float f=Random.Range(50f,120f);
            tp.from = new Vector3(s_f, s_f2);
            tp.duration = 2;
            tp.to = new Vector3(s_f, s_f2+f);
            tp.ResetToBeginning();
            tp.PlayForward();
        }
    }
    void hideStar()
    {
        if (starList != null)
        {
            for (int i = 0; i < starList.Count; i++)
            {
                GameObject go = (GameObject)starList[i];
                TweenAlpha ta = MovieUtils.getComponent<TweenAlpha>(go.gameObject);
                ta.delay = 0;
                ta.from = 1;
                ta.duration = 1f;
                ta.to = 0;
                ta.ResetToBeginning();
                ta.PlayForward();
            }
        }
    }

    void clearStar()
    {

        if(starList!=null)
        {
            for (int i = 0; i < starList.Count; i++)
            {
                GameObject go = (GameObject)starList[i];
                Destroy(go);
            }
        }
    }

    /// <summary>
    /// Shared end state, used both when the animation finishes and from OnDisable.
    /// </summary>
    void clearAll()
    {
        clearStar();
        gameObject.SetActive(false);
        light1.gameObject.SetActive(false);
        light2.gameObject.SetActive(false);
        ring.gameObject.SetActive(false);
    }

}
