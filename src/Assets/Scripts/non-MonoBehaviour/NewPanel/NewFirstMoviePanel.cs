/*
 * Plays a scripted ten-step intro sequence built from NGUI tweens, personalised in Awake with the
 * current role's icon and name. A click on black calls show(), which plays the sound and animation
 * for the current step; each step's final tween callback clears inAnim and increments step so the
 * next click continues. Steps 5 and 10 chain on by themselves through Invoke: step 5 slides BG1
 * out and BG2 in and then starts step 6 directly, and step 10 hands off to the opening-movie panel
 * after three seconds. The private helpers reuse one tween component per object and tween type, so
 * a new call on the same object replaces that tween's settings and pending callbacks.
 */
using UnityEngine;
using System;
using AppIF;
using DG.Tweening;
//**新人开幕电影
public class NewFirstMoviePanel : BaseMonoBehaviour
{
    #region 参数
    public GameObject BG1;
    public GameObject BG2;
    public GameObject nextTxt;
    public GameObject s1Tex1;
    public GameObject step2;
    public GameObject s2Tex1;
    public GameObject step3;
    public GameObject s3Sp1;
    public GameObject s3Tex2;
    public GameObject s3Sp2;
    public UILabel s1Txt;

    public GameObject step4;
    public GameObject s4Tex1;
    public GameObject s4sp1;
    public GameObject s4sp2;
    public GameObject s4sp3;
    public GameObject s4sp4;
    public GameObject s4sp5;

    public GameObject step5;
    public GameObject s5Tex1;
    public GameObject s5sp1;
    public GameObject downTxt;

    public GameObject step6;
    public GameObject s6sp1;
    public GameObject s6sp3;
    public GameObject s6sp5;
    public GameObject s6sp6;
    public GameObject s6sp7;
    public GameObject s6sp8;

    public GameObject step7;
    public GameObject s7sp2;
    public GameObject s7sp3;
    public GameObject s7Tex1;
    public GameObject s7sp4;
    public GameObject s7sp5;

    public GameObject step8;
    public GameObject s8sp2;
    public GameObject s8Tex1;

    public GameObject step9;
    public GameObject s9Tex1;
    public GameObject s9sp1;
    public GameObject s9sp3;
    public GameObject s9txt;

    public GameObject step10;
    public GameObject s10sp1;
    public GameObject s10sp2;
    public GameObject s10sp6;
    public GameObject s10sp8;
    public GameObject s10sp9;
    public GameObject s10sp3;
    public GameObject s10sp4;
    public GameObject s10sp7;
    public GameObject s10txt;

    /// <summary>
    /// While true, clicks on black are ignored; show() sets it, and only the end callbacks of steps
    /// 1–4, 6, 7 and 9 clear it.
    /// </summary>
    public bool inAnim;  //动画播放状态
    public GameObject black;

    /// <summary>
    /// Number of the step show() plays next, starting at 1; step end callbacks and showBG1toBG2
    /// advance it by one, and values outside 1–10 play only the sound.
    /// </summary>
    public int step = 1;

    private static Action zb;
    #endregion

    private void Awake()
    {
        // The sprites for steps 3, 8 and 9 and the step 3 texture all take the role icon, so these
        // objects show the player's own avatar.
        s3Sp1.GetComponent<UISprite>().spriteName = Data.role.icon;
        Res.showLoginTexture(s3Tex2.GetComponent<UITexture>(),Data.role.icon);
        s8sp2.GetComponent<UISprite>().spriteName = Data.role.icon;
        s9sp1.GetComponent<UISprite>().spriteName = Data.role.icon;
        // The walking figure in step 10 uses a separate atlas named after the icon plus "Avatar"
        // and starts on its frame "walk0".
        var sp10 = s10sp2.GetComponent<UISprite>();
        var atl = Res.getAvatar(string.Format("{0}Avatar", Data.role.icon));
        sp10.atlas = atl;
        sp10.spriteName = "walk0";
        s1Txt.text = string.Format("那一天, 这个次元具象化出了你—— [{0}]", Data.role.role_name);

        // black is the click target that advances the sequence.
        UIEventListener.Get(black).onClick = OnClick;
    }
    private void OnClick(GameObject go)
    {
        // Ignored while a step is still animating, so a quick double click cannot start the next
        // step on top of the current one.
        if (go == black && !inAnim)
        {
            show();
        }
    }

