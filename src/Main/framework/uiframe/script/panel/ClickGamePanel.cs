/*
 * Runs a dungeon-event mini-game panel in one of two modes chosen by the event's type. Type 2 is a
 * timed tapping game on a goblin, and any other type takes a chest path that opens on one tap.
 * show(info) resets the view and stores the event, and onClick then starts or advances the game.
 * Both modes end by sending a Rich_event request and hiding the panel after a delay through
 * showHide. The reply reaches onInfoBack, which types out the event's completion text. isPlaying,
 * timeNow and tapCount carry state between show, onClick and the repeating showTime timer.
 */
using System;
using System.Collections;
using UnityEngine;

#region
using JetBrains.Annotations;
#endregion

[UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]

public class ClickGamePanel : BaseMonoBehaviour
{
    public UILabel talkTxt;
    public TypewriterEffect typeEffect;
    public GameObject dropCoinPerfeb;
    public GameObject dropBoxPerfeb;
    public GameObject container;
    public UILabel descTxt;
    public UILabel timeTxt;
    public UILabel countTxt;
    public UILabel nameTxt;
    public AvatarPanel avatarPanel;
    public GameObject chest;
    public GameObject goblin;
    public GameObject arrow;
    public UISpriteAnimation bigChest;
    public UISpriteAnimation chestLight;
    public UISpriteAnimation hit;
    public UISprite nameSign;
    public HeroBox hero;
    private dungeon_event _info;
    private bool isPlaying;
    /// <summary>
    /// Length in seconds of a tapping round; show copies it into timeNow, which showTime counts
    /// down once per second.
    /// </summary>
    private const int timeMax = 10;
    private int timeNow;
    private int tapCount;
    private Vector2 initPos;
    /// <summary>
    /// Spawned coin and box drops in spawn order, so index 0 is always the oldest one still
    /// tracked.
    /// </summary>
    private ArrayList coinList;
    private bool isGuide;

    /// <summary>
    /// The chest and the goblin share one click handler. The goblin's starting local position is
    /// saved once so every shake returns it to the same spot.
    /// </summary>
    public void Awake()
    {
        UIEventListener.Get(bigChest.gameObject).onClick = onClick;
        UIEventListener.Get(goblin).onClick = onClick;
        initPos = goblin.transform.localPosition;
        hit.gameObject.SetActive(false);
        coinList = new ArrayList();
    }

    public void OnEnable()
    {
        if (Socket != null)
        {
            // Paired with the removal in OnDisable, so a hidden panel no longer reacts to
            // Rich_event replies.
            Socket.addCallBack(CMD.Rich_event, onInfoBack);
            main.gameGuide.bind(goblin, 17011, Vector2.zero, GuideManager.Dir.UP, false);            
            if (Data.mystery.isGuide)
            {
                // nowGuide is pre-incremented, so each enable and each disable during the guide
                // moves it forward one step.
                main.gameGuide.showGuide(++Data.mystery.nowGuide);
            }
        }
    }

    public void OnDisable()
    {
        if (Socket != null)
        {
            Socket.removeCallBack(CMD.Rich_event, onInfoBack);
            if (Data.mystery.isGuide)
            {
                main.gameGuide.showGuide(++Data.mystery.nowGuide);
            }
        }
        // Drops any pending showTime, showChest or showHide call so it cannot fire while the panel
        // is closed or after a later show.
        CancelInvoke();
    }

    void showGuide()
    {
        isGuide = true;
    }

    private void onInfoBack(LitJson.JsonData msg)
    {
        if (isGuide)
        {
            main.gameGuide.checkNext();
            isGuide = false;
        }
        // The reply's contents are not read; the text comes from the event stored by show.
        talkTxt.text = _info.done_des;
        typeEffect.ResetToBeginning();
        // The trailing true makes the handler one-shot, so the arrow appears once this typing
        // finishes and the handler is not kept for later runs.
        EventDelegate.Add(typeEffect.onFinished, delegate { arrow.gameObject.SetActive(true); }, true);
    }

