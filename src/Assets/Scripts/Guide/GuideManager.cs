/*
 * Runs a step-by-step tutorial overlay. Screens register their buttons against guide ids through
 * bind, and a trigger string passed to checkShow picks the guide record to show. showGuide either
 * shows plain dialogue or, when a button is bound, clones that button onto the overlay, points an
 * arrow at it and forwards the clone's click to the real button. Each step ends through delayCheck
 * and checkNext, which run any callback registered with bindFinish and then follow next_id until
 * it reaches zero.
 */
using System;
using UnityEngine;

/// <summary>
/// 引导类
/// </summary>
public class GuideManager : BaseMonoBehaviour
{
    public GameObject skip;
    public GameObject arrow;
    /// <summary>
    /// Full-screen blocker behind the dialogue; its clicks go to BlackClick.
    /// </summary>
    public GameObject black;
    public GuideMessage msgBox;
    UIPanel panel;

    /// <summary>
    /// fromTarget is the real bound button and target is its clone parented to this overlay;
    /// movieObj is kept so that OnDisable can destroy a movie that is still running.
    /// </summary>
    GameObject fromTarget;
    GameObject target;
    GameObject movieObj;

    /// <summary>
    /// Maps a guide id to the GuideInfo stored by bind. The Hashtable indexer returns null for a
    /// missing id, and showGuide uses that null to choose Talk over Tip.
    /// </summary>
    System.Collections.Hashtable btnList;
    /// <summary>
    /// Fetched lazily from Cache in checkShow and bind. checkNext reads gList, so one of those two
    /// methods must run before a chain advances.
    /// </summary>
    CacheWrap<guide> gList;
    CacheWrap<guide_trigger> triggerList;
    System.Collections.Hashtable finishList;

    guide nowGuide;
    Type nowType;
    GuideInfo gInfo;
    /// <summary>
    /// True while a guide is showing; cleared on skip or when the chain ends.
    /// </summary>
    public bool isGuide = false;
    /// <summary>
    /// Set by delayCheck and cleared again at once by checkNext; BlackClick ignores clicks while it
    /// is set.
    /// </summary>
    bool isCheck;
    /// <summary>
    /// Marks a guide that is waiting for its button to be bound; checkGuide retries it.
    /// </summary>
    bool checkShowGuide;


    /// <summary>
    /// Starts hidden, wires the blocker and skip handlers, and sets the localized skip label.
    /// </summary>
    public void Awake()
    {
        if (panel == null)
        {
            panel = GetComponent<UIPanel>();
        }
        gameObject.SetActive(false);

        UIEventListener.Get(black).onClick = BlackClick;
        UIEventListener.Get(skip).onClick = skipClick;
        skip.GetComponent<UILabel>().text = Manager.Language.GetString("GuideManager.skip", string.Empty);
    }

    /// <summary>
    /// Hides the chat panel and the hero while the overlay is visible.
    /// </summary>
    public void OnEnable()
    {
        main.chatPanel.gameObject.SetActive(false);
        main.hideHero();
    }
    /// <summary>
    /// Puts music volume back to full.
    /// </summary>
    public void OnDisable()
    {
        SoundManager.SetVolumeMusic(1.0f);
        if (movieObj != null)
            GameObject.Destroy(movieObj);
    }

    public void showGuide(int id)
    {
        guide info = (guide)CacheData.Instance.GuideList[id];
        showGuide(info);
    }


    /// <summary>
    /// Called after screens bind their buttons, so a deferred click guide can now find its
    /// GuideInfo.
    /// </summary>
    public void checkGuide()
    {
        if (checkShowGuide)
            showGuide(nowGuide);
    }