    private void OnEnable()
    {
        // Registers the reply handler for Role_firstCombat, the request step 8 sends; registration
        // is skipped when Socket is null.
        if (Socket != null) Socket.addCallBack(CMD.Role_firstCombat, CombatBack);
    }
    public void Disable()
    {
        // Removes the same handler OnEnable added, with the same null check.
        if (Socket != null) Socket.removeCallBack(CMD.Role_firstCombat, CombatBack);
    }
    #region 自动闯关
    public void CombatBack(LitJson.JsonData msg)
    {

    }

    #endregion
    #region 动画
    //分步骤播放动画，每播放完一个步骤，播放下一个，然后在该页面点击屏幕，继续播放下一个步骤
    public void show()
    {
        inAnim = true; //开始一个动画，动画播放过程中关闭动画时间发送，动画播放结束重新开启
        // The continue hint is hidden while a step plays and step 1 shows it again when done; the
        // guide sound played next is "P" plus the step, e.g. step 3 plays "P3".
        nextTxt.gameObject.SetActive(false);
        //第一步显示文本和人物表情
        SoundUtils.PlayGuideSFX("P"+step);

        switch (step)
        {
            case 1:
                showStep1();
                break;
            case 2:
                showStep2();
                break;
            case 3:
                showStep3();
                break;
            case 4:
                showStep4();
                break;
            case 5:
                showStep5();
                break;
            case 6:
                showStep6();
                break;
            case 7:
                showStep7();
                break;
            case 8:
                showStep8();
                break;
            case 9:
                showStep9();
                break;
            case 10:
                showStep10();
                break;
            // Steps outside 1–10 get only the sound; inAnim stays true, so further clicks do
            // nothing.
            default:
                break;
        }
    }

    private void showStep1()
    {
        // Step 1 starts from BG1 alone, hiding BG2, which step 5's transition slides in later.
        BG1.gameObject.SetActive(true);
        BG2.gameObject.SetActive(false);
        // Fades s1Tex1 in over 1 s with no delay, then places the continue hint at (0, 70) and
        // unlocks the next click.
        showAlphaMovie(s1Tex1, 1, 0, () =>
        {
            nextTxt.gameObject.SetActive(true);
            nextTxt.transform.localPosition = new Vector3(0f, 70f);
            inAnim = false;
            step++;
        });
    }
    //将背景图2的黑色区域渐变到0.5， 宝箱图片放大到1.1再到1    SEW2文本显示

    private void showStep2()
    {
        // step2 fades in over 0.5 s alongside the two-phase pop of s2Tex1: wait 0.3 s, grow from 0
        // to 1.1 in 0.4 s, settle to 1 in 0.3 s, so the step ends about 1.0 s after the click.
        showAlphaMovie(step2, 0.5f, 0);
        showScaleMovie(s2Tex1, 1.1f, 0.4f, 0.3f, 0.3f, () =>
        {
            inAnim = false;
            step++;
        });
    }
    //1、BG002 渐变出 0.3s  背景渐变
    //2、人物 1  显示 ：渐变出显，0.3s
    //3、人物 2出显动画  位置从 13，56  ----- 112,56   0.3s
    //4、人物 2出显动画 ： 0-1 渐变出显动画   0.3s
    //5、人物 2 出显动画： 1-1.1-1   出显传送动画  0.2s  传送动画一般都伴传送隔离带出现，隔离带渐变出或擦出：0.3s

    private void showStep3()
    {
        showAlphaMovie(step3, 0.5f, 0);
        showAlphaMovie(s3Sp1, 0.3f, 0.3f);
        // showAlphaMovie always fades to full opacity, so s3Tex2 gets its own TweenAlpha to reach
        // only 0.75, starting after 0.5 s together with its slide from (13, 56) to (112, 56).
        s3Tex2.GetComponent<UIWidget>().alpha = 0;
        var tweenAlpha = MovieUtils.getComponent<TweenAlpha>(s3Tex2);
        tweenAlpha.delay = 0.5f;
        tweenAlpha.duration = 0.3f;
        tweenAlpha.from = 0;
        tweenAlpha.to = 0.75f;
        tweenAlpha.ResetToBeginning();
        tweenAlpha.PlayForward();
        showPosMovie(s3Tex2, new Vector3(13, 56f), new Vector3(112, 56f), 0.3f, 0.5f);
        // s3Sp2 fades and pops together from 0.7 s; the end of the pop (0.7 + 0.3 + 0.2 = 1.2 s)
        // closes the step.
        showAlphaMovie(s3Sp2, 0.3f, 0.7f);
        showScaleMovie(s3Sp2, 1.1f, 0.3f, 0.2f, 0.7f, () =>
        {
            inAnim = false;
            step++;
        });
    }

