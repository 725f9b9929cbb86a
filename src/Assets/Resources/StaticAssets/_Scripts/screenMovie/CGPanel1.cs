/*
 * Plays a scripted intro cutscene and hands control back through a callback when it ends or is
 * skipped. Each stage sets up NGUI tweens or sprite animations, then starts the next stage from a
 * one-shot onFinished handler or a delayed call, so the running order lives in that callback
 * chain. Every spawned avatar goes into heroList, which clear destroys; hero0 to hero4 point at
 * the avatars that speak or act. Captions pass through the textList queue and the typewriter. show
 * must run before any avatar spawns, since it creates heroList, and showHide(true) ends the movie
 * by fading out and firing the stored callback once.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// cg动画
/// </summary>
public class CGPanel1 : MonoBehaviour
{
    public GameObject heroPrefab;
    public GameObject testBtn;
    public MovieAvatar testAvatar;
    public GameObject map;
    private ArrayList heroList;
    private ArrayList nameNomalList;
    public GameObject earthBg;
    public GameObject earthBg2;
    public GameObject yunshi;
    public UISpriteAnimation stone;
    public UISprite stoneSprite;
    /// <summary>
    /// Works out to (-4, 68, 0): the point showStone and hideAll reset the stone to, and the point
    /// showStoneStand moves it from.
    /// </summary>
    private Vector3 stoneInit = new Vector3(-4f, initY);
    public UISpriteAnimation star;
    public UISpriteAnimation hit;
    public UISpriteAnimation chongjibo;
    public UISpriteAnimation chongjibo2;
    public UISpriteAnimation stoneLight;
    public UILabel showTxt;
    public TypewriterEffect typeEffect;
    private ArrayList textList;
    /// <summary>
    /// Shared y used when avatars enter, leave or fall, and for the stone's start point.
    /// </summary>
    private const float initY = 68f;
    /// <summary>
    /// Number of random extras spawned alongside each named hero.
    /// </summary>
    private const int heroCount = 5;
    private const string heroName0 = "guodasitansen";
    private const string heroName1 = "caomaolufei";
    private const string heroName2 = "qingtianzhu";
    private const string heroName3 = "gangtiexia";
    private const string heroName4 = "saber";
    /// <summary>
    /// hero0 to hero3 are set by showF4; hero4 holds the current named hero from createSomeHero or
    /// showHitStone. clear nulls all five.
    /// </summary>
    private MovieAvatar hero0;
    private MovieAvatar hero1;
    private MovieAvatar hero2;
    private MovieAvatar hero3;
    private MovieAvatar hero4;
    /// <summary>
    /// While this stays false, Awake hides the skip button and brings it up three seconds later
    /// through showTestBtn.
    /// </summary>
    private bool isFirst;
    /// <summary>
    /// Set by show; showHide(true) invokes it once and then clears it.
    /// </summary>
    private Action _callBack;

    private void Awake()
    {
        UIEventListener.Get(testBtn).onClick = onClick;

        hideAll();
        textList = new ArrayList();
        testAvatar.show("999999");
        testAvatar.gameObject.SetActive(false);
        if (!isFirst)
        {
            Invoke("showTestBtn", 3f);
        }
        testBtn.gameObject.SetActive(isFirst);
        // Pool for the random extras; the same entry can be picked more than once.
        nameNomalList = new ArrayList()
        {
            "zabing",
            "kulouzhanshi",
            "zhainan",
            "kulougongjianshou",
            "longtao",
            "xiaolanggou",
            "dagongzai",
            "xiongda",
            "zabingtoumu",
            "youxicainiao",
            "miaoxingren",
            "yelang",
            "weiguanqunzhong",
            "lurenjia",
            "gegewu",
            "kuloufashi",
            "juren",
            "huitailang",
            "gongwuyuan",
            "shitouren",
            "tianshiqiubite",
            "meimo",
            heroName0,
            "xionger"
        };
    }

    private void showTestBtn()
    {
        testBtn.gameObject.SetActive(true);
    }

    private void onClick(GameObject go)
    {
        // Skipping runs the same ending as the finished movie: fade out, deactivate, invoke the
        // callback.
        showHide(true);
    }

    public void OnEnable()
    {
    }

    public void OnDisable()
    {
        // Every deactivation, including the one at the end of showHide, destroys all spawned
        // avatars and empties the caption queue.
        clear();
    }

    public void show(Action callback)
    {
        gameObject.SetActive(true);
        _callBack = callback;
        // Removes avatars left from a previous run before heroList is replaced; heroList must
        // exist before creatHeros adds to it.
        clear();
        heroList = new ArrayList();
    }

    public void Start()
    {
        // Unity calls Start once per component, so later show calls do not restart the movie by
        // themselves.
        showMovie();
    }

    private void showMovie()
    {
        gameObject.SetActive(true);
        StartCoroutine(createSomeHero("xiongda"));
        StartCoroutine(createSomeHero("xionger"));
        clear();
        hideAll();
        showEarth();
    }

    private void showEarth()
    {
        earthBg.SetActive(true);
        // The earth scrolls from y 53 to 209 over 6 s; its finish handler starts showStoneFall.
        TweenPosition tp0 = MovieUtils.getComponent<TweenPosition>(earthBg);
        tp0.duration = 6f;
        tp0.from = new Vector2(0f, 53f);
        tp0.delay = 0f;
        tp0.to = new Vector2(0f, 209f);
        tp0.ResetToBeginning();
        tp0.PlayForward();
        // Passing true makes the handler one-shot, so reusing the same tween component does not
        // stack handlers from earlier runs.
        EventDelegate.Add(tp0.onFinished, showStoneFall, true);
        // The star fades in over 0.2 s after a 3.2 s delay, then its sprite animation restarts.
        TweenAlpha ta0 = MovieUtils.getComponent<TweenAlpha>(star.gameObject);
        ta0.duration = 0.2f;
        ta0.from = 0f;
        ta0.delay = 3.2f;
        ta0.to = 1f;
        ta0.ResetToBeginning();
        ta0.PlayForward();
        star.gameObject.SetActive(true);

        // Finishes any typing in progress and hides the caption before the first two lines are
        // queued.
        typeEffect.Finish();
        showTxt.gameObject.SetActive(false);
        addText(UnitySingleton<GameManager>.Instance.Language.GetString("CGPanel1.addText1"));
        addText(UnitySingleton<GameManager>.Instance.Language.GetString("CGPanel1.addText2"));
        EventDelegate.Add(ta0.onFinished, () =>
        {
            star.ResetToBeginning();
            star.Play();
        }, true);
    }

    private void showStoneFall()
    {
        earthBg.SetActive(false);
        earthBg2.SetActive(true);
        star.gameObject.SetActive(false);
        addText(UnitySingleton<GameManager>.Instance.Language.GetString("CGPanel1.addText3"));
        // earthBg2 scrolls from y 108 to 154 while the meteor moves from (215,190) to (85,120)
        // over the same 6 s; when the background finishes, a 1 s black screen leads to
        // showChongjibo.
        TweenPosition tp0 = MovieUtils.getComponent<TweenPosition>(earthBg2);
        tp0.duration = 6f;
        tp0.from = new Vector2(0f, 108f);
        tp0.delay = 0f;
        tp0.to = new Vector2(0f, 154f);
        tp0.ResetToBeginning();
        tp0.PlayForward();
        EventDelegate.Add(tp0.onFinished, () =>
        {
            showBlackScreen(1f, showChongjibo);
        }, true);
        yunshi.SetActive(true);
        TweenPosition tp1 = MovieUtils.getComponent<TweenPosition>(yunshi);
        tp1.duration = tp0.duration;
        tp1.from = new Vector2(215f, 190f);
        tp1.delay = 0f;
        tp1.to = new Vector2(85f, 120f);
        tp1.ResetToBeginning();
        tp1.PlayForward();
    }

    private void showChongjibo()
    {
        stone.gameObject.SetActive(false);
        chongjibo.gameObject.SetActive(true);
        chongjibo2.gameObject.SetActive(false);
        chongjibo.ResetToBeginning();
        chongjibo.Play();
        // Both shakes use chongjibo's position as their origin, so chongjibo2 shakes around the
        // same point.
        MovieUtils.shake(chongjibo.gameObject, 20, (Vector2)chongjibo.transform.localPosition, 8, 0.05f, true);
        MovieUtils.shake(chongjibo2.gameObject, 50, (Vector2)chongjibo.transform.localPosition, 5, 0.05f, true);
        // When the first wave ends, chongjibo2 takes over and fades out over 0.5 s after a 1.5 s
        // delay; then a 0.5 s black screen leads to showStoneLight.
        EventDelegate.Add(chongjibo.onFinished, () =>
        {
            chongjibo.gameObject.SetActive(false);
            chongjibo2.gameObject.SetActive(true);
            chongjibo2.ResetToBeginning();
            chongjibo2.Play();
            TweenAlpha ta0 = MovieUtils.getComponent<TweenAlpha>(chongjibo2.gameObject);
            ta0.duration = 0.5f;
            ta0.from = 1f;
            ta0.delay = 1.5f;
            ta0.to = 0f;
            ta0.ResetToBeginning();
            ta0.PlayForward();
            EventDelegate.Add(ta0.onFinished, () =>
            {
                showBlackScreen(0.5f, showStoneLight);
            }, true);
        }, true);
    }

    private void showStoneLight()
    {
        showStone();
        // Timing: the stone fades in over 0.5 s, then waits 1.2 s; the glow then plays and the map
        // fades in over 1 s after a 0.8 s delay. That is 3.5 s before the fourth caption, and the
        // heroes run 3 s later.
        TweenAlpha ta0 = MovieUtils.getComponent<TweenAlpha>(stone.gameObject);
        ta0.duration = 0.5f;
        ta0.from = 0f;
        ta0.delay = 0f;
        ta0.to = 1f;
        ta0.ResetToBeginning();
        ta0.PlayForward();
        EventDelegate.Add(ta0.onFinished, () =>
        {
            MovieUtils.delayCall(stone.gameObject, 1.2f, () =>
            {
                stoneLight.gameObject.SetActive(true);
                stoneLight.ResetToBeginning();
                stoneLight.Play();
                map.SetActive(true);
                TweenAlpha ta1 = MovieUtils.getComponent<TweenAlpha>(map);
                ta1.duration = 1f;
                ta1.from = 0f;
                ta1.delay = 0.8f;
                ta1.to = 1f;
                ta1.ResetToBeginning();
                ta1.PlayForward();
                EventDelegate.Add(ta1.onFinished, () =>
                {
                    addText(UnitySingleton<GameManager>.Instance.Language.GetString("CGPanel1.addText4"));
                    MovieUtils.delayCall(map, 3, showHeroRunAndFallDown);
                }, true);
            });
        }, true);
    }

    private void showHeroRunAndFallDown()
    {
        map.SetActive(true);
        showStone();
        showTxt.gameObject.SetActive(false);
        // Three named heroes run in turn, each started from the previous one's final callback,
        // with isLeft going false, true, false; the fourth goes on to hit the stone.
        showHeroFallDown(heroName1, BaseAvatar.Face.Chaos, UnitySingleton<GameManager>.Instance.Language.GetString("CGPanel1.showHeroFallDown1"), false, () =>
        {
            showHeroFallDown(heroName2, BaseAvatar.Face.Angry, UnitySingleton<GameManager>.Instance.Language.GetString("CGPanel1.showHeroFallDown2"), true, () =>
            {
                showHeroFallDown(heroName3, BaseAvatar.Face.Sweat, UnitySingleton<GameManager>.Instance.Language.GetString("CGPanel1.showHeroFallDown3"), false, () =>
                {
                    showHeroFallDownHitStone(heroName4, BaseAvatar.Face.Angry);
                });
            });
        });
    }

    private void showHeroFallDown(string heroName, BaseAvatar.Face face, string talkMsg, bool isLeft, Action callback)
    {
        showStone();
        // Clears first so heroList holds only this group, because heroJumpStone treats the last
        // entry as the named hero.
        clear();
        // StartCoroutine runs the body up to its first yield at once, so heroList and hero4 are
        // filled before heroJumpStone reads them.
        StartCoroutine(createSomeHero(heroName));
        heroJumpStone(isLeft, () =>
        {
            hero4.showEmotion(face);
            hero4.lookLeftAndRight(() =>
            {
                hero4.showTalkMsg(talkMsg, !isLeft, () =>
                {
                    // The bubble side is the opposite of isLeft, and the completion of
                    // showOutScreen calls the next stage.
                    hero4.showOutScreen(isLeft, initY, callback);
                }, 3f, 0f);
            }, 2, 0.7f);
        });
    }

    private IEnumerator createSomeHero(string heroName)
    {
        // Five extras picked at random, repeats allowed, then the named hero last, so it sits at
        // the end of heroList.
        for (int a = 0; a < heroCount; a++)
        {
            creatHeros((string)nameNomalList[UnityEngine.Random.Range(0, nameNomalList.Count)]);
        }
        hero4 = creatHeros(heroName);
        yield return null;
    }

    private void showHeroFallDownHitStone(string heroName, BaseAvatar.Face face)
    {
        // Same spawn as createSomeHero but done inline, keeping the named hero in a local that the
        // callbacks capture.
        clear();
        for (int a = 0; a < heroCount; a++)
        {
            creatHeros((string)nameNomalList[UnityEngine.Random.Range(0, nameNomalList.Count)]);
        }
        MovieAvatar hero = creatHeros(heroName);
        heroJumpStone(true, () =>
        {
            hero.showEmotion(face);
            hero.lookLeftAndRight(() =>
            {
                hero.showMoveToStone(false, initY, () =>
                {
                    showHitStone(hero);
                });
            }, 2, 0.3f);
        });
    }

    private void showHitStone(MovieAvatar hero)
    {
        hero.showMoveToStone(false, initY, () =>
        {
            // showF4 spawns hero0 to hero3, which enter while the hit sequence starts.
            showF4();
            showHitTime(hero, 5, () =>
            {
                // hero4 is reassigned to this hero so the dialogue below can address it alongside
                // hero0 to hero3 from showF4.
                hero4 = hero;
                hero4.showEmotion(BaseAvatar.Face.Questionmark);
                hero.lookLeftAndRight(() =>
                {
                    hero4.showTalkMsg(UnitySingleton<GameManager>.Instance.Language.GetString("CGPanel1.showTalkMsg1"), false, () =>
                    {
                        hero0.showTalkMsg(UnitySingleton<GameManager>.Instance.Language.GetString("CGPanel1.showTalkMsg2"), true, () =>
                        {
                            hero0.showTalkMsg(UnitySingleton<GameManager>.Instance.Language.GetString("CGPanel1.showTalkMsg3"), true, () =>
                            {
                                stoneLight.gameObject.SetActive(true);
                                stoneLight.ResetToBeginning();
                                stoneLight.Play();
                                // The dialogue resumes only after the glow animation finishes;
                                // each nested callback starts the next line.
                                EventDelegate.Add(stoneLight.onFinished, () =>
                                {
                                    hero4.showEmotion(BaseAvatar.Face.Love);
                                    hero4.showJump(new Vector2(), new Vector2());
                                    hero4.showTalkMsg(UnitySingleton<GameManager>.Instance.Language.GetString("CGPanel1.showTalkMsg4"), false, () =>
                                    {
                                        hero0.showEmotion(BaseAvatar.Face.Sweat);
                                        hero1.showEmotion(BaseAvatar.Face.Sweat);
                                        hero2.showEmotion(BaseAvatar.Face.Sweat);
                                        hero3.showEmotion(BaseAvatar.Face.Sweat);
                                        hero0.showTalkMsg(UnitySingleton<GameManager>.Instance.Language.GetString("CGPanel1.showTalkMsg5"), true, () =>
                                        {
                                            hero0.showEmotion(BaseAvatar.Face.dian);
                                            hero0.showOutScreen(false, initY, () =>
                                            {
                                                hero2.showJump(new Vector2(), new Vector2());
                                                MovieUtils.delayCall(hero2.gameObject, 0.1f, () =>
                                                {
                                                    hero1.showJump(new Vector2(), new Vector2());
                                                });
                                                MovieUtils.delayCall(hero3.gameObject, 0.2f, () =>
                                                {
                                                    hero3.showJump(new Vector2(), new Vector2());
                                                });
                                                hero2.showTalkMsg(UnitySingleton<GameManager>.Instance.Language.GetString("CGPanel1.showTalkMsg6"), true, () =>
                                                {
                                                    hero4.showEmotion(BaseAvatar.Face.Love);
                                                    hero2.showTalkMsg(UnitySingleton<GameManager>.Instance.Language.GetString("CGPanel1.showTalkMsg7"), true, () =>
                                                    {
                                                        hero4.showEmotion(BaseAvatar.Face.Sweat);
                                                        hero2.showTalkMsg(UnitySingleton<GameManager>.Instance.Language.GetString("CGPanel1.showTalkMsg8"), true, () =>
                                                        {
                                                            hero2.showEmotion(BaseAvatar.Face.Love);
                                                            hero4.showEmotion(BaseAvatar.Face.Angry);
                                                            hero4.showTalkMsg(UnitySingleton<GameManager>.Instance.Language.GetString("CGPanel1.showTalkMsg9"), false, () =>
                                                            {
                                                                hero4.showOutScreen(true, initY, () =>
                                                                {
                                                                    // This method group resolves to the parameterless
                                                                    // showHeroFallDown, which sends hero2, hero1 and
                                                                    // hero3 off.
                                                                    hero2.showTalkMsg(UnitySingleton<GameManager>.Instance.Language.GetString("CGPanel1.showTalkMsg10"), true, showHeroFallDown, 3f, 0f);
                                                                });
                                                            }, 3f, 3f);
                                                        }, 3f, 2f);
                                                    }, 3f, 2f);
                                                }, 3f, 2f);
                                            });
                                        }, 3f, 3f);
                                    }, 3f, 3f);
                                }, true);
                            }, 3f, 0f);
                        }, 3f, 0f);
                    }, 3f, 0f);
                }, 7, 0.3f);
            });
        });
    }

    private void showHeroFallDown()
    {
        // Chained falls with delays of 0.2, 0.4 and 0.6 s, each passing the hero's negated x as
        // the last argument; showStoneStand runs 2 s after hero3 leaves.
        hero2.showMoveFallDown(0f, true, initY, () =>
        {
            hero2.showOutScreen(true, initY);
            hero1.showMoveFallDown(0f, true, initY, () =>
            {
                hero1.showOutScreen(true, initY);
                hero3.showMoveFallDown(0f, true, initY, () =>
                {
                    hero3.showOutScreen(true, initY, () =>
                    {
                        MovieUtils.delayCall(hero3.gameObject, 2, showStoneStand);
                    });
                }, 0.6f, -hero3.transform.localPosition.x);
            }, 0.4f, -hero1.transform.localPosition.x);
        }, 0.2f, -hero2.transform.localPosition.x);
    }

    private void showHide(bool isOver = false)
    {
        // Fades the whole panel from 1 to 0 over 1 s.
        TweenAlpha ta = MovieUtils.getComponent<TweenAlpha>(gameObject);
        ta.duration = 1f;
        ta.from = 1f;
        ta.delay = 0f;
        ta.to = 0f;
        ta.ResetToBeginning();
        ta.PlayForward();
        EventDelegate.Add(ta.onFinished, () =>
        {
            // Snaps alpha back to 1 with a zero-length tween, so the panel is visible on its next
            // activation.
            ta.duration = 0f;
            ta.from = 1f;
            ta.delay = 0f;
            ta.to = 1f;
            ta.ResetToBeginning();
            ta.PlayForward();
            // Deactivating triggers OnDisable, which clears avatars and captions.
            gameObject.SetActive(false);
            // The callback is cleared after use, so it runs at most once per show.
            if (isOver && _callBack != null)
            {
                _callBack();
                _callBack = null;
            }
        }, true);
    }

    private void showHitTime(MovieAvatar hero, int num, Action callback)
    {
        hit.gameObject.SetActive(true);
        hit.ResetToBeginning();
        hit.Play();
        hero.showAttack();
        // num counts plays and is decremented before the check. With num 5 the calls run with 5,
        // 4, 3, 2 and 1, so the hit plays five times, and the callback runs as the fifth play
        // starts, without waiting for it. A num of 1 or less plays once.
        num--;
        if (num > 0)
        {
            EventDelegate.Add(hit.onFinished, () =>
            {
                showHitTime(hero, num, callback);
            }, true);
        }
        else if (callback != null)
        {
            callback();
        }
    }

    private void showF4()
    {
        // The four named heroes enter with -60, -120, -180 and -240 as their entry values; only
        // hero0 speaks on arrival.
        hero0 = creatHeros(heroName0);
        hero0.showEnterScreen(true, -60, initY, () =>
        {
            hero0.showTalkMsg(UnitySingleton<GameManager>.Instance.Language.GetString("CGPanel1.showTalkMsg11"), true, null, 2.5f);
        }, 0.9f);
        hero2 = creatHeros(heroName2);
        hero2.showEnterScreen(true, -120, initY, null);
        hero1 = creatHeros(heroName1);
        hero1.showEnterScreen(true, -180, initY, null);
        hero3 = creatHeros(heroName3);
        hero3.showEnterScreen(true, -240, initY, null);
    }

    private void showStone()
    {
        stone.gameObject.SetActive(true);
        // Shows the stone's first jump frame as a still: the animation is disabled and the sprite
        // goes back to stoneInit.
        stone.enabled = false;
        stoneSprite.spriteName = "stonejump0001";
        stoneSprite.MakePixelPerfect();
        stoneSprite.transform.localPosition = stoneInit;
    }

    private void showStoneStand()
    {
        stoneLight.gameObject.SetActive(false);
        stone.gameObject.SetActive(true);
        stone.enabled = true;
        // Plays the jump frames once. The finish handler then switches to a looping stand
        // animation and slides the stone from stoneInit to x -400 over 1.2 s, after which
        // showHide(true) ends the movie.
        stone.loop = false;
        stone.namePrefix = "stonejump";
        stone.ResetToBeginning();
        stone.Play();
        EventDelegate.Add(stone.onFinished, () =>
        {
            stone.namePrefix = "stand";
            stone.loop = true;
            stone.ResetToBeginning();
            stone.Play();
            TweenPosition tp0 = MovieUtils.getComponent<TweenPosition>(stone.gameObject);
            Vector3 pos = new Vector2(-400f, stoneInit.y);
            tp0.duration = 1.2f;
            tp0.from = stoneInit;
            tp0.delay = 0f;
            tp0.to = pos;
            tp0.ResetToBeginning();
            tp0.PlayForward();
            EventDelegate.Add(tp0.onFinished, () =>
            {
                showHide(true);
            }, true);
        }, true);
    }

    private void showBlackScreen(float time, Action callback)
    {
        // Hides every scene element but leaves avatars alone, then runs callback after time
        // seconds.
        hideAll();
        MovieUtils.delayCall(gameObject, time, callback);
    }

    private void addText(string showStr = null)
    {
        // Null or empty strings are not queued, but showTalk still runs.
        if (!string.IsNullOrEmpty(showStr))
            textList.Add(showStr);
        showTalk();
    }

    private void showTalk()
    {
        // While the typewriter is busy, retries every 1.5 s; CancelInvoke keeps only one retry
        // pending however many lines are queued.
        if (!typeEffect.isActive)
        {
            showText();
        }
        else
        {
            CancelInvoke("showTalk");
            Invoke("showTalk", 1.5f);
        }
    }

    private void showText()
    {
        // An empty queue leaves the last caption on screen.
        if (textList.Count == 0)
        {
            return;
        }
        showTxt.gameObject.SetActive(true);
        typeEffect.enabled = true;
        // Takes the front line off the queue and restarts typing; when typing finishes, showTalk
        // runs again for the next line.
        string msg = (string)textList[0];
        textList.RemoveAt(0);
        showTxt.text = msg;
        typeEffect.ResetToBeginning();
        EventDelegate.Add(typeEffect.onFinished, showTalk, true);
    }

    private void heroJumpStone(bool left, Action callback)
    {
        // Every avatar but the last jumps with a delay of 0.5 s times its index, and the last
        // falls after 0.5 s times (Count - 1). With six avatars, the jumps start at 0 to 2.0 s and
        // the named hero falls at 2.5 s, its finish running callback. heroList must not be empty.
        for (int a = 0; a < heroList.Count - 1; a++)
        {
            jumpStone((MovieAvatar)heroList[a], 0.5f * a, left, initY);
        }
        MovieAvatar hero = (MovieAvatar)heroList[heroList.Count - 1];
        hero.showMoveFallDown(0.5f * (heroList.Count - 1), left, initY, callback);
    }

    private void jumpStone(MovieAvatar hero, float delay, bool left, float fromY, Action callback = null)
    {
        hero.jumpStone(delay, left, fromY, callback);
    }

    private MovieAvatar creatHeros(string monName)
    {
        GameObject go = NGUITools.AddChild(gameObject, heroPrefab);
        if (go != null)
        {
            MovieAvatar hero = go.GetComponent<MovieAvatar>();
            // An instance without a MovieAvatar is not tracked and null is returned, so callers
            // that use the result need the prefab to carry one.
            if(hero)
            {
                hero.show(monName);
                hero.changeState = BaseAvatar.Action.stand;
                heroList.Add(hero);
                return hero;
            }
        }
        return null;
    }

    private void hideAll()
    {
        earthBg2.SetActive(false);
        earthBg.SetActive(false);
        map.SetActive(false);
        yunshi.SetActive(false);
        star.gameObject.SetActive(false);
        showTxt.gameObject.SetActive(false);
        chongjibo.gameObject.SetActive(false);
        chongjibo2.gameObject.SetActive(false);
        hit.gameObject.SetActive(false);
        stone.gameObject.SetActive(false);
        stone.transform.localPosition = stoneInit;
    }

    private void clear()
    {
        // The caption queue is emptied before the null check, so it is cleared even when no
        // avatars exist yet; this relies on textList having been created in Awake.
        textList.Clear();
        if (heroList == null)
        {
            return;
        }
        for (int i = 0; i < heroList.Count; i++)
        {
            MovieAvatar hero = (MovieAvatar)heroList[i];
            Destroy(hero.gameObject);
        }
        // Drops the references together with the destroyed objects, so no stage reaches a
        // destroyed avatar through them.
        hero0 = hero1 = hero2 = hero3 = hero4 = null;
        heroList.Clear();
    }
}