    private void onClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        arrow.gameObject.SetActive(false);
        if (_info.type == 2)
        {
            // The first click only starts the round. It starts the timer with its first tick after
            // 1 second, zeroes the count and stops the idle wobble, and the click itself is not
            // counted.
            if (!isPlaying)
            {
                isPlaying = true;
                InvokeRepeating("showTime", 1f, 1f);
                tapCount = 0;
                var tweenRotation = goblin.GetComponent<TweenRotation>();
                tweenRotation.enabled = false;
            }
            else if (timeNow > 0)
            {
                ++tapCount;
                hit.gameObject.SetActive(true);
                hit.ResetToBeginning();
                hit.Play();
                var model = goblin.GetComponent<UISprite>();
                var tween = TweenColor.Begin(goblin, 0.3f, new Color(1f, 0f, 0f, 1f));
                tween.ResetToBeginning();
                tween.PlayForward();
                EventDelegate.Add(tween.onFinished, delegate { model.color = new Color(1f, 1f, 1f, 1f); });
                // With 2 the goblin makes three random hops (count 2, 1, 0) and then moves back to
                // initPos.
                shake(2, initPos, goblin);
                // Random.Range with ints excludes the upper bound and gives 1..99. Values below 85
                // (84 of 99) spawn a coin, and the rest spawn a box.
                var coinGo = NGUITools.AddChild(container,
                    UnityEngine.Random.Range(1, 100) < 85 ? dropCoinPerfeb : dropBoxPerfeb);
                var anim = coinGo.GetComponent<UISpriteAnimation>();
                anim.ResetToBeginning();
                anim.Play();
                // A random sign on x mirrors the drop horizontally.
                coinGo.transform.localScale = new Vector2(UnityEngine.Random.Range(1, 100) > 50 ? 1 : -1, 1);
                coinGo.transform.localPosition = new Vector2(UnityEngine.Random.Range(-60, 60),
                    UnityEngine.Random.Range(-30, 30));
                hit.transform.localPosition = new Vector2(UnityEngine.Random.Range(-30, 30),
                    -1 + UnityEngine.Random.Range(-30, 30));
                countTxt.text = string.Format(Manager.Language.GetString("ClickGamePanel.countTxt"), tapCount);
                coinList.Add(coinGo);
                // Keeps at most 20 tracked drops. When the 21st arrives, the oldest is destroyed
                // after one second and removed from the list.
                if (coinList.Count > 20)
                {
                    var coinItem = (GameObject) coinList[0];
                    Destroy(coinItem, 1);
                    coinList.RemoveAt(0);
                }
            }
        }
        else
        {
            // On the chest path, one click sends params 0, and isPlaying blocks repeat requests.
            // The chest opens 0.1 seconds later.
            if (!isPlaying)
            {
                var data = new LitJson.JsonData();
                data["params"] = 0;
                Socket.Send(CMD.Rich_event, data, null);
                isPlaying = true;
                Invoke("showChest", 0.1f);
            }
        }
    }

    /// <summary>
    /// Runs every second from InvokeRepeating. Starting from 10, the first ten calls count down to
    /// 0, and the eleventh stops the timer, sends the tap count and hides the panel 2 seconds
    /// later.
    /// </summary>
    void showTime()
    {
        if (timeNow > 0)
        {
            --timeNow;
            timeTxt.text = string.Format(Manager.Language.GetString("ClickGamePanel.timeTxt"),
                StringUtil.timeFormat(timeNow, false, false));
        }
        else
        {
            Tip.show(Manager.Language.GetString("ClickGamePanel.showTime.tip"), 20);
            CancelInvoke("showTime");
            var data = new LitJson.JsonData();
            data["params"] = tapCount;
            Socket.Send(CMD.Rich_event, data, null);
            Invoke("showHide", 2);
        }
    }

    /// <summary>
    /// Plays the opening and glow animations, stops the chest's wobble and schedules the hide 2
    /// seconds later.
    /// </summary>
    void showChest()
    {
        bigChest.Play();
        chestLight.Play();
        descTxt.text = string.Empty;
        var tweenRotation = bigChest.GetComponent<TweenRotation>();
        tweenRotation.enabled = false;
        Invoke("showHide", 2);
    }

    /// <summary>
    /// Deactivating the panel triggers OnDisable, and then the drops spawned under container are
    /// removed.
    /// </summary>
    void showHide()
    {
        gameObject.SetActive(false);
        TransformUtils.removeAllChilds(container, false);
    }

    /// <summary>
    /// Entry point for an event. It must run before any click, because onClick and onInfoBack read
    /// _info.
    /// </summary>
    public void show(dungeon_event info)
    {
        // Clearing isPlaying lets the first click of the new event start it.
        isPlaying = false;
        gameObject.SetActive(true);
        _info = info;
        nameTxt.text = HeroConstants.getHeroName(Data.role.role_name, Data.hero.master.quality);
        hero.show(Data.hero.master.mod, Data.hero.master.quality);
        arrow.gameObject.SetActive(false);
        talkTxt.text =
            !string.IsNullOrEmpty(info.event_des) ? info.event_des : Manager.Language.GetString("ClickGamePanel.talkTxt");
        typeEffect.ResetToBeginning();
        EventDelegate.Add(typeEffect.onFinished, delegate { arrow.gameObject.SetActive(true); }, true);

        // The goblin, timer and counter show only for type 2, and the chest objects only for type
        // 4.
        goblin.SetActive(info.type == 2);
        bigChest.gameObject.SetActive(info.type == 4);
        chest.gameObject.SetActive(info.type == 4);
        timeTxt.gameObject.SetActive(info.type == 2);
        countTxt.gameObject.SetActive(info.type == 2);

        if (info.type == 2)
        {
            nameSign.spriteName = "goblinword";
            nameSign.MakePixelPerfect();
            hit.ResetToBeginning();
            hit.gameObject.SetActive(false);
            descTxt.text = Manager.Language.GetString("ClickGamePanel.descTxt.1");
            avatarPanel.show(true, info.model, "sheif", true);
            // Restarts the countdown from the full round length for each new event.
            timeNow = timeMax;
            timeTxt.text = string.Format(Manager.Language.GetString("ClickGamePanel.timeTxt"),
                StringUtil.timeFormat(timeNow, false, false));
            countTxt.text = string.Format(Manager.Language.GetString("ClickGamePanel.countTxt"), 0);
            var tweenRotation = goblin.GetComponent<TweenRotation>();
            tweenRotation.enabled = true;
        }
        else
        {
            nameSign.spriteName = "chestword";
            nameSign.MakePixelPerfect();
            descTxt.text = Manager.Language.GetString("ClickGamePanel.descTxt.2");
            avatarPanel.show(false, null, "sheif", true);
            // The chest animations are rewound and paused, so they play only when showChest runs.
            bigChest.ResetToBeginning();
            bigChest.Pause();
            chestLight.ResetToBeginning();
            chestLight.Pause();
            var tweenRotation = bigChest.GetComponent<TweenRotation>();
            tweenRotation.enabled = true;
        }
        avatarPanel.avatar1.showEmotion(BaseAvatar.Face.Love);
    }

    /// <summary>
    /// Tweens go to a random point within 40 units of init over 0.1 seconds, reusing one
    /// TweenPosition or adding it if absent. While count is above 0, each finished hop chains
    /// another call with count one lower. At 0, the finish tweens from the last target back to
    /// init.
    /// </summary>
    void shake(int count, Vector2 init, GameObject go)
    {
        var tp = go.GetComponent<TweenPosition>();

        if (tp == null)
        {
            tp = go.AddComponent<TweenPosition>();
        }
        tp.duration = 0.1f;
        tp.from = init;
        tp.delay = 0;
        tp.to = new Vector3(init.x + UnityEngine.Random.Range(-40, 40), init.y + UnityEngine.Random.Range(-40, 40));
        tp.ResetToBeginning();
        tp.PlayForward();
        if (count <= 0)
        {
            EventDelegate.Add(tp.onFinished, delegate
            {
                tp.duration = 0.1f;
                tp.from = tp.to;
                tp.delay = 0;
                tp.to = init;
                tp.ResetToBeginning();
                tp.PlayForward();
            }, true);
        }
        else
        {
            EventDelegate.Add(tp.onFinished, delegate
            {
                --count;
                shake(count, init, go);
            }, true);
        }
    }
}