    //1、BG002 渐变出：  0.3s       背景渐变
    //2、文本 1 显示 ：从 0.1--1   文本渐变出显动画 ， 0.3s
    //3、人物 2出显动画  位置从 -30，-312  ----- -30，-30   0.3s
    //4、人物 2 隔离带 向外渐变 + 旋转  0.2s
    //5、人物 2 传送隔离带 消失  0.2s   旋转消失
    //6、人物 2 头像脚底阴影出现  0 - 1  0.2s
    //7、人物 2 头像出 ，位置不变  1-1.2-1  0.2s

    private void showStep4()
    {
        showAlphaMovie(step4, 0.5f, 0);
        showAlphaMovie(s4Tex1, 0.3f, 0.3f);
        showPosMovie(s4Tex1, new Vector3(-30, -312), new Vector3(-30, -30f), 0.3f, 0.3f);
        // After s4sp1 pops (0.5 + 0.2 + 0.1 = 0.8 s), s4sp2 fades in and s4sp3 wobbles three times
        // in a row, 0.2 s per wobble.
        showScaleMovie(s4sp1, 1.2f, 0.2f, 0.1f, 0.5f, () =>
        {
            showAlphaMovie(s4sp2, 0.2f, 0);
            RotateOnce(s4sp3, () =>
            {
                RotateOnce(s4sp3, () =>
                {
                    RotateOnce(s4sp3);
                });

            });
        });
        showScaleMovie(s4sp4, 1.2f, 0.2f, 0.1f, 0.7f);
        // s4sp5 pops last, and its end at 1.3 s closes the step while s4sp3's wobbles run on to
        // about 1.4 s.
        showScaleMovie(s4sp5, 1.2f, 0.2f, 0.1f, 1f, () =>
        {
            inAnim = false;
            step++;
        });
    }
    //1、BG002 渐变出     背景出显
    //2、文本 1 出显动画  渐变出显，0.3s
    //3、文本 1 出显动画： -33，-60 -渐变入口 -33，-293    0.3s
    //5、人物 1脚底阴影  出显 0-1   0.2s
    //6、人物 1 头像出 ，位置不变  1-1.2-1  0.2s
    //7、PRESS DOWN 渐变出：  出显  0.3s
    //8、 人物 1 消失，  2秒钟后消失 渐变至0  0.5s

    private void showStep5()
    {
        showAlphaMovie(step5, 0.5f, 0);
        showAlphaMovie(s5Tex1, 0.3f, 0.4f);
        // s5Tex1 rises from (33, -293) to (33, -59) while fading in, both after 0.4 s.
        showPosMovie(s5Tex1, new Vector3(33, -293f), new Vector3(33, -59f), 0.3f, 0.4f);
        showScaleMovie(s5sp1, 1.2f, 0.2f, 0.1f, 0.7f);
        // Instead of waiting for a click, the end of the downTxt fade (at 1.3 s) schedules
        // showBG1toBG2 1.5 s later, which advances to step 6 by itself; Invoke calls the method by
        // name, so renaming it breaks this.
        showAlphaMovie(downTxt, 0.3f, 1f, () =>
        {
            Invoke("showBG1toBG2", 1.5f);
        });
    }

    //1、背景图3 渐变出：出显  0.5s
    //2、光芒 出显动画 ： 缩小-放大  0.2s
    //3、光球 出显动画 ： 缩小-放大  0.2s
    //4、 雷电光球 出显动画 ： 缩小-放大  0.2s   大动作要集中体现震屏的效果  位置晃动， 0.5s钟
    //5、雷电球旋转晃动

