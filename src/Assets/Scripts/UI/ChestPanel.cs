/*
 * Runs a chest encounter. show() fills in the hero portrait and name, types out the event
 * dialogue, and reveals the tappable chest only for events of type 4. Tapping the chest sends an
 * explore request carrying the adventure's cross count. After 0.1 s it plays the chest and light
 * animations, and one second later it asks main to hide the panel. isPlaying, reset by show(),
 * lets only the first tap send a request, and while enabled the panel retypes the dialogue with
 * the event's completion text on each Rich_event reply.
 */
using UnityEngine;
using System;
using LitJson;

public class ChestPanel : BaseMonoBehaviour
{
    public AvatarPanel avatarPanel;
    public UILabel talkTxt;
    public UILabel descTxt;
    public TypewriterEffect typeEffect;
    public GameObject chest;
    public GameObject arrow;
    public UISpriteAnimation bigChest;
    public UISpriteAnimation chestLight;
    /// <summary>
    /// Event handed to the latest show(); onInfoBack reads its complete_des, so show() has to run
    /// before a Rich_event reply is handled.
    /// </summary>
    private main_event _info;
    /// <summary>
    /// Set by the first chest tap and cleared only by show(), so later taps until the next show()
    /// send nothing.
    /// </summary>
    private bool isPlaying = false;
    public UILabel nameTxt;
    public HeroBox hero;

    public void Awake()
    {
        UIEventListener.Get(bigChest.gameObject).onClick = onClick;
    }

    public void OnEnable()
    {
        // Registered on enable and removed on disable, so only a visible panel reacts to
        // Rich_event replies.
        if (Socket != null) { Socket.addCallBack(CMD.Rich_event, onInfoBack); }
    }

    public void OnDisable()
    {
        if (Socket != null) { Socket.removeCallBack(CMD.Rich_event, onInfoBack); }

        // Drops any pending showChest or showHide, so a panel hidden mid-sequence does not call
        // main.hideChestPanel afterwards.
        CancelInvoke();
    }

    private void onInfoBack(JsonData msg)
    {
        talkTxt.text = _info.complete_des;
        typeEffect.ResetToBeginning();
        // The arrow comes back once the new text has finished typing.
        EventDelegate.Add(typeEffect.onFinished, delegate
        {
            arrow.gameObject.SetActive(true);
        });
	}

    private void onClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        // The arrow is hidden on every tap, including taps ignored because a request is already
        // out.
        arrow.gameObject.SetActive(false);

        if(!isPlaying)
        {
            JsonData data = new JsonData();
            data["index"] = Data.adventure.getCrossCount();
			Socket.Send(CMD.RoleExplore_event, data);
            isPlaying = true;
			// Invoke finds showChest by its name string, so renaming the method stops the sequence
			// without a compile error; showHide is reached the same way.
			Invoke("showChest",0.1f);
        }
    }

    private void showChest()
    {
        bigChest.Play();
        chestLight.Play();
        descTxt.text = string.Empty;
        // Turning the rotation tween off stops the chest's idle motion while it opens; show()
        // turns it back on.
        TweenRotation tar = bigChest.GetComponent<TweenRotation>();
        tar.enabled = false;
        Invoke("showHide", 1f);
    }

    private void showHide()
    { 
		main.hideChestPanel(); 
    }

    public void show(main_event info)
    {
        isPlaying = false;
        gameObject.SetActive(true);
        _info = info;
        nameTxt.text = HeroConstants.getHeroName(Data.role.role_name,Data.hero.master.quality);
        hero.show(Data.hero.master.mod , Data.hero.master.quality, true);
        arrow.gameObject.SetActive(false);
        // A null or empty event_des falls back to the localized default line.
        talkTxt.text = (info.event_des!="" && info.event_des!=null)? (info.event_des) : (Manager.Language.GetString("ChestPanel.talkTxt"));
        typeEffect.ResetToBeginning();
        EventDelegate.Add(typeEffect.onFinished, delegate
        {
            arrow.gameObject.SetActive(true);
        });
        // Only type 4 events show the chest and its button; for other types the chest cannot be
        // tapped.
        bigChest.gameObject.SetActive(info.type == 4);
        chest.gameObject.SetActive(info.type == 4);
        descTxt.text = Manager.Language.GetString("ChestPanel.descTxt");
        avatarPanel.show(false);
        // Both sprite animations are rewound and paused so the chest stays on its first frame
        // until tapped.
        bigChest.ResetToBeginning();
        bigChest.Pause();
        chestLight.ResetToBeginning();
        chestLight.Pause();
        TweenRotation tar = bigChest.GetComponent<TweenRotation>();
        tar.enabled = true;
        avatarPanel.avatar1.showEmotion(BaseAvatar.Face.Love);
    }

    /// <summary>
    /// Jolts go by a random offset of up to 40 units per axis from init, chaining the next tween
    /// through onFinished; with count 2 the calls for 2, 1 and 0 each jolt, and the count-0 call
    /// then tweens back to init.
    /// </summary>
    private void shake(int count, Vector2 init, GameObject go)
    {
        // Reuses an existing TweenPosition on go, adding one only if none exists.
        TweenPosition tp = go.GetComponent<TweenPosition>() != null ? go.GetComponent<TweenPosition>() : go.AddComponent<TweenPosition>();
        tp.duration = 0.1f;
        tp.from = init;
        tp.delay = 0f;
        tp.to = new Vector2(init.x + UnityEngine.Random.Range(-40, 40), init.y + UnityEngine.Random.Range(-40, 40));
        tp.ResetToBeginning();
        tp.PlayForward();
        if (count <= 0)
        {
            EventDelegate.Add(tp.onFinished, delegate {
                tp.duration = 0.1f;
                tp.from = tp.to;
                tp.delay = 0f;
                tp.to = init;
                tp.ResetToBeginning();
                tp.PlayForward();
            });
        }
        else
        {
            EventDelegate.Add(tp.onFinished, delegate {
                count--;
                shake(count, init, go);
            });
        }
    }
}
