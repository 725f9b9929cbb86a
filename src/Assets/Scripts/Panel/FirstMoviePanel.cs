/*
 * Plays a scripted intro of fades and slides and ends on a button that either asks the server for
 * a first combat or moves on to the open movie panel. On enable it registers the combat reply,
 * reports client state "first" and starts sequence 1. show hides every element, then chains tweens
 * so that each finished tween starts the next one. The chaining relies on one-shot onFinished
 * delegates: showImageMovie, showPersonMovie and showTextMovie each clear and re-arm the finish
 * list of the tween on their target.
 */
using UnityEngine;
using System.Collections;
using LitJson;

public class FirstMoviePanel : BaseMonoBehaviour
{
    //第一屏幕
    public GameObject black;
    public GameObject firstCombat;  //开始战斗按钮
    public GameObject goToWorld;  //闯荡世界
    public UIButton firstCombatBtn;  //开始战斗按钮
    public UIButton goToWorldBtn;  //闯荡世界

    //第二屏幕(行商)
    public GameObject image1;  //Tween
    public GameObject image2;  //Tween
    public GameObject image3;  //Tween
    public GameObject image4;  //Tween
    public GameObject image5;  //Tween
    public GameObject person1;  //Tween
    public GameObject person2;  //Tween
    public GameObject person3;  //Tween
    public GameObject person4;  //Tween
    public GameObject line;
    public GameObject book;  //Tween
    public GameObject booklight;  //Tween

    //第三屏幕(战斗英雄)
    public GameObject hero1;
    public GameObject hero2;

    public GameObject redDiamond;


    public GameObject desc1;
    public GameObject desc2;
    public GameObject desc3;
    public GameObject desc4;
    public GameObject desc5;

    /// <summary>
    /// Filled in Awake in a fixed order; show walks these lists to hide every element before a
    /// sequence starts.
    /// </summary>
    public ArrayList imageList;
    public ArrayList personList;
    public ArrayList descList;

    private int count;  //累加
    private int AnimCount = 0;  //累加
    private UILabel dreamTxt;
    private UILabel adventure;

    /// <summary>
    /// Button labels are localized here, and both buttons share onClick, which tells them apart by
    /// GameObject.
    /// </summary>
    public void Awake()
    {
        dreamTxt = transform.Find("firstCombatBtn/Label").GetComponent<UILabel>();
        adventure = transform.Find("goToWorldBtn/Label").GetComponent<UILabel>();
        dreamTxt.text = Manager.Language.GetString("FirstMoviePanel.dreamTxt");
        adventure.text = Manager.Language.GetString("FirstMoviePanel.adventure");
        UIEventListener.Get(firstCombatBtn.gameObject).onClick = onClick;
        UIEventListener.Get(goToWorldBtn.gameObject).onClick = onClick;

        imageList = new ArrayList();
        personList = new ArrayList();
        descList = new ArrayList();

        //第二屏幕
        imageList.Add(image1);
        imageList.Add(image2);
        imageList.Add(image3);
        imageList.Add(image4);
        imageList.Add(image5);
        //第三屏幕
        personList.Add(person1);
        personList.Add(person2);
        personList.Add(person3);
        personList.Add(person4);
        //文本
        descList.Add(desc1);
        descList.Add(desc2);
        descList.Add(desc3);
        descList.Add(desc4);
        descList.Add(desc5);
    }

    /// <summary>
    /// The reply handler is only registered when a socket exists. The intro still plays without
    /// one, but CombatBack can then never fire.
    /// </summary>
    public void OnEnable()
    {
        if (Socket != null)
        {
            Socket.addCallBack(CMD.Role_firstCombat, CombatBack);
        }
        Manager.SendClientState("first");
        show(1);
    }

    public void Disable()
    {
        if (Socket != null)
        {
            Socket.removeCallBack(CMD.Role_firstCombat, CombatBack);
        }
    }

