/*
 * Shows one tip bubble whose text and "go" target come from an act_bubble_up record, and slides it
 * in and out with a single TweenPosition. show must run first, because it stores the records that
 * the button handler reads. showMovie and hideMovie move the object along x, with local x 0 as the
 * hidden spot and -231 as the shown spot. Both buttons end in hideMovie. The shared
 * main.indexPanel.inHideMovie flag stops showMovie from starting while a hide is still running.
 */
using UnityEngine;
using LitJson;

public class IndexTipPanel : BaseMonoBehaviour
{
    public UILabel tipDescTxt;
    public GameObject tipCloseBtn;
    public GameObject tipGotoBtn;

    public IndexPanel.tipInfo tip_info;
    public act_bubble_up act_info;
    private UILabel goTxt;

    /// <summary>
    /// Awake is called when the script instance is being loaded.
    /// </summary>
    void Awake()
    {
        goTxt = transform.FindChild("tipGotoBtn/Label").GetComponent<UILabel>();
        goTxt.text=Manager.Language.GetString("BtnGoto",string.Empty);

        UIEventListener.Get(tipCloseBtn).onClick = onTipClick;
        UIEventListener.Get(tipGotoBtn).onClick = onTipClick;
    }

    /// <summary>
    /// Both buttons set tip_info.isClickClose, which marks this tip as dismissed by the player. The
    /// goto button first opens the menu named in act_info.guide_menu.
    /// </summary>
    void onTipClick(GameObject go) {
        if (go == tipGotoBtn) {
            main.indexPanel.showPanelByMenu(act_info.guide_menu);
            tip_info.isClickClose = true;
            hideMovie();
        }
        else if (go == tipCloseBtn) {
            tip_info.isClickClose = true;
            hideMovie();
        }
    }

    public void show(IndexPanel.tipInfo tipInfo, act_bubble_up actInfo)
    {
        tip_info = tipInfo;
        act_info = actInfo;

        // The description stores line breaks as a backslash followed by n. Replacing those two
        // characters gives real line breaks in the label.
        tipDescTxt.text = actInfo.des.Replace("\\n", "\n");
    }

    public void showMovie()
    {
        gameObject.SetActive(true);

        // Exact match with the resting shown position. While a slide is under way the position
        // lies between values, so the tween below still runs.
        if (transform.localPosition == new Vector3(-231, 0, 0))
        {
            //本来就显示出来了
            return;
        }

        //正在hide吗
        if (main.indexPanel.inHideMovie)
        {
            return;
        }
        {
            TweenPosition tp = MovieUtils.getComponent<TweenPosition>(gameObject);
            tp.delay = 0;
            tp.duration = 0.3f;
            tp.from = Vector3.zero;
            // First leg goes from 0 past the target to -251 in 0.3 s. The callback then eases back
            // to -231 in 0.2 s, which leaves the panel where the early return above checks.
            tp.to = new Vector3(-251, 0, 0);
            tp.ResetToBeginning();
            tp.PlayForward();
            tp.onFinished.Clear();
            EventDelegate.Add(tp.onFinished, delegate()
            {
                //移动到另一个位置
                tp.delay = 0;
                tp.duration = 0.2f;
                tp.from = new Vector3(-251, 0, 0);
                tp.to = new Vector3(-231, 0, 0);
                tp.ResetToBeginning();
                tp.PlayForward();
                tp.onFinished.Clear();
                // Swaps in an empty handler so that nothing else runs after the second leg.
                EventDelegate.Add(tp.onFinished, delegate()
                {
                }, true);

            },true);
        }
    }


    /*
     * 只会发生一次消失，
     */
    public void hideMovie()
    {
        // Activated first so the tween can play even if the object was inactive.
        gameObject.SetActive(true);

        if (transform.localPosition == new Vector3(0, 0, 0))
        {
            //已经隐藏
            return;
        }

        {
            //正在hide
            main.indexPanel.inHideMovie = true;
            // inHideMovie stays true until the second leg ends. That blocks showMovie for the
            // whole 0.4 s of the hide.
            TweenPosition tp = MovieUtils.getComponent<TweenPosition>(gameObject);
            tp.delay = 0;
            tp.duration = 0.2f;
            tp.from = new Vector3(-231, 0, 0);
            tp.to = new Vector3(-251, 0, 0);
            tp.ResetToBeginning();
            tp.PlayForward();
            tp.onFinished.Clear();
            EventDelegate.Add(tp.onFinished, delegate()
            {

                //移动到另一个位置
                tp.delay = 0;
                tp.duration = 0.2f;
                tp.from = new Vector3(-251, 0, 0);
                tp.to = new Vector3(0, 0, 0);
                tp.ResetToBeginning();
                tp.PlayForward();
                tp.onFinished.Clear();
                EventDelegate.Add(tp.onFinished, delegate()
                {
                    //删除
                    main.indexPanel.inHideMovie = false;
                    // Clears the shared flag and deactivates the object at x 0. A later hideMovie
                    // then returns early at the position check.
                    this.gameObject.SetActive(false);
                }, true);

            }, true);
        }
    }
}
