/*
 * Shows one arena player card, which is either the player's own or an opponent's, with an avatar,
 * name, power and rank. The look button opens a profile and the attack button sends Arena_fight.
 * Once the free fights are used up, an attack first asks to confirm the paid cost. showShake runs
 * a chain of random position tweens that ends back at the start position.
 */
using System;

using UnityEngine;
using LitJson;

public class Arena2PlayerItem : BaseMonoBehaviour
{
    public BaseAvatar Avatar;
    public UILabel heroNameTxt;
    public UILabel cpiTxt;
    public UILabel rankTxt;
    public GameObject lookBtn;
    public GameObject atkBtn;

    /// <summary>
    /// The player last passed to show; the button handlers read its uid.
    /// </summary>
    public ArenaData.PlayerInfo info;

    /// <summary>
    /// Reused tween, created on the first shake.
    /// </summary>
    private TweenPosition tp;

    /// <summary>
    /// Cards without a look button (such as the player's own card) get no click handlers. Every
    /// card starts hidden until show is called.
    /// </summary>
    public void Awake()
    {
        if (lookBtn != null)
        {
            UIEventListener.Get(lookBtn).onClick = onClick;
            UIEventListener.Get(atkBtn).onClick = onClick;
        }
        hide();
    }

    private void onClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        if (go == lookBtn)
        {
            main.showPlayerInfoPanel(info.uid);
        }
        else if (go == atkBtn)
        {
            // Free fights left, using the same rule as Arena2Panel.show.
            setting_info arena_free_num_info = (setting_info)Cache.SettingInfo["arena_free_num"];
            int count = Convert.ToInt32(arena_free_num_info.value) - Data.arena.fight_num;
            if (count <= 0)
            {
                count = Mathf.Abs(count);
                // Same cost index as the panel: an overrun of 2 picks entry 3, capped at
                // ArenaNumPayList.Count.
                count = count >= Cache.ArenaNumPayList.Count ? Cache.ArenaNumPayList.Count : count + 1;
                arena_num_pay pay_info = (arena_num_pay)Cache.ArenaNumPayList[count];
                ItemInfo item_info = ResInfo.str2item(pay_info.req);
                // The fight is sent only if the dialog is confirmed. The ticked checkbox is
                // recorded as the ArenaBuy diamond prompt.
                DiamondsDialog.show(Manager.Language.GetString("DialogDefaultTitle"), string.Format(Manager.Language.GetString("Arena2PlayerItem.atkBtn.DiamondsDialog"), item_info.num),
                Data.checkDiamondsTip(DiamondsTip.ArenaBuy), (bool boo, bool check) =>
                {
                    if (boo)
                    {
                        JsonData data = new JsonData();
                        data["data"] = info.uid;
                        Socket.Send(CMD.Arena_fight, data);
                        if (check)
                        {
                            Data.addDiamondsTip(DiamondsTip.ArenaBuy);
                        }
                    }
                });
            }
            else
            {
                JsonData data = new JsonData();
                data["data"] = info.uid;
                Socket.Send(CMD.Arena_fight, data);
            }
        }
    }

    /// <summary>
    /// Null hides the card. Otherwise hide(true) turns all parts on before they are filled.
    /// </summary>
    public void show(ArenaData.PlayerInfo hinfo)
    {
        info = hinfo;
        if (hinfo == null)
        {
            hide();
            return;
        }
        hide(true);
        heroNameTxt.text = HeroConstants.getHeroName(info.role_name, info.quality);
        Avatar.gameObject.SetActive(true);
        Avatar.show(hinfo.mod);
        cpiTxt.gameObject.SetActive(true);
        cpiTxt.text = "" + hinfo.cpi;
        rankTxt.text = "" + hinfo.rank;
        if (lookBtn)
        {
            // The look button is hidden for entries flagged npc == 1.
            lookBtn.SetActive(hinfo.npc != 1);
        }
    }

    /// <summary>
    /// The parameter sets visibility, so hide(true) actually shows everything. Cards without an
    /// attack button return before touching the buttons.
    /// </summary>
    private void hide(bool show = false)
    {
        Avatar.gameObject.SetActive(show);
        heroNameTxt.gameObject.SetActive(show);
        cpiTxt.gameObject.SetActive(show);
        rankTxt.gameObject.SetActive(show);
        if(atkBtn == null) {
            return ;
        }
        atkBtn.gameObject.SetActive(show);
        lookBtn.gameObject.SetActive(show);
    }

    /// <summary>
    /// A count of 3 gives four random jumps and then a final tween back to the start position.
    /// </summary>
    public void showShake() {
        Vector2 init = this.transform.localPosition;
        shake(3, init);
    }

    /// <summary>
    /// Each call plays one tween and adds a one-shot onFinished handler. While count is above 0
    /// that handler calls shake again with count-1. At 0 it tweens from the last target back to
    /// init and then calls shakeBack.
    /// </summary>
    private void shake(int count, Vector2 init, int gap = 20, float duration = 0.06f, bool backInit = true, Action shakeBack = null)
    {
        if (tp == null)
        {
            tp = MovieUtils.getComponent<TweenPosition>(gameObject);
        }
        tp.ignoreTimeScale = false;
        tp.duration = duration;
        // With backInit, every jump starts from the rest position rather than from the card's
        // current position.
        tp.from = backInit ? (Vector3)init : this.transform.localPosition;
        tp.delay = 0;
        // Integer Random.Range excludes its maximum. With gap 20, x moves by -10 to 9 and y by -20
        // to 19.
        tp.to = new Vector3(init.x + UnityEngine.Random.Range(-gap / 2, gap / 2), init.y + UnityEngine.Random.Range(-gap, gap));
        tp.ResetToBeginning();
        tp.PlayForward();
        if (count <= 0)
        {
            EventDelegate.Add(tp.onFinished, delegate() {
                if (backInit)
                {
                    tp.duration = duration;
                    tp.from = tp.to;
                    tp.delay = 0;
                    tp.to = init;
                    tp.ResetToBeginning();
                    tp.PlayForward();
                }
                if (shakeBack != null)
                {
                    shakeBack();
                }
            }, true);
        }
        else
        {
            EventDelegate.Add(tp.onFinished, delegate()
            {
                count--;
                shake(count, init, gap, duration, backInit, shakeBack);
            }, true);
        }
    }
}
