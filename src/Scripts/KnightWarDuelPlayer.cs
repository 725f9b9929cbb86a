/*
 * Shows one member slot in a duel panel. show fills in the avatar, name, good and bad counts,
 * server and union tag from a RaceMemberInfo, or falls back to showNone when the uid is empty.
 * Clicking the slot makes it the panel's selectPlayer, shrinks any earlier selection's open menu,
 * and toggles this slot's menu with a 0.2 second scale tween. The menu's buttons open the card
 * confirmation panel or the player info panel for the stored uid. The BoxCollider is switched off
 * while a tween runs and restored when it finishes, so clicks cannot land mid-animation.
 */
using UnityEngine;
using Message;

public class KnightWarDuelPlayer : BaseMonoBehaviour
{
    private BaseAvatar avatar;
    private UILabel heroNameTxt;
    private GameObject loseSign;
    private UILabel goodTxt;
    private UILabel badTxt;
    private UILabel severTxt;
    private UILabel knightTxt;

    private GameObject menu;
    private GameObject cardBtn;
    private GameObject lookBtn;

    private GameObject noneSign;
    private bool menuShow;
    /// <summary>
    /// Guards Awake so the child lookups and click listeners are set up once, whether Unity calls
    /// Awake or show calls it first.
    /// </summary>
    private bool initAwake = false;

    /// <summary>
    /// Null means the slot holds no member; showNone sets this, and hideMenu reads it to decide
    /// whether the slot stays clickable.
    /// </summary>
    public KingWarData.RaceMemberInfo _info;

    public KnightWarDuelPanel duelPanel;

    private void Awake()
    {
        if (initAwake) return;

        avatar = transform.Find("Avatar").GetComponent<BaseAvatar>();
        heroNameTxt = transform.Find("heroNameTxt").GetComponent<UILabel>();
        loseSign = transform.Find("loseSign").gameObject;

        goodTxt = transform.Find("goodTxt").GetComponent<UILabel>();
        badTxt = transform.Find("badTxt").GetComponent<UILabel>();
        severTxt = transform.Find("severTxt").GetComponent<UILabel>();
        knightTxt = transform.Find("knightTxt").GetComponent<UILabel>();

        menu = transform.Find("menu").gameObject;
        cardBtn = transform.Find("menu/atkBtn").gameObject;
        lookBtn = transform.Find("menu/lookBtn").gameObject;

        noneSign = transform.Find("noneSign").gameObject;

        UIEventListener.Get(cardBtn).onClick = onClick;
        UIEventListener.Get(lookBtn).onClick = onClick;
        UIEventListener.Get(gameObject).onClick = onClick;

        initAwake = true;

    }

    private void onClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);

        if (go == cardBtn)
        {
            // With an empty card list, a tip is shown instead of opening the card panel.
            if (Data.kingwar.race.cardList.Count == 0)
            {
                Tip.show(Manager.Language.GetString("CardOKPanel.tip", string.Empty), 20);
                return;
            }
            duelPanel.cardOKPanel.show(_info, duelPanel.type);

        }
        else if (go == lookBtn)
        {

            main.showPlayerInfoPanel(_info.uid);
            
        }
        else if (go == gameObject) 
        {
            if (duelPanel.selectPlayer != this)
            {
                // Keeps at most one menu open across slots, since the previous selection is shrunk
                // only while its menu is still active.
                if (duelPanel.selectPlayer != null && duelPanel.selectPlayer.menu.activeSelf)
                {
                    duelPanel.selectPlayer.hideMenu();
                }
                duelPanel.selectPlayer = this;
            }
            if (menuShow)
            {
                hideMenu();
            }
            else
            {
                showMenu();
            }
        }
    }

    public void show(KingWarData.RaceMemberInfo info)
    {

        if (!initAwake) Awake();

        _info = info;

        // Resets the lose sign and menu first, so a reused slot does not keep the previous
        // member's menu or sign.
        loseSign.SetActive(false);
        menuShow = false;
        menu.SetActive(false);

        if (string.IsNullOrEmpty(info.uid))
        {
            showNone(Manager.Language.GetString("KnightWarDuelPlayer.showNone", string.Empty));
        }
        else
        {
			// The player's own slot gets no collider, so its menu cannot be opened.
			gameObject.GetComponent<BoxCollider>().enabled = info.uid != Data.role.uid;
            
            avatar.gameObject.SetActive(true);

            goodTxt.gameObject.SetActive(true);
            badTxt.gameObject.SetActive(true);
            severTxt.gameObject.SetActive(true);
            knightTxt.gameObject.SetActive(true);

            noneSign.SetActive(false);

            heroNameTxt.text = HeroConstants.getHeroName(info.role_name, info.quality);

            avatar.show(info.mod);

            goodTxt.text = info.good.ToString();
            badTxt.text = info.bad.ToString();

            // A count of zero hides its label instead of showing 0.
            goodTxt.gameObject.SetActive(info.good != 0);
            badTxt.gameObject.SetActive(info.bad != 0);

            severTxt.text = info.server;
            knightTxt.text = string.Format("★{0}★", info.union_short);

            // Only died equal to 1 shows the lose sign.
            loseSign.SetActive(info.died == 1);
        }
    }

    public void showNone(string str)
    {
        _info = null;

        loseSign.SetActive(false);

        avatar.gameObject.SetActive(false);

        goodTxt.gameObject.SetActive(false);
        badTxt.gameObject.SetActive(false);
        knightTxt.gameObject.SetActive(false);
        severTxt.gameObject.SetActive(false);

        noneSign.SetActive(true);

        // Only show turns clicking back on after this.
        gameObject.GetComponent<BoxCollider>().enabled = false;

        heroNameTxt.text = str;

        // Only these two exact labels close the menu with a tween; any other string leaves the
        // menu state as it was.
        if (str == "[FFFF00]待定" || str == "[FFFF00]空位")
        {
            hideMenu();
        }
    }

    public void showMenu()
    {
        menu.SetActive(true);
        gameObject.GetComponent<BoxCollider>().enabled = false;
        // Setting zero scale before the tween lets the menu grow from nothing instead of flashing
        // at full size.
        menu.transform.localScale = new Vector3(0,0,0);

        TweenScale ts = MovieUtils.getComponent<TweenScale>(menu);
        ts.delay = 0f;
        ts.duration = 0.2f;
        ts.from = Vector3.zero;
        ts.to = Vector3.one;
        ts.ResetToBeginning();
        ts.PlayForward();
        // Clearing removes the completion callback left by an earlier show or hide, so only this
        // tween's callback runs; the final true argument makes it fire once.
        ts.onFinished.Clear();

        EventDelegate.Add(ts.onFinished, () =>
        {
            menuShow = true;
            gameObject.GetComponent<BoxCollider>().enabled = true;
        }, true);
    }

    public void hideMenu()
    {
        gameObject.GetComponent<BoxCollider>().enabled = false;

        TweenScale ts = MovieUtils.getComponent<TweenScale>(menu);
        ts.delay = 0f;
        ts.duration = 0.2f;
        // The shrink starts from the current scale, so the menu does not jump to full size first.
        ts.from = menu.transform.localScale;
        ts.to = Vector3.zero;
        ts.ResetToBeginning();
        ts.PlayForward();
        ts.onFinished.Clear();

        EventDelegate.Add(ts.onFinished, () =>
        {
            menuShow = false;
            menu.SetActive(false);
            // The collider comes back only when the slot holds a member.
            gameObject.GetComponent<BoxCollider>().enabled = _info != null;
        }, true);
    }

}
