/*
 * Plays an entrance where up to five left-hand avatars and an optional right-hand avatar walk in
 * from opposite sides, then switches them all to standing. Awake collects the five left avatars
 * into avatarList and hides all six. show fills the left side either with one given model or with
 * the heroes in Data.hero.fightList. It tweens the grid in from 500 units to the left and the
 * right avatar in from 500 units to the right, each over 1.2 seconds. When the grid tween ends,
 * everyone stands, random emotions may appear, and the callback runs once.
 */
using UnityEngine;
using System;

public class AvatarPanel : BaseMonoBehaviour
{
    public BaseAvatar avatar1;
    public BaseAvatar avatar2;
    public BaseAvatar avatar3;
    public BaseAvatar avatar4;
    public BaseAvatar avatar5;
    public BaseAvatar avatarRight;
    public UIGrid grid;
    /// <summary>
    /// This list holds the five left avatars in slot order, and the fight-list loop indexes into
    /// it.
    /// </summary>
    System.Collections.ArrayList avatarList;
    public void Awake()
    {
        avatarList = new System.Collections.ArrayList() { avatar1, avatar2, avatar3, avatar4, avatar5 };
        avatar1.gameObject.SetActive(false);
        avatar2.gameObject.SetActive(false);
        avatar3.gameObject.SetActive(false);
        avatar4.gameObject.SetActive(false);
        avatar5.gameObject.SetActive(false);
        avatarRight.gameObject.SetActive(false);
    }
    /// <param name="callback">动画结束回调方法</param>
    public void show(bool showRight, string modelLeft = null, string rightModel = "sheif", bool showEmote=true,Action callback=null)
    {
        // A left model takes priority over the fight list: only avatar1 shows it, and the other
        // four are hidden.
        if(!string.IsNullOrEmpty(modelLeft))
        {
            avatar1.gameObject.SetActive(true);
            avatar2.gameObject.SetActive(false);
            avatar3.gameObject.SetActive(false);
            avatar4.gameObject.SetActive(false);
            avatar5.gameObject.SetActive(false);
            avatar1.show(modelLeft);
            avatar1.State = BaseAvatar.Action.walk;
            avatar1.hideEmotion();
            grid.Reposition();
        }
        else if (Data.hero.fightList != null)
        {
            // Avatars are filled in the fight list's enumeration order, and filling stops after
            // the fifth; slots that are not reached keep their earlier visibility.
            int index = 0;
            foreach (System.Collections.DictionaryEntry de in Data.hero.fightList)
            {
                HeroInfo heroInfo=(HeroInfo)de.Value;
                BaseAvatar avatar=(BaseAvatar)avatarList[index];
                avatar.show(heroInfo.mod);
                avatar.gameObject.SetActive(true);
                avatar.State = BaseAvatar.Action.walk;
                avatar.hideEmotion();
                index++;
                if(index==5)
                {
                    break;
                }
            }
            grid.Reposition();
        }
        // The grid's current position is the tween target, so the tween starts 500 units to its
        // left: a grid at x 20 moves from -480 to 20.
        TweenPosition position = grid.GetComponent<TweenPosition>();
        Vector3 vec=grid.transform.localPosition;
        position.duration=1.2f;
        position.from=new Vector2(vec.x-500, vec.y);
        position.delay=0;
        position.to=vec;
        position.ResetToBeginning();
        position.PlayForward();
        avatarRight.gameObject.SetActive(showRight);
        avatarRight.State = BaseAvatar.Action.walk;
        avatarRight.hideEmotion();
        avatarRight.show(rightModel);
        // The right avatar gets a TweenPosition component the first time, if it has none.
        TweenPosition rightPos=avatarRight.gameObject.GetComponent<TweenPosition>()??avatarRight.gameObject.AddComponent<TweenPosition>();
        vec=avatarRight.gameObject.transform.localPosition;
        rightPos.duration=1.2f;
        rightPos.from=new Vector2(vec.x+500, vec.y);
        rightPos.delay=0;
        rightPos.to=vec;
        rightPos.ResetToBeginning();
        rightPos.PlayForward();

        // This is added as a one-shot delegate (last argument true), so it runs once, when the
        // grid tween finishes; the right avatar's tween is not waited for.
        EventDelegate.Add(position.onFinished,new EventDelegate.Callback(()=>
        {
            avatarRight.State = BaseAvatar.Action.stand;
            // Every left avatar, shown or hidden, is set to stand and may get an emotion.
            for (int i = 0; i < avatarList.Count; i++)
            {
                BaseAvatar avatarTemp=(BaseAvatar)avatarList[i];
                if(showEmote)
                {
                    avatarTemp.showRandomEmotion();
                }
                avatarTemp.State=BaseAvatar.Action.stand;
            }
            if(callback!=null)
            {
                callback();
                // Clearing the captured callback keeps it from running a second time.
                callback=null;
            }

        }),true);
    }

    private void OnDisable()
    {
    }
}