    private void showStep6()
    {
        showAlphaMovie(step6, 0.5f, 0);
        showScaleMovie(s6sp1, 1.2f, 0.2f, 0.1f, 0.4f);
        showScaleMovie(s6sp3, 1.2f, 0.2f, 0.1f, 0.7f);
        // Once s6sp5 settles (1.0 s), s6sp8 and s6sp7 each pulse twice at the same time; only
        // s6sp7's second pulse closes the step, at about 1.4 s.
        showScaleMovie(s6sp5, 1.1f, 0.2f, 0.1f, 0.7f, () =>
        {
            ShakeOnce(s6sp8, () =>
            {
                ShakeOnce(s6sp8);
            });
            ShakeOnce(s6sp7, () =>
            {
                ShakeOnce(s6sp7, () =>
                {
                    inAnim = false;
                    step++;
                });
            });
        });
    }

    //1、背景3渐变出：出显  0.5s
    //2、光球 出显动画 ： 缩小-放大  0.2s
    //3、玩家手持光球出显动画  0.3s
    //4、玩家头像左右晃动动画 -10~10~-10 0.3s
    //5、PRESS MSG TO 文本出显动画  0.3s

    private void showStep7()
    {
        showAlphaMovie(step7, 0.5f, 0);
        showScaleMovie(s7sp2, 1.1f, 0.2f, 0.1f, 0.4f);
        showAlphaMovie(s7Tex1, 0.3f, 0.7f);
        // s7sp5 pops from 0.9 s and then wobbles three times; s7sp3 fades in at 1.2 s as s7sp4
        // pops and wobbles three times.
        showScaleMovie(s7sp5, 1.2f, 0.2f, 0.1f, 0.9f, () =>
        {
            RotateOnce(s7sp5, () =>
            {
                RotateOnce(s7sp5, () =>
                {
                    RotateOnce(s7sp5);
                });
            });
        });
        showAlphaMovie(s7sp3, 0.2f, 1.2f);
        // Only s7sp4's last wobble closes the step: 1.2 + 0.2 + 0.1 + 3 × 0.2 = 2.1 s.
        showScaleMovie(s7sp4, 1.2f, 0.2f, 0.1f, 1.2f, () =>
        {
            RotateOnce(s7sp4, () =>
            {
                RotateOnce(s7sp4, () =>
                {
                    RotateOnce(s7sp4, () =>
                    {
                        inAnim = false;
                        step++;
                    });
                });
            });
        });
    }

    //1、背景3渐变出：出显  0.5s
    //2、金币2 出显动画：  0.3s
    //3、结晶粉1 出显动画： 缩小-放大  0.3s
    //4、结晶粉2出显动画 ： 缩小-放大  0.2s
    //5、结晶粉3动画 雷电球发射到最右方  然后缩小 0.3s

    private void showStep8()
    {
        showAlphaMovie(step8, 0.5f, 0.0f);
        // s8Tex1 crosses the screen in three legs: from x -885 to -16 in 0.15 s, creeping to 30
        // over 0.7 s, then out to 888 in 0.15 s.
        showPosMovie(s8Tex1, new Vector3(-885, -373f), new Vector3(-16, -373f), 0.15f, 0f,
        () =>
        {
            showPosMovie(s8Tex1, new Vector3(-16, -373f), new Vector3(30, -373f), 0.7f, 0f,
            () =>
            {
                showPosMovie(s8Tex1, new Vector3(30, -373f), new Vector3(888, -373f), 0.15f, 0f,
                () =>
                {
                    // After the sweep the object is hidden and the first-combat request goes out;
                    // this step changes neither inAnim nor step.
                    s8Tex1.SetActive(false);
                    Socket.Send(CMD.Role_firstCombat);
                });
            });
        });
      

    }
    //1、背景图4渐变出 ： 背景渐变出
    //2、一闪动画：放大-缩小
    //3、光球渐变正常播放： 0.5s
    //4、光球放大将背景图渐变遮住---切换下一背景图
    //5、境界门 境界门动画   0.3s
    //6、出现文本框 文本框出现  0.3S 
    //7、开始剧情 1秒后开始剧情

    private void showStep9()
    {
        showAlphaMovie(step9, 0.5f, 0);
        // s9Tex1 pops with no delay (0.5 s up, 0.2 s back), and s9sp1 fades in from 0.5 s.
        showScaleMovie(s9Tex1, 1.1f, 0.5f, 0.2f, 0);
        showAlphaMovie(s9sp1, 0.3f, 0.5f);
        var scale = MovieUtils.getComponent<TweenScale>(s9sp3);
        scale.delay = 0.7f;
        scale.duration = 0.3f;
        // A start scale of (0, 1, 1) opens s9sp3 horizontally only, from 0.7 s to 1.0 s.
        scale.from = new Vector3(0f, 1f, 1f);
        scale.to = Vector3.one;
        scale.ResetToBeginning();
        scale.PlayForward();
        // Old handlers are cleared first so only this one-shot callback runs when the opening
        // finishes.
        scale.onFinished.Clear();
        EventDelegate.Add(scale.onFinished, () =>
        {
            s9txt.gameObject.SetActive(true);
            inAnim = false;
            step++;
        }, true);
    }

