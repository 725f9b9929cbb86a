/*
 * Runs an event panel where each tap on the dagu object sends a knock request, free up to a
 * configured count and priced after that. OnEnable registers the socket callbacks and requests the
 * current state; every reply is stored through Data.activity.initActCat, and then show() redraws
 * the level, cost, coin rewards and progress bar. onKnock also compares the new level with
 * oldLevel, which show() keeps, to open the level-up popup, and it shows a crit banner when the
 * reply reports a multiplier above 1. A free tap is locked while its knock is in flight and
 * unlocked by the next show().
 */
using System;
using DG.Tweening;
using Kits;
using LitJson;
using UnityEngine;
using DelayedFn = Kits.DelayManager.DelayedFn;

    public class FortuneCatPanel : BaseMonoBehaviour
    {
        /// <summary>
        /// Caches the five static labels by child path, so the prefab must keep these exact paths,
        /// and then fills them with localized text.
        /// </summary>
        void InitPanel()
        {
			describeTxt = transform.FindChild("Sprite/Sprite/describeTxt").GetComponent<UILabel>();
			ModulartitleTxt = transform.FindChild("ModulartitleTxt").GetComponent<UILabel>();
			clickTxt = transform.FindChild("clickTxt").GetComponent<UILabel>();
			currentTxt = transform.FindChild("di/currentTxt").GetComponent<UILabel>();
			afterTxt = transform.FindChild("di/afterTxt").GetComponent<UILabel>();             
			InitDefaultUIlabel();
        }

        void InitDefaultUIlabel()
        {
            describeTxt.text = Manager.Language.GetString("FortuneCatPanel.describeTxt", "");
            ModulartitleTxt.text = Manager.Language.GetString("FortuneCatPanel.ModulartitleTxt", "");
            clickTxt.text = Manager.Language.GetString("FortuneCatPanel.clickTxt", "");
            currentTxt.text = Manager.Language.GetString("FortuneCatPanel.currentTxt", "");
            afterTxt.text = Manager.Language.GetString("FortuneCatPanel.afterTxt", "");            
        }
        /// <summary>
        /// InitPanel runs first so the labels exist before anything else uses them. The two sprite
        /// animations are rewound and paused so they rest on their first frame until showknock
        /// plays them.
        /// </summary>
        private void Awake()
        {
			InitPanel();
            act_neko_free = (setting_info)Cache.SettingInfo["act_neko_free"];
            hanf1.ResetToBeginning();
            hanf2.ResetToBeginning();
            hanf1.Pause();
            hanf2.Pause();
            UIEventListener.Get(dagu).onClick = onClick;
            UIEventListener.Get(tipBtn).onPress = onPress;
            // The act_neko_free setting value is parsed once here; a value of 3 means knocks with
            // num 0 through 2 are free.
            maxCount = Convert.ToInt32(act_neko_free.value);
        }

        /// <summary>
        /// Callbacks are registered before the info request is sent so the reply is not missed;
        /// OnDisable removes the same pair, so the panel only reacts to replies while active.
        /// </summary>
        public void OnEnable()
        {
            if (Socket != null)
            {
                Socket.addCallBack(CMD.ActNeko_knock, onKnock);
                Socket.addCallBack(CMD.ActNeko_getinfo, onInfo);
                Socket.Send(CMD.ActNeko_getinfo);

            }
        }
        public void OnDisable()
        {
            if (Socket != null)
            {
                Socket.removeCallBack(CMD.ActNeko_knock, onKnock);
                Socket.removeCallBack(CMD.ActNeko_getinfo, onInfo);
            }
        }

        /// <summary>
        /// Stores the fresh state and redraws without any level comparison, so opening the panel
        /// never shows the level-up popup.
        /// </summary>
        void onInfo(JsonData msg)
        {
            Data.activity.initActCat(msg["data"]);
            show();
        }

        void onKnock(JsonData msg)
        {           

            Data.activity.initActCat(msg["data"]);
            // oldLevel is 0 until show() has run once, so a reply before that cannot count as a
            // level change. On a change, the popup shows level_up_reward from the list entry at
            // index level - 1; going from level 2 to 3 reads entry 2, the same entry show() drew
            // as the next reward while level 2 was shown. A null entry falls back to the last one.
            if (oldLevel != 0 && oldLevel != Data.activity.actCat.level)
            {
                act_neko act_cat = (act_neko)Cache.ActNekoList[Data.activity.actCat.level - 1];
                if (act_cat == null)
                {
                    act_cat = (act_neko)Cache.ActNekoList[Cache.ActNekoList.Count - 1];
                }
                ResInfo info = ResInfo.str2info(act_cat.level_up_reward);
                levelUpPanel.show(Data.activity.actCat.level, info.num);
            }
            show();
            main.diamond.show(500, 2);
            // A crit above 1 shows the localized banner with the multiplier, scales it from 10x
            // down to normal in 0.15 s, and hides it 2 s after the tween ends.
            if (Data.activity.actCat.crit > 1)
            {
                showTxt.gameObject.SetActive(true);
                showTxt.text = string.Format(Manager.Language.GetString("FortuneCatPanel.showTxt", ""), Data.activity.actCat.crit);
                TweenScale show_ = MovieUtils.getComponent<TweenScale>(showTxt.gameObject);
                show_.delay = 0;
                show_.duration = 0.15f;
                show_.from = new Vector2(10, 10);
                show_.to = new Vector2(1.0f, 1.0f);
                show_.ignoreTimeScale = false;
                show_.ResetToBeginning();
                show_.PlayForward();
                // Clearing before adding leaves only this handler if the same tween component is
                // used again on a later crit.
                show_.onFinished.Clear();
                EventDelegate.Add(show_.onFinished, () =>
                {
                    MovieUtils.delayCall(showTxt.gameObject, 2, () =>
                    {
                        showTxt.gameObject.SetActive(false);
                    });
                });
            }
        }

        /// <summary>
        /// Redraws from Data.activity.actCat and records its level in oldLevel for the next
        /// onKnock. Free knocks left are maxCount - num; with maxCount 3 and num 1 the text shows 2
        /// and the price icon zuan is hidden.
        /// </summary>
        public void show()
        {
            levelTxt.text = "Lv." + Data.activity.actCat.level;
            oldLevel = Data.activity.actCat.level;
            if (maxCount - Data.activity.actCat.num > 0)
            {
                Data.role.act_neko = 1;
                freeTxt.text = string.Format(Manager.Language.GetString("FortuneCatPanel.freeTxt", ""), (maxCount - Data.activity.actCat.num));
                zuan.SetActive(false);
            }
            else
            {
                // Once the free knocks are used up, the price row is num - maxCount + 1; with
                // maxCount 3, num 3 reads row 1 and num 4 reads row 2. A null row falls back to
                // the last row, so its price holds for all later knocks.
                Data.role.act_neko = 0;
                zuan.SetActive(true);
                int num = Data.activity.actCat.num - maxCount + 1;
                act_neko_price info = (act_neko_price)Cache.ActNekoPriceList[num];
                if (info == null)
                {
                    info = (act_neko_price)Cache.ActNekoPriceList[Cache.ActNekoPriceList.Count - 1];
                }

                ItemInfo i_info = ResInfo.str2item(info.price);

                freeTxt.text = string.Format(Manager.Language.GetString("FortuneCatPanel.freeTxt1", ""), i_info.num, i_info.baseInfo.name + "");

            }
            // Rewards come from the entry at index level, with a null entry falling back to the
            // last one. The bar is exp divided by that entry's exp, forced to float: 30 of 120
            // fills 0.25.
            act_neko act_info = (act_neko)Cache.ActNekoList[Data.activity.actCat.level];
            if (act_info == null)
            {
                act_info = (act_neko)Cache.ActNekoList[Cache.ActNekoList.Count - 1];
            }            
            ResInfo now_info = ResInfo.str2info(act_info.coin);
            ResInfo next_info = ResInfo.str2info(act_info.level_up_reward);
            nowTxt.text = "x" + StringUtil.formatCount(now_info.num);
            nextTxt.text = "x" + StringUtil.formatCount(next_info.num);
            lineBar.fillAmount = (Data.activity.actCat.exp / (act_info.exp * 1.0f));
            // Re-enables the tap that onClick turned off for a free knock, now that the reply has
            // been drawn.
            dagu.gameObject.GetComponent<BoxCollider>().enabled = true;
        }

        void onClick(GameObject go)
        {
            SoundUtils.PlaySFX(SoundUtils.effect.click);

            if (go == dagu)
            {
                // For a free knock the collider is switched off right away, so repeated taps
                // cannot send extra requests before show() runs again.
                if (maxCount - Data.activity.actCat.num > 0)
                {
                    showknock();
                    dagu.gameObject.GetComponent<BoxCollider>().enabled = false;
                }
                else
                {
                    // A paid knock reads the same price row as show() and asks for confirmation
                    // first; only a confirmed dialog knocks, and a true check flag records the
                    // CatBuy tip through Data.addDiamondsTip.
                    int num = Data.activity.actCat.num - maxCount + 1;
                    act_neko_price info = (act_neko_price)Cache.ActNekoPriceList[num];
                    if (info == null)
                    {
                        info = (act_neko_price)Cache.ActNekoPriceList[Cache.ActNekoPriceList.Count - 1];
                    }
                    ItemInfo i_info = ResInfo.str2item(info.price);
                    DiamondsDialog.show(Manager.Language.GetString("DialogDefaultTitle"), string.Format(Manager.Language.GetString("FortuneCatPanel.DiamondsDialog", ""), i_info.num), Data.checkDiamondsTip(DiamondsTip.CatBuy), (isDiamonds, check) =>
                    {
                        if (isDiamonds)
                        {
                            showknock();
                            if (check)
                            {
                                Data.addDiamondsTip(DiamondsTip.CatBuy);
                            }
                        }
                    });
                }
            }
        }

        /// <summary>
        /// Plays the first sprite animation and squashes mao twice at 0.12 s per step; the knock
        /// request is sent when the fourth step starts, about 0.36 s after the tap. In parallel,
        /// 0.15 s in, dagu squashes twice at 0.1 s per step, with a sound at the start and after
        /// the first squash.
        /// </summary>
        void showknock()
        {
            hanf1.Play();

            mao.transform.DOScale(new Vector3(1.02f, 0.98f), 0.12f).OnComplete(() =>
            {
                mao.transform.DOScale(Vector3.one, 0.12f).OnComplete(() =>
                {
                    mao.transform.DOScale(new Vector3(1.02f, 0.98f), 0.12f).OnComplete(() =>
                    {
                        mao.transform.DOScale(Vector3.one, 0.12f);
                        Socket.Send(CMD.ActNeko_knock);
                    });
                });
            });

            ToolKit.delayCall(0.15f, new DelayedFn(() =>
            {
                SoundUtils.PlaySFX("dagu");
                hanf2.Play();

                dagu.transform.DOScale(new Vector3(1.05f, 0.96f), 0.1f).OnComplete(() =>
                {
                    SoundUtils.PlaySFX("dagu");
                    dagu.transform.DOScale(Vector3.one, 0.1f).OnComplete(() =>
                    {
                        dagu.transform.DOScale(new Vector3(1.05f, 0.96f), 0.1f).OnComplete(() =>
                {
                    dagu.transform.DOScale(Vector3.one, 0.1f);
                });
                    });
                });

            }), string.Empty);
        }

        /// <summary>
        /// Shows the localized tooltip while tipBtn is held and hides it on release.
        /// </summary>
        void onPress(GameObject go, bool state)
        {
            if (state)
            {
                UITooltip.Show(Manager.Language.GetString("FortuneCatPanel.UITooltip", ""));
            }
            else
            {
                UITooltip.Hide();
            }
        }

        public UISpriteAnimation hanf1;
        public UISpriteAnimation hanf2;
        public GameObject dagu;
        public GameObject mao;
        public GameObject tips;
        public GameObject tipBtn;
        public GameObject zuan;
        public UISprite lineBar;
        /// <summary>
        /// Setting row read in Awake; its value gives the free knock count.
        /// </summary>
        setting_info act_neko_free;
        int maxCount;
        public CatLevelUpPanel levelUpPanel;
        /// <summary>
        /// Level drawn by the last show(); 0 before the first one.
        /// </summary>
        int oldLevel;
        public UILabel levelTxt;
        public UILabel freeTxt;
        public UILabel nowTxt;
        public UILabel nextTxt;
        public UILabel showTxt;
		UILabel describeTxt;
		UILabel ModulartitleTxt;
		UILabel clickTxt;
		UILabel currentTxt;
		UILabel afterTxt;
    }
