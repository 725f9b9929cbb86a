/*
 * Shows a popup listing up to six reward items, parsed from one resource string, with a staged
 * open animation. show() stores the string and either runs showAward after a 0.2 second delay or
 * queues it with main. showAward fills the item boxes through showItem, activates the panel and
 * starts showMovie. showMovie chains tweens: background, then title, then the two sprite effects
 * and ring, then the items slide in. The shared moving counter decides when a click on the dark
 * backdrop may close the panel, and OnEnable/OnDisable hide and later restore the guide or
 * level-up panel.
 */
using System;
using System.Collections;
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;

public class AwardGivePanel : BaseMonoBehaviour
{
    public UISprite descSp;
    public UISpriteAnimation effect;
    public UISpriteAnimation effect1;
    public GameObject tipTxt;
    public ItemBox itembox1;
    public ItemBox itembox2;
    public ItemBox itembox3;
    public ItemBox itembox4;
    public ItemBox itembox5;
    public ItemBox itembox6;
    public UILabel itemTxt1;
    public UILabel itemTxt2;
    public UILabel itemTxt3;
    public UILabel itemTxt4;
    public UILabel itemTxt5;
    public UILabel itemTxt6;
    public GameObject black;
    public UIGrid grid;
    public GameObject title;
    public GameObject ring;
    public GameObject bg;
    /// <summary>
    /// Built lazily in showAward; index i of itemList pairs with index i of labelList, so both
    /// lists must keep the same order and length (six).
    /// </summary>
    private ArrayList itemList, labelList;
    /// <summary>
    /// The item boxes that showItem left active, in order; showMovie hides them and its last tween
    /// reveals them in this order.
    /// </summary>
    private List<ItemBox> posArr;

    /// <summary>
    /// Click gate: onClick closes only at 2 or more. showAward resets it to 0 and showMovie sets it
    /// to 3 when the title tween ends, so after that one click closes; before that, two clicks
    /// raise it to 2 and the third closes.
    /// </summary>
    public int moving = 0;
    private string _showStr;

    private bool openLevelPanel = false;
    private bool openLevelGift = false;

    public void Awake()
    {
        tipTxt.GetComponent<UILabel>().text = Manager.Language.GetString("ClickCancelTip", string.Empty);
        UIEventListener.Get(black).onClick = onClick;
        // Each effect hides itself when its animation ends, so a finished effect does not stay on
        // screen.
        EventDelegate.Add(effect.onFinished, () =>
        {
            effect.gameObject.SetActive(false);
        });
        EventDelegate.Add(effect1.onFinished, () =>
        {
            effect1.gameObject.SetActive(false);
        });
    }

    public void OnEnable()
    {
        if (main.gameGuide.isGuide)
        {
            main.gameGuide.gameObject.SetActive(false);
        }

        // Remember that the level-up panel was open so OnDisable can reopen it after this popup
        // closes.
        if (main.levelUpPanel.gameObject.activeSelf)
        {
            main.levelUpPanel.gameObject.SetActive(false);
            openLevelPanel = true;
        }
        effect.gameObject.SetActive(false);
        effect1.gameObject.SetActive(false);
    }

    public void OnDisable()
    {
        // The level-up panel takes precedence; the guide is restored only when no level-up panel
        // was hidden by OnEnable.
        if (openLevelPanel)
        {
            main.levelUpPanel.gameObject.SetActive(true);
        }
        else if (main.gameGuide.isGuide)
        {
            main.gameGuide.gameObject.SetActive(true);
        }
        openLevelPanel = false;
        effect.gameObject.SetActive(false);
        effect1.gameObject.SetActive(false);
    }

    private void onClick(GameObject go)
    {
        if (moving >= 2)
        {
            SoundUtils.PlaySFX(SoundUtils.effect.click);
            gameObject.SetActive(false);
        }
        else
        {
            ++moving;
        }
    }

    /// <summary>
    /// With showNow, any pending call under this object's name is stopped first, so repeated calls
    /// within 0.2 seconds show only the latest string; otherwise showAward is handed to main's show
    /// list.
    /// </summary>
    public void show(string resStr, bool showNow = true)
    {
        _showStr = resStr;
        // Cancels a pending delayShowEffect left by an earlier animation.
        CancelInvoke();
        if (showNow)
        {
            ToolKit.stopDelayCallByID(gameObject.name);
            ToolKit.delayCall(0.2f, showAward, gameObject.name);
        }
        else
        {
            main.addShowList(showAward);
        }
    }

    private void showAward()
    {
        // During battle the call returns without showing anything.
        if (main.inBattle)
        {
            return;
        }
        if (itemList == null)
        {
            itemList = new ArrayList { itembox1, itembox2, itembox3, itembox4, itembox5, itembox6 };
            labelList = new ArrayList { itemTxt1, itemTxt2, itemTxt3, itemTxt4, itemTxt5, itemTxt6 };
        }
        moving = 0;
        showItem(_showStr);
        // Activation comes after showItem so the boxes are already filled, and OnEnable runs
        // before showMovie resets the effects.
        gameObject.SetActive(true);

        showMovie();
    }

