/*
 * Pops up a combat power gain. The label starts at the old value, cpi minus the gain. The popup
 * slides and scales in over 0.05 seconds, counts up to the new value, waits 1.5 seconds, then
 * fades out over 0.5 seconds and parks off screen. A hide timer set for 5 seconds acts as a
 * fallback, and clicking the black backdrop closes the popup at once.
 */
using UnityEngine;
using LitJson;
public class FightUp : BaseMonoBehaviour
{

    #region UI组件
    public DynamicCountLabel fightTxt;
    public UILabel addFightTxt;
    public UISpriteAnimation cpiEffect;

    public GameObject black;
   
    #endregion

    #region 变量
    private int showCpi;

    #endregion
    void Awake()
    {
        UIEventListener.Get(black).onClick = onClick;
    }

    private void onClick(GameObject go)
    {
        gameObject.SetActive(false);
    }
    void OnEnable()
    {
        
    }

    void OnDisable()
    {
        // Drops any pending hide so that it cannot fire after the object has been turned off.
        CancelInvoke();
    }

    public void show(int cpi, int addCpi)
    {

        // Zero or negative gains show nothing. For example, show(1200, 150) displays +150 and
        // counts from 1050 up to 1200.
        if (addCpi <= 0)
        {
            return;
        }

        addFightTxt.text = "+"+addCpi;
        fightTxt.getLabel.text = (cpi - addCpi) + "";
        showCpi = cpi;

        movie();
        // Restarts the 5 second hide timer, so repeated calls do not let an older timer cut off
        // the newer popup.
        CancelInvoke();
        Invoke("hide", 5f);
    }

    private void hide()
    {
        transform.localPosition = new Vector2(-720, 340);
        gameObject.SetActive(false);
    }


    private void movie()
    {
        TweenPosition tpof = MovieUtils.getComponent<TweenPosition>(this.gameObject);
        gameObject.SetActive(true);
        cpiEffect.ResetToBeginning();
        cpiEffect.Play();
        tpof.delay = 0;
        tpof.duration =0.05f;
        tpof.from = new Vector2(-720, 340);
        tpof.to = new Vector2(-94, 340);
        tpof.ignoreTimeScale = false;
        tpof.ResetToBeginning();
        
        tpof.PlayForward();
        // The old finish callbacks are cleared, and the new ones are added as one-shot, so
        // repeated plays do not stack handlers.
        tpof.onFinished.Clear();
        TweenAlpha taf = MovieUtils.getComponent<TweenAlpha>(this.gameObject);

        //动画的持续时间取主的持续时间

        taf.delay = 0;
        taf.duration = tpof.duration ;
        taf.from = 0;
        taf.to = 1;
        taf.ResetToBeginning();
        taf.PlayForward();
        EventDelegate.Add(tpof.onFinished, delegate() {  
            
            // The count-up starts only when the slide-in ends. The value comes from the field set
            // in show.
            fightTxt.showCount(showCpi);

            taf.delay = 1.5f;
            taf.duration = 0.5f;
            taf.from = 1;
            taf.to = 0;
            taf.ResetToBeginning();
            taf.PlayForward();
            taf.onFinished.Clear();
            EventDelegate.Add(taf.onFinished, delegate() {
                transform.localPosition = new Vector2(-720, 340);
                gameObject.SetActive(false);
            }, true);  
        }, true);

        TweenScale tsf = MovieUtils.getComponent<TweenScale>(this.gameObject);
        tsf.duration = tpof.duration;
        tsf.from = new Vector3(2f, 2f);
        tsf.delay = 0;
        tsf.to = new Vector3(1f, 1f);
        tsf.ResetToBeginning();
        tsf.PlayForward();
        
    }

  

}