    //显示引导
    public void showGuide(guide info)
    {
        if (btnList == null)
        {
            btnList = new System.Collections.Hashtable();
        }
        nowGuide = info;
        isGuide = true;
        gInfo = (GuideInfo)btnList[info.id];
        arrow.SetActive(false);
        //只显示btn 引导的时候
        if (info.click == 1 && gInfo == null)
        {
            checkShowGuide = true;
            return;
        }

        if (!string.IsNullOrEmpty(info.voice))
        {
            Debuger.Log("[Guide voice]-> " + info.voice + " ");
            SoundUtils.PlayGuideSFX(info.voice);
        }

        checkShowGuide = false;
        // The overlay is shown only when main.canShowGuide() allows it; all state below is still
        // updated when it stays hidden.
        gameObject.SetActive(main.canShowGuide());
        // Type 3 shows no blocker, so the screen underneath stays clickable.
        black.SetActive(info.type != 3);
        if (string.IsNullOrEmpty(info.movie))
        {
            // With no binding, a Talk step gets a fresh GuideInfo that holds only the id; a
            // binding makes it a Tip step.
            if (gInfo == null)
            {

                gInfo = new GuideInfo();
                gInfo.id = info.id;

                nowType = Type.Talk;
            }
            else
            {
                nowType = Type.Tip;
            }

            if (nowType == Type.Tip)
            {
                GameObject btn = gInfo.btn;
                fromTarget = btn;
                if (target != null)
                {
                    target.SetActive(false);
                    GameObject.Destroy(target);
                }

                // The clone is briefly placed under the original's parent so that copying local
                // scale, rotation and position matches the original on screen, and is then moved
                // under this overlay. The arrow uses the original's world position converted into
                // the UI camera's local space.
                target = NGUITools.AddChild(gameObject, btn);
                target.SetActive(true);
                target.transform.parent = fromTarget.transform.parent;
                Vector3 toPos = UICamera.mainCamera.transform.InverseTransformPoint(btn.transform.position);
                showArrow(toPos, gInfo.deff, gInfo.dir);
                target.transform.localScale = btn.transform.localScale;
                target.transform.localRotation = btn.transform.localRotation;
                target.transform.localPosition = btn.transform.localPosition;
                target.transform.parent = this.transform;
                target.SetActive(true);


                // With noClick set, the clone only shows the button: its colliders are removed so
                // clicks reach the blocker and BlackClick. Otherwise it copies the current sprite
                // and routes its click to ButtonClick.
                if (!gInfo.noClick)
                {
                    UISprite sp = fromTarget.GetComponent<UISprite>();
                    if (sp != null)
                    {
                        UISprite t = target.GetComponent<UISprite>();
                        t.spriteName = sp.spriteName;
                    }
                    UIEventListener.Get(target).onClick = ButtonClick;
                }
                else
                {
                    BoxCollider[] cs = target.GetComponentsInChildren<BoxCollider>();
                    for (int i = 0; i < cs.Length; i++)
                    {
                        GameObject.DestroyImmediate(cs[i]);
                    }
                }

                // Enables both the clone and the original, so a disabled original still looks and
                // works active during the guide.
                UIButton btn1 = target.GetComponent<UIButton>();
                if (btn1)
                {
                    btn1.isEnabled = true;
                    btn1 = fromTarget.GetComponent<UIButton>();
                    btn1.isEnabled = true;
                }

                // delayCheck is handed to the message box as the continuation that advances the
                // chain.
                msgBox.show(info.desc, info.model, delayCheck);
            }
            else if (nowType == Type.Talk)
            {
                msgBox.show(info.desc, info.model, delayCheck);
                target = null;
                arrow.SetActive(false);
            }

            //------------------调整msgBox在屏幕上的位置------------------
            float f = (100 - info.style) / 100f;
            float h = 1000 * f - 500;
            msgBox.transform.localPosition = new Vector3(0f, h);
        }
        else if (info.movie == "movie1")
        {
            msgBox.show(info.desc, info.model, null);
            msgBox.transform.localPosition = new Vector3(0f, 120);
            fromTarget = null;
            target = null;
            arrow.SetActive(false);
            GuideMovie1 movie = ToolKit.loadPrefab<GuideMovie1>("panles/guide/movie1", transform, "movie1");
            movieObj = movie.gameObject;
            movie.showGuide(() =>
            {
                GameObject.Destroy(movie.gameObject);
                movie.gameObject.SetActive(false);
            });
        }
        else if (info.movie == "movie2")
        {
            msgBox.show(info.desc, info.model, null);
            msgBox.transform.localPosition = new Vector3(0f, 120);
            fromTarget = null;
            target = null;
            arrow.SetActive(false);
            GuideMovie2 movie = ToolKit.loadPrefab<GuideMovie2>("panles/guide/movie2", transform, "movie2");
            movieObj = movie.gameObject;
            movie.showGuide(() =>
            {
                GameObject.Destroy(movie.gameObject);
                movie.gameObject.SetActive(false);
            });
        }
        else
        {
            // An unknown movie name is only logged; the state set above stays as it is.
            Debuger.Log(info.movie + " 不支持！");
        }
    }