    //1、背景图5渐变出 ： 背景渐变出
    //2、成就门 成就传送动画 0.3S
    //3、成就门光柱出现 渐变出 0.2S
    //4、文本框 出现   0.3s
    //5、播放主页剧情动画 1秒后播放

    private void showStep10()
    {
        showAlphaMovie(step10, 0.5f, 0);
        // s10sp2 walks from x 32 to 82 over 0.5 s, while the pops and the slide of s10sp1 follow
        // from 0.5 s and 0.8 s.
        showPosMovie(s10sp2, new Vector3(32, 17), new Vector3(82, 17f), 0.5f, 0f);
        showScaleMovie(s10sp8, 1.2f, 0.2f, 0.1f, 0.5f);
        showScaleMovie(s10sp4, 1.1f, 0.2f, 0.1f, 0.5f);
        showPosMovie(s10sp1, new Vector3(-131, 21), new Vector3(-102, 21f), 0.2f, 0.8f);
        showAlphaMovie(s10sp3, 0.2f, 0.9f);

        var scale = MovieUtils.getComponent<TweenScale>(s10sp7);
        scale.delay = 0.8f;
        scale.duration = 0.3f;
        scale.from = new Vector3(0f, 1f, 1f);
        scale.to = Vector3.one;
        scale.ResetToBeginning();
        scale.PlayForward();
        scale.onFinished.Clear();
        EventDelegate.Add(scale.onFinished, () =>
        {
            s10txt.gameObject.SetActive(true);
            // The last step does not clear inAnim; three seconds after s10txt appears,
            // showBG2toIndex hides this panel and opens the next one.
            Invoke("showBG2toIndex", 3f);
        }, true);
    }
    #endregion
    #region 动画播放类