    /// <summary>
    /// Hiding the combat button right after sending stops a second Role_firstCombat request from
    /// the same screen. The payload is null.
    /// </summary>
    public void onClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        if (go == firstCombatBtn.gameObject)
        {
            Socket.Send(CMD.Role_firstCombat, null);
            firstCombatBtn.gameObject.SetActive(false);
        }
        else if (go == goToWorldBtn.gameObject)
        {
            main.hideFirstMovie();
            main.showOpenMoviePanel();
        }
    }

    /// <summary>
    /// Runs when the server answers Role_firstCombat and only reports the new client state.
    /// </summary>
    public void CombatBack(JsonData msg)
    {
        Manager.SendClientState("combat");
    }

    /// <summary>
    /// Resets the screen and then runs the sequence for index: 1 is the first chain and 2 is the
    /// hero chain. Any other index leaves everything hidden except what the reset sets.
    /// </summary>
    public void show(int index)
    {
        for (int i = 0; i < imageList.Count; i++)
        {
            GameObject image = (GameObject)imageList[i];
            image.SetActive(false);
        }
        for (int i = 0; i < descList.Count; i++)
        {
            GameObject desc = (GameObject)descList[i];
            desc.SetActive(false);
        }
        for (int i = 0; i < personList.Count; i++)
        {
            GameObject person = (GameObject)personList[i];
            person.SetActive(false);
        }

        //服装转换
        UISprite hero1Sprite = hero1.GetComponent<UISprite>();
        UISprite hero2Sprite = hero2.GetComponent<UISprite>();
        // Picks both hero sprites from the role's mod. A mod other than the four cases keeps
        // whatever sprite names the heroes already had.
        switch (Data.role.mod)
        {
            //战士
            case "head1":
                hero1Sprite.spriteName = "x3";
                hero2Sprite.spriteName = "x8";
                break;
            //游侠
            case "head2":
                hero1Sprite.spriteName = "x2";
                hero2Sprite.spriteName = "x5";
                break;
            //牧师
            case "head3":
                hero1Sprite.spriteName = "x4";
                hero2Sprite.spriteName = "x7";
                break;
            //法师
            case "head4":
                hero1Sprite.spriteName = "x1";
                hero2Sprite.spriteName = "x6";
                break;
        }

        image5.transform.parent.gameObject.SetActive(false);
        line.SetActive(false);
        book.SetActive(false);
        booklight.SetActive(false);
        hero1.SetActive(false);
        hero2.SetActive(false);

        // redDiamond is visible only during sequence 1.
        redDiamond.SetActive(index==1);
        firstCombat.gameObject.SetActive(false);
        goToWorld.gameObject.SetActive(false);

        switch (index)
        {
            case 1:
                // Each step starts only when the previous tween finishes. image1 fades for 0.7s,
                // then line, shake and the four persons start together. person4 has the longest
                // delay, 0.16s, plus 0.15s of motion, so desc1 starts about 0.31s later. Then
                // image2, desc2, image3, book, booklight and desc3 each take 0.7s before the
                // combat button fades in.
                showImageMovie(this.image1, () =>
                {
                    line.SetActive(true);
                    shake();
                    showPersonMovie(person1, 1);
                    showPersonMovie(person2, 2);
                    showPersonMovie(person3, 3);
                    showPersonMovie(person4, 4, () =>
                    {
                        showTextMovie(desc1, 1, () =>
                        {
                            showImageMovie(image2, () =>
                            {
                                showTextMovie(desc2, 2, () =>
                                {
                                    showImageMovie(image3, () =>
                                    {
                                        showImageMovie(book, () =>
                                        {
                                            showImageMovie(booklight, () =>
                                            {
                                                showTextMovie(desc3, 3, () =>
                                                {
                                                    showImageMovie(firstCombat.gameObject);
                                                });
                                            });
                                        });
                                    });
                                });
                            });
                        });
                    });
                });
                break;
            case 2:
                // hero1's fade has no callback, so it runs alongside desc4, and the image5 step
                // waits only on desc4.
                showImageMovie(this.image4, () =>
                {
                    showImageMovie(hero1);
                    showTextMovie(desc4, 4, () =>
                    {
                        //动画效果:三个人流现消散背景中
                        image5.transform.parent.gameObject.SetActive(true);
                        image5.SetActive(true);
                        hero2.SetActive(true);
                        // image5 moves from its current position to (0,60) over 2s. The chained
                        // callback is tied to the 0.7s alpha fade, so desc5 begins while image5 is
                        // still moving.
                        Vector3 initPos = image5.transform.localPosition;
                        TweenPosition tp5 = MovieUtils.getComponent<TweenPosition>(image5);
                        tp5.delay = 0;
                        tp5.duration = 2f;
                        tp5.from = initPos;
                        tp5.to = new Vector3(0,60);
                        tp5.ResetToBeginning();
                        tp5.PlayForward();
                        showImageMovie(image5, () =>
                        {
                            showTextMovie(desc5, 5, () =>
                            {
                                showImageMovie(goToWorld.gameObject);
                            });
                        });
                    });
                });
                break;
        }
    }

    //透明度+位置
    public void showImageMovie(GameObject image, System.Action callback = null)
    {
        image.SetActive(true);
        TweenAlpha ta = MovieUtils.getComponent<TweenAlpha>(image);
        ta.delay = 0f;
        ta.duration = 0.7f;
        ta.from = 0;
        ta.to = 1f;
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

    //位置
    public void showPersonMovie(GameObject person, int index, System.Action callback = null)
    {
        person.SetActive(true);
        // The start is read from the current position, so a second call begins where the previous
        // slide ended.
        Vector3 initPos = person.transform.localPosition;
        Vector3 to = Vector3.zero;
        float timeDelay = 0;
        switch (index)
        {
            case 1:
                to = new Vector3(162, 372);
                timeDelay = 0;
                break;
            case 2:
                to = new Vector3(-193, 372);
                timeDelay = 0.1f;
                break;
            case 3:
                to = new Vector3(125, 467);
                timeDelay = 0.13f;
                break;
            case 4:
                to = new Vector3(-108, 428);
                timeDelay = 0.16f;
                break;
        }
        TweenPosition tp = MovieUtils.getComponent<TweenPosition>(person);
        tp.delay = timeDelay;
        tp.duration = 0.15f;
        tp.from = initPos;
        tp.to = to;
        tp.ResetToBeginning();
        tp.PlayForward();
        tp.onFinished.Clear();
        if (callback != null)
        {
            EventDelegate.Add(tp.onFinished, () =>
            {
                callback();
            }, true);
        }
    }

    //透明度+位置
    public void showTextMovie(GameObject textGo, int index, System.Action callback)
    {
        textGo.SetActive(true);
        Vector3 initPos = textGo.transform.localPosition;
        Vector3 to = Vector3.zero;
        switch (index)
        {
            case 1:
                to = new Vector3(0, -130);
                break;
            case 2:
                to = new Vector3(-2, -128);
                break;
            case 3:
                to = new Vector3(0, -107);
                break;
            case 4:
                to = new Vector3(0, 132);
                break;
            case 5:
                to = new Vector3(0, -165);
                break;
        }
        TweenAlpha ta = MovieUtils.getComponent<TweenAlpha>(textGo);
        ta.delay = 0f;
        ta.duration = 0.7f;
        ta.from = 0;
        ta.to = 1f;
        ta.ResetToBeginning();
        ta.PlayForward();

        TweenPosition tp = MovieUtils.getComponent<TweenPosition>(textGo);
        tp.delay = 0f;
        tp.duration = 0.7f;
        tp.from = initPos;
        tp.to = to;
        tp.ResetToBeginning();
        tp.PlayForward();
        tp.onFinished.Clear();
        EventDelegate.Add(tp.onFinished, () =>
        {
            if (callback != null)
            {
                callback();
            }
        }, true);
    }

    //抖动图片
    private void shake()
    {
        Vector3 initPos = image1.transform.localPosition;
        Vector3 to = initPos + new Vector3(3, 3);
        image1Move(initPos, to, () =>
        {
            initPos = image1.transform.localPosition;
            to = initPos + new Vector3(0, -6);
            image1Move(initPos, to, () =>
            {
                initPos = image1.transform.localPosition;
                to = initPos + new Vector3(-6, 0);
                image1Move(initPos, to, () =>
                {
                    initPos = image1.transform.localPosition;
                    to = initPos + new Vector3(0, 6);
                    image1Move(initPos, to, () =>
                    {
                        initPos = image1.transform.localPosition;
                        to = initPos + new Vector3(6, 0);
                        image1Move(initPos, to, () =>
                        {
                            initPos = image1.transform.localPosition;
                            to = initPos + new Vector3(0, -6);
                            image1Move(initPos, to, () =>
                            {
                                initPos = image1.transform.localPosition;
                                to = initPos + new Vector3(-6, 0);
                                image1Move(initPos, to, () =>
                                {
                                    initPos = image1.transform.localPosition;
                                    to = initPos + new Vector3(3, 3);
                                    image1Move(initPos, to, () =>
                                    {
                                        Debug.Log("Complete");
                                    });
                                });
                            });
                        });
                    });
                });
            });
        });
    }

    /// <summary>
    /// Unlike the other helpers, this one leaves onFinished uncleared. Each step's callback is
    /// still one-shot, so it fires once and is then removed before the next step adds its own.
    /// </summary>
    private void image1Move(Vector3 initPos, Vector3 to, System.Action callback)
    {
        TweenPosition tp = MovieUtils.getComponent<TweenPosition>(image1);
        tp.delay = 0;
        tp.duration = 0.05f;
        tp.from = initPos;
        tp.to = to;
        tp.ResetToBeginning();
        tp.PlayForward();
        EventDelegate.Add(tp.onFinished, () =>
        {
            if (callback != null)
            {
                callback();
            }
        }, true);
    }
}