    //设置箭头
    public void showArrow(Vector3 toPos, Vector3 deff, Dir dir)
    {
        if (dir == Dir.UP)
        {
            arrow.transform.localRotation = Quaternion.identity;
            arrow.transform.localScale = new Vector3(1, 1, 0);
            arrow.transform.localPosition = new Vector3(toPos.x, toPos.y + 60) + deff;
        }
        else if (dir == Dir.DOWN)
        {
            arrow.transform.localRotation = Quaternion.identity;
            arrow.transform.localScale = new Vector3(1, -1, 0);
            arrow.transform.localPosition = new Vector3(toPos.x, toPos.y - 10) + deff;
        }
        else if (dir == Dir.LEFT)
        {
            arrow.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 90));
            arrow.transform.localScale = new Vector3(1, 1, 0);
            arrow.transform.localPosition = new Vector3(toPos.x - 80, toPos.y) + deff;
        }
        else if (dir == Dir.RIGHT)
        {
            arrow.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, -90));
            arrow.transform.localScale = new Vector3(1, 1, 0);
            arrow.transform.localPosition = new Vector3(toPos.x + 80, toPos.y) + deff;
        }
        arrow.SetActive(true);
    }

    /// <summary>
    /// Ends the whole guide without running finish callbacks or later steps.
    /// </summary>
    private void skipClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        isGuide = false;
        if (target)
        {
            target.SetActive(false);
            GameObject.Destroy(target);
        }

        gameObject.SetActive(false);
    }

    /// <summary>
    /// Calls the original button's own onClick with the original as sender, so the screen reacts as
    /// if the real button was pressed. The overlay is then hidden, and checkNext may show it again
    /// for the next step.
    /// </summary>
    private void ButtonClick(GameObject obj)
    {
        // 複製品 呼叫原按鈕 OnClick
        if (fromTarget != null)
        {
            UIEventListener l = UIEventListener.Get(fromTarget);
            if (l.onClick != null)
            {
                l.onClick(fromTarget);
            }
        }

        target.SetActive(false);
        GameObject.Destroy(target);
        gameObject.SetActive(false);

        delayCheck();
    }

    /// <summary>
    /// On a Tip step the blocker only advances noClick guides; a normal tip must be finished
    /// through its clone. On a Talk step any blocker click advances the dialogue.
    /// </summary>
    public void BlackClick(GameObject obj)
    {
        if (isCheck) return;

        if (nowType == Type.Tip)
        {
            //特殊引导（只有对话专用）
            if (gInfo != null && gInfo.noClick)
            {
                if (target != null)
                {
                    target.SetActive(false);
                    GameObject.Destroy(target);
                }

                msgBox.showTalk();
            }
        }
        else
        {
            msgBox.showTalk();
        }
    }

    /// <summary>
    /// An unknown trigger is ignored silently. Triggers whose text contains "level" first open the
    /// index panel.
    /// </summary>
    public void checkShow(string triggerStr)
    {
        if (triggerList == null) triggerList = Cache.GuideTriggerList;
        if (gList == null) gList = Cache.GuideList;
        guide_trigger trigger = (guide_trigger)triggerList[triggerStr];
        if (trigger != null)
        {
            guide info = (guide)gList[trigger.guide_id];
            Debuger.Log("[Guide trigger]-> " + triggerStr + " ");
            if (info != null)
            {
                checkShowGuide = false;
                if (triggerStr.IndexOf("level", System.StringComparison.Ordinal) != -1)
                    main.showIndexPanel();
                showGuide(info);
            }
            else
            {
                Debuger.Log("guide" + trigger.guide_id + " 引导数据配置错误");
            }
        }
    }


    void delayCheck()
    {
        isCheck = true;
        checkNext();
    }

    //查找下一个引导
    public void checkNext()
    {
        isCheck = false;
        checkFinish();
        if (Data.mystery.isGuide)
        {
            Debuger.Log("[Mystery Guide]");
            if (target == null)
                gameObject.SetActive(false);
            return;
        }

        if (target != null)
        {
            target.SetActive(false);
            GameObject.Destroy(target);
        }

        // next_id 0 ends the chain, and the role level is reported through Manager.setExtData.
        if (nowGuide.next_id == 0)
        {
            isGuide = false;
            gameObject.SetActive(false);
            Debuger.Log("[Guide Over]");

            //检测新手引导 完成情况
            System.Collections.Generic.Dictionary<string, string> extData = new System.Collections.Generic.Dictionary<string, string>();
            extData.Add("ACTION_BI", "YOUR_EVENT_TOKEN");
            extData.Add("ROLE_LEVEL", "" + Data.role.level);
            Manager.setExtData(extData);
        }
        else
        {
            Debuger.Log("[Guide Next]->" + nowGuide.next_id);
            guide next = (guide)gList[nowGuide.next_id];
            if (next != null)
            {
                showGuide(next);
            }
            else
            {
                Debuger.Log("guide" + nowGuide.next_id + " 引导数据配置错误");
            }
        }
    }

    //检查结束
    public void checkFinish()
    {
        if (finishList == null) return;
        System.Action act = (System.Action)finishList[nowGuide.id];
        if (act != null)
        {
            act();
        }
    }

    /// <summary>
    /// Each guide id holds one action; a later call replaces the earlier one.
    /// </summary>
    public void bindFinish(int guideId, System.Action act)
    {
        if (finishList == null)
        {
            finishList = new System.Collections.Hashtable();
        }
        finishList[guideId] = act;
    }

    /// <summary>
    /// Every id in the list is mapped to the same button and settings, and binding an id again
    /// overwrites its earlier entry.
    /// </summary>
    public void bind(GameObject btn, System.Collections.ArrayList guideList, Vector2 deff = new Vector2(), Dir dir = Dir.UP, bool noClick = false)
    {
        if (gList == null) gList = Cache.GuideList;
        if (btnList == null)
        {
            btnList = new System.Collections.Hashtable();
        }
        if (guideList != null)
        {
            for (int i = 0; i < guideList.Count; i++)
            {
                GuideInfo info = new GuideInfo();
                info.id = (int)guideList[i];
                info.btn = btn;
                info.deff = deff;
                info.dir = dir;
                info.noClick = noClick;

                btnList[info.id] = info;
            }
        }
    }

    public void bind(GameObject btn, int guideId, Vector2 deff = new Vector2(), Dir dir = Dir.UP, bool noClick = false)
    {
        bind(btn, new System.Collections.ArrayList() { guideId }, deff, dir, noClick);
    }

    /// <summary>
    /// Removes every id bound to this button. The ids are collected first because a Hashtable
    /// cannot be changed while its values are being enumerated.
    /// </summary>
    public void unbind(GameObject btn, int guideId = 0)
    {
        if (btnList == null) return;
        System.Collections.ICollection col = btnList.Values;
        System.Collections.ArrayList willDel = new System.Collections.ArrayList();
        foreach (GuideInfo o in col)
        {
            if (o.btn == btn)
            {
                willDel.Add(o.id);
            }
        }
        for (int i = 0; i < willDel.Count; i++)
        {
            int del = (int)willDel[i];
            btnList.Remove(del);
        }
    }

    public enum Dir
    {
        UP, DOWN, LEFT, RIGHT
    }

    public enum Type
    {
        Talk, Tip
    }

    /// <summary>
    /// Binding record linking a guide id to the button it highlights, the arrow direction and
    /// offset, and whether the clone stays unclickable.
    /// </summary>
    public class GuideInfo
    {
        public GameObject btn;
        public Dir dir;
        public int id;
        public Vector2 deff;
        public bool noClick;
    }
}
