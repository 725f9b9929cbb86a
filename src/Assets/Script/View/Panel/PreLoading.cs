/*
 * Loading screen that loads the scene named by GlobalTools.NextStage in the background while
 * showing a progress bar, a percentage and rotating tips. Start swaps in a fresh tip every 3
 * seconds and begins the load with scene activation held back. checkLoadScene then polls the load,
 * raises the shown percentage by one point per tick and releases activation once the display
 * reaches 100.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

//预加载
public class PreLoading : BaseMonoBehaviour
{
    /**
     * 加载读取提示
     **/
    public UILabel showInfoTxt;
    public UILabel perTxt;

    public UITexture logo;
    public GameObject lightBall;
    public UISprite line;

    AsyncOperation op;
    private int showPercent = 0;
    private int nowPercent = 0;
    private const int startX = -286;
    private const int endX = 286;
    // Use this for initialization
    void Start()
    {
        // When GlobalTools.GotoInitDate returns false, Start ends here, so no tips, loading or
        // logo swap happen.
        if (!GlobalTools.GotoInitDate())
        {
            return;
        }
        CancelInvoke();
        InvokeRepeating("showInfoText", 3, 3);
        showInfoText();
        PreLoad();
        if (GlobalTools.isBanshu)
        {
            logo.mainTexture = Res.getLogin("logo");
        }
    }

    void Awake()
    {
        showInfoTxt.text = Manager.Language.GetString("PreLoading.showInfoTxt");
    }

    private void showInfoText()
    {
        showInfoTxt.text = getNewText();
    }

    private string getNewText()
    {
        if (Res.hasCache && Cache.LoadingTipsList != null)
        {
            int count = UnityEngine.Random.Range(0, Cache.LoadingTipsList.Count - 1);
            loading_tips loadingtips = (loading_tips)Cache.LoadingTipsList[count];
            if (loadingtips == null)
            {
                // A null entry is shown as the formatted index instead of a message.
                return string.Format(Manager.Language.GetString("PreLoading.count"), count);
            }
            return loadingtips.msg;
        }
        return string.Empty;
    }

    void Update()
    {

    }

    private void PreLoad()
    {
        line.fillAmount = 0;
        op = SceneManager.LoadSceneAsync(GlobalTools.NextStage);
        // While activation is held, Unity's progress stops at 0.9, so the bar can finish before
        // the scene switches.
        op.allowSceneActivation = false;
        InvokeRepeating("checkLoadScene", 0.001f, 0.001f);
    }

    private void checkLoadScene()
    {
        // Progress 0.9 counts as done, e.g. 0.45 gives 45 but 0.9 gives 100.
        if (op.progress < 0.9f)
        {
            nowPercent = (int)(op.progress * 100);
        }
        else
        {
            nowPercent = 100;
        }
        // The shown value climbs at most one point per tick, so jumps in real progress animate
        // smoothly.
        if (nowPercent > showPercent)
        {
            showPercent += 1;
        }
        SetLoadingPercentage(showPercent);
        if (showPercent >= 100)
        {
            op.allowSceneActivation = true;
        }
    }

    private void SetLoadingPercentage(int progress)
    {
        // 572 is the span from startX to endX, e.g. 50 gives 286 and places the ball at x 0.
        float i = progress / 100f * 572;
        lightBall.transform.localPosition = new Vector3(startX + i, lightBall.transform.localPosition.y);
        line.fillAmount = progress/100f;
        perTxt.text = string.Empty + progress + " %";
    }
}