    public void showMovie()
    {
        effect.gameObject.SetActive(false);
        effect1.gameObject.SetActive(false);

        title.SetActive(false);
        ring.SetActive(false);
        // Lays out the boxes that showItem activated before their positions are used as slide
        // targets.
        grid.Reposition();
        posArr = new List<ItemBox>();

        for (int i = 0; i < itemList.Count; ++i)
        {
            ItemBox item = (ItemBox)itemList[i];
            if (item.gameObject.activeSelf)
            {
                posArr.Add(item);
                item.gameObject.SetActive(false);
                DOTween.Kill(item.gameObject, false);
            }
        }

        // The background starts squashed to 0.1 on Y and grows to full height in 0.1 seconds; each
        // later step starts in the previous tween's OnComplete.
        bg.transform.localScale = new Vector3(1,0.1f);
        bg.transform.DOScaleY(1, 0.1f).OnComplete(() =>
        {
            title.SetActive(true);
            title.transform.localScale = new Vector3(0.1f,0.1f);

            title.transform.DOScale(new Vector3(1,1), 0.1f).OnComplete(() =>
            {
                effect.gameObject.SetActive(true);
                effect.ResetToBeginning();
                effect.Play();

                CancelInvoke("delayShowEffect");
                // The second effect starts 0.2 seconds after the first; CancelInvoke keeps a
                // replay from stacking two calls.
                Invoke("delayShowEffect", 0.2f);

                ring.SetActive(true);
                ring.transform.localScale = new Vector3(0.1f, 0.1f);
                moving = 3;
                ring.transform.DOScale(new Vector3(1, 1), 0.15f).OnComplete(() =>
                {
                    for (int i = 0; i < posArr.Count; ++i)
                    {
                        ItemBox item = posArr[i];
                        item.gameObject.SetActive(true);
                        // The move tween targets the current x; the box is then shifted 450 units
                        // left, so it slides back in from the left. SetDelay staggers the boxes:
                        // box 0 starts at once, box 2 after 0.1 seconds.
                        item.transform.DOLocalMoveX(item.transform.localPosition.x, 0.15f, false).SetDelay(0.05f * i);
                        item.transform.localPosition = new Vector3(item.transform.localPosition.x - 450, item.transform.localPosition.y);
                    }
                });
            });
        });
    }

    private void delayShowEffect()
    {
        effect1.gameObject.SetActive(true);
        effect1.ResetToBeginning();
        effect1.Play();
    }

    private void showItem(string resStr)
    {
        for (int i = 0; i < itemList.Count; ++i)
        {
            ItemBox item = (ItemBox)itemList[i];
            item.gameObject.SetActive(false);
        }

        // Only the first character of ResInfo.SEPARATOR_EXTERNAL is used as the separator.
        string[] arr = resStr.Split(ResInfo.SEPARATOR_EXTERNAL[0]);
        for (int i = 0; i < arr.Length; ++i)
        {
            // Entries beyond the six boxes are dropped.
            if (i >= itemList.Count)
            {
                break;
            }

            ResInfo resInfo = ResInfo.str2info(arr[i]);

            if (resInfo.type == ResInfo.TYPE_RUNE)
            {
                // Rune entries look up their info by the numeric key and fill the box from its
                // icons, quality and shape instead of an ItemInfo.
                wow_rune_info runeInfo = (wow_rune_info)Cache.WowRuneInfoList[int.Parse(resInfo.key)];
                ItemBox itembox = (ItemBox)itemList[i];
                itembox.show(runeInfo.icon_2 + string.Empty, runeInfo.icon_1 + string.Empty, runeInfo.quality, (int)resInfo.num, runeInfo.shape, true);
                itembox.gameObject.SetActive(true);

                UILabel txt = (UILabel)labelList[i];
                txt.text = ItemConstants.getColorNameByQuality(runeInfo.name, runeInfo.quality);
            }
            else
            {
                ItemInfo itemInfo = ResInfo.str2item(arr[i]);
                ItemBox itembox = (ItemBox)itemList[i];
                itembox.show(itemInfo, true);
                itembox.gameObject.SetActive(true);

                UILabel txt = (UILabel)labelList[i];

                if (itemInfo.baseInfo.type == ItemInfo.TypeEquip)
                {
                    // Equipment uses effect_base + 1 as the quality for the name colour and
                    // appends "+" with prams.
                    txt.text = ItemConstants.getColorNameByQuality(itemInfo.baseInfo.name, itemInfo.baseInfo.effect_base + 1) + "+" + itemInfo.prams;
                }
                else
                {
                    txt.text = ItemConstants.getColorNameByQuality(itemInfo);
                }
            }
        }
        grid.Reposition();
    }
}