    //调用位置移动动画
    private void showPosMovie(GameObject image, Vector3 v1, Vector3 v2, float duration, float delay, Action callback = null)
    {
        // The position is set before activation so the object never shows for a frame at its old
        // place.
        image.transform.localPosition = v1;
        image.SetActive(true);
        var tp = MovieUtils.getComponent<TweenPosition>(image);
        tp.delay = delay;
        tp.duration = duration;
        tp.from = v1;
        tp.to = v2;
        tp.ResetToBeginning();
        tp.PlayForward();
        // Clearing drops handlers left by an earlier call on the same object, such as the previous
        // leg of step 8's chain, so each callback runs once.
        tp.onFinished.Clear();
        if (callback != null)
        {
            // The true argument registers the delegate as one-shot, so it is removed after it
            // fires.
            EventDelegate.Add(tp.onFinished, () =>
            {
                {
                    callback();
                }
            }, true);
        }
    }
    //渐变出现
    private void showAlphaMovie(GameObject image, float duration, float delay, Action callback = null)
    {
        // Requires a UIWidget on the object; alpha is zeroed before activation so the fade does
        // not start from the widget's previous opacity.
        image.GetComponent<UIWidget>().alpha = 0;
        image.SetActive(true);
        var ta = MovieUtils.getComponent<TweenAlpha>(image);
        ta.delay = delay;
        ta.duration = duration;
        ta.from = 0;
        ta.to = 1;
        ta.ResetToBeginning();
        ta.PlayForward();
        ta.onFinished.Clear();
        if (callback != null)
        {
            EventDelegate.Add(ta.onFinished, () =>
            {
                callback();
            }, true);
        }
    }
    //放大缩小出现
    private void showScaleMovie(GameObject image, float scale, float duration1, float duration2, float delay, Action callback = null)
    {
        // Two phases on one TweenScale: after the delay, grow from 0 to scale over duration1, then
        // shrink from scale back to 1 over duration2; e.g. 1.2, 0.2, 0.1 gives 0→1.2→1 in 0.3 s
        // after the delay.
        image.transform.localScale = new Vector3(0f, 0f, 0f);
        image.SetActive(true);
        var ts = MovieUtils.getComponent<TweenScale>(image);
        ts.delay = delay;
        ts.duration = duration1;
        ts.from = Vector3.zero;
        ts.to = new Vector3(scale, scale, scale);
        ts.ResetToBeginning();
        ts.PlayForward();
        ts.onFinished.Clear();
        EventDelegate.Add(ts.onFinished, () =>
        {
            // The second phase reconfigures the same tween with no delay; the scale is pinned
            // first so the restart begins exactly at the peak.
            image.transform.localScale = new Vector3(scale, scale, scale);
            ts.delay = 0;
            ts.duration = duration2;
            ts.from = new Vector3(scale, scale, scale);
            ts.to = Vector3.one;
            ts.ResetToBeginning();
            ts.PlayForward();
            ts.onFinished.Clear();
            // callback runs only after the second phase, so a step's completion is tied to the
            // settle, not the peak.
            if (callback != null)
            {
                EventDelegate.Add(ts.onFinished, () =>
                {
                    callback();
                }, true);
            }
        }, true);
    }
    //震动一下
    private void ShakeOnce(GameObject image, Action callback = null)
    {
        // Pulses from 1 to 1.2 and back, 0.1 s each way, on the same TweenScale that
        // showScaleMovie uses, so a later call on the same object replaces the earlier one's
        // settings and callbacks.
        var ts = MovieUtils.getComponent<TweenScale>(image);
        ts.delay = 0;
        ts.duration = 0.1f;
        ts.from = Vector3.one;
        ts.to = new Vector3(1.2f, 1.2f, 1.2f);
        ts.ResetToBeginning();
        ts.PlayForward();
        ts.onFinished.Clear();
        EventDelegate.Add(ts.onFinished, () =>
        {
            ts.delay = 0;
            ts.duration = 0.1f;
            ts.from = new Vector3(1.2f, 1.2f, 1.2f);
            ts.to = Vector3.one;
            ts.ResetToBeginning();
            ts.PlayForward();
            ts.onFinished.Clear();
            if (callback != null)
            {
                EventDelegate.Add(ts.onFinished, () =>
                {
                    callback();
                }, true);
            }
        }, true);
    }
    //旋转一次
    private void RotateOnce(GameObject image, Action callback = null)
    {
        // Tilts to -30 degrees around z in 0.1 s and back in 0.1 s; three chained calls make a 0.6
        // s wobble.
        var tr = MovieUtils.getComponent<TweenRotation>(image);
        tr.delay = 0;
        tr.duration = 0.1f;
        tr.from = Vector3.zero;
        tr.to = new Vector3(0, 0, -30);
        tr.ResetToBeginning();
        tr.PlayForward();
        tr.onFinished.Clear();

        EventDelegate.Add(tr.onFinished, () =>
        {
            tr.delay = 0;
            tr.duration = 0.1f;
            tr.from = new Vector3(0, 0, -30);
            tr.to = Vector3.zero;
            tr.ResetToBeginning();
            tr.PlayForward();
            tr.onFinished.Clear();
            if (callback != null)
            {
                EventDelegate.Add(tr.onFinished, () =>
                {
                    callback();
                }, true);
            }
        }, true);
    }

    private void showBG1toBG2()
    {
        // BG2 is activated before the slide; both backgrounds first nudge 20 units right in 0.2 s,
        // then BG1 leaves to x -650 while BG2 moves from 670 to 0 in 0.5 s.
        BG2.SetActive(true);
        showPosMovie(BG1, new Vector3(0, 421), new Vector3(20, 421), 0.2f, 0, () =>
        {
            showPosMovie(BG1, new Vector3(20, 421), new Vector3(-650, 421), 0.5f, 0, () =>
            {

            });
        });
        showPosMovie(BG2, new Vector3(650, 372), new Vector3(670, 372), 0.2f, 0, () =>
        {
            showPosMovie(BG2, new Vector3(670, 372), new Vector3(0, 372), 0.5f, 0, () =>
            {
                // Advancing and calling show() here starts step 6 without a click and sets inAnim
                // again.
                step++;
                show();
            });
        });
    }

    private void showBG2toIndex()
    {
        // Reached only through Invoke from step 10; hides this panel through main and opens the
        // opening-movie panel.
        main.hideNewFirstMovie();
        main.showOpenMoviePanel();
    }
    #endregion
}
