/*
 * Plays a level-up popup that shows the new level and a formatted amount. show() fills the labels
 * and after 0.2 seconds activates the panel and runs a chained DOTween animation: the background
 * grows vertically, then the title scales in, then the ring. The moving counter controls when a
 * click on the backdrop closes the popup.
 */
using DG.Tweening;
using UnityEngine;

public class CatLevelUpPanel : BaseMonoBehaviour
{
    public GameObject black;
    public GameObject title;
    public GameObject ring;
    public GameObject bg;

    /// <summary>
    /// Click gate: the popup closes only once this is at least 2. It reaches that after two
    /// backdrop taps, or it is set to 3 when the ring animation starts.
    /// </summary>
    private int moving = 0;

    private int _level = 0;
    public UILabel tipTxt;
    public UILabel moneyTxt;
    private UILabel upgradeTxt, ContinueTxt;

    public void Awake()
    {
        upgradeTxt = transform.FindChild("upgradeTxt").GetComponent<UILabel>();
        ContinueTxt = transform.FindChild("bg/ContinueTxt").GetComponent<UILabel>();
        upgradeTxt.text = Manager.Language.GetString("CatLevelUpPanel.upgradeTxt");
        ContinueTxt.text = Manager.Language.GetString("ClickCancelTip");

        UIEventListener.Get(black).onClick = onClick;
    }

    public void OnEnable()
    {

    }

    public void OnDisable()
    {

    }

    private void onClick(GameObject go)
    {
        // Before the ring appears, the third tap closes the popup (0, then 1, then 2, then close);
        // once moving is 3, the first tap closes it.
        if (moving >= 2)
        {
            SoundUtils.PlaySFX(SoundUtils.effect.click);
            gameObject.SetActive(false);
        }
        else
        {
            moving++;
        }
    }


    public void show(int level, long count)
    {
        tipTxt.text = level + "";
        moneyTxt.text = StringUtil.formatCount(count);
        _level = level;
        // Cancels any Invoke calls pending on this component before the next popup is scheduled.
        CancelInvoke();
        ToolKit.delayCall(0.2f, showAward, string.Empty);
    }

    public void showMovie()
    {
        title.SetActive(false);
        ring.SetActive(false);
        // Each stage starts at 0.1 scale and tweens to full size in 0.1 to 0.15 seconds, starting
        // only when the previous stage completes.
        bg.transform.localScale = new Vector3(1, 0.1f);
        bg.transform.DOScaleY(1f, 0.1f).OnComplete(delegate {
            title.SetActive(true);
            title.transform.localScale = new Vector3(0.1f, 0.1f);
            title.transform.DOScale(new Vector3(1f, 1f), 0.1f).OnComplete(delegate {
                ring.SetActive(true);
                ring.transform.localScale = new Vector3(0.1f, 0.1f);
                moving = 3;
                ring.transform.DOScale(new Vector3(1f, 1f), 0.15f).OnComplete(delegate
                {
                });
            });
        });
    }

    private void showAward()
    {
        moving = 0;
        gameObject.SetActive(true);
        showMovie();
    }
}
