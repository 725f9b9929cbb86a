/*
 * Draws a horizontal strip of upcoming dungeon events. show rebuilds up to seven cells from
 * Data.mystery.position, spaced gap units apart. moveEvent appends cells for the new steps and
 * slides every cell left by count * gap. It then destroys cells that slid off the left edge,
 * clears the markers on the new first cell and invokes the callback. showMapEvent slides in a
 * panel describing the event at the current position, chosen by its id and type. eventList mirrors
 * the cells from left to right, and addEvent places each new cell at gap times its index.
 */
using System;
using UnityEngine;
using System.Collections;

#region
using JetBrains.Annotations;
#endregion

[UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]

public class MiniMap : BaseMonoBehaviour
{
    private ArrayList eventList;
    public GameObject Event;
    public UISprite eventSign;
    public BaseAvatar eventAvatar;
    public BaseAvatar showAvatar;
    public GameObject mapEvent;
    private Vector2 mapEventInit;
    private const int gap = 85;

    private const int showCount = 7;

    public void Awake()
    {
        // Clears any children left in the container before the first build.
        TransformUtils.removeAllChilds(gameObject);
        eventList = new ArrayList();
        mapEventInit = mapEvent.transform.localPosition;
    }

    private void OnEnable()
    {
    }

    private void OnDisable()
    {
    }

    public void show()
    {
        showAvatar.show(Data.hero.master.mod);
        showAvatar.State = BaseAvatar.Action.stand;
        var tmp = Data.mystery.eventList;
        var count = tmp.Count;
        TransformUtils.removeAllChilds(gameObject);
        eventList.Clear();
        // Window of at most showCount events starting at the current position, cut short at the
        // end of the event list.
        for (var i = Data.mystery.position; i < Data.mystery.position + showCount; i++)
        {
            if (i < count)
            {
                var info = (dungeon_event) tmp[i];
                addEvent(info, i);
            }
            else
            {
                break;
            }
        }
        // The first cell is the player's current spot, so its markers are hidden. This needs at
        // least one event in the window.
        var item = (GameObject)eventList[0];
        var stone = item.transform.Find("stone").gameObject;
        var special = item.transform.Find("special").gameObject;
        var barricade = item.transform.Find("barricade").gameObject;
        var SpecialIcon = item.transform.Find("specialIcon").gameObject.GetComponent<UISprite>();
        stone.SetActive(false);
        special.SetActive(false);
        barricade.SetActive(false);
        SpecialIcon.gameObject.SetActive(false);
    }

    public void moveEvent(int count, Action callback)
    {
        showAvatar.State = BaseAvatar.Action.walk;
        var tmp = Data.mystery.eventList;
        var total = tmp.Count;
        // Adds cells for indices just past the old window. With oldposition 3 and count 2, events
        // 10 and 11 are added after the existing cells.
        for (var i = Data.mystery.oldposition + showCount; i < Data.mystery.oldposition + showCount + count; i++)
        {
            if (i < total)
            {
                var info = (dungeon_event) tmp[i];
                addEvent(info, i);
            }
            else
            {
                break;
            }
        }
        mapEvent.gameObject.SetActive(false);
        var totalCount = eventList.Count;
        var checkList = new ArrayList();
        // The slide lasts 0.3 * count seconds, and the panel starts one step before it ends. For
        // count 3, the slide takes 0.9 seconds and the panel starts at 0.6.
        Invoke("showMapEvent", 0.3f * (count - 1));
        for (var i = 0; i < totalCount; i++)
        {
            var item = (GameObject) eventList[i];
            var tweenPosition = item.GetComponent<TweenPosition>();
            var pos = item.transform.localPosition;
            tweenPosition.duration = 0.3f*count;
            tweenPosition.from = pos;
            tweenPosition.delay = 0;
            tweenPosition.to = new Vector2(pos.x - count*gap, pos.y);
            tweenPosition.ResetToBeginning();
            tweenPosition.PlayForward();
            // Only the first cell's tween gets the finish handler, so the cleanup and the callback
            // run once per move.
            if (i == 0)
            {
                EventDelegate.Add(tweenPosition.onFinished, delegate
                {
                    // checkList is filled later in this same loop, so it is complete by the time
                    // the tween finishes.
                    for (var j = 0; j < checkList.Count; j++)
                    {
                        var go = (GameObject)checkList[j];
                        eventList.Remove(go);
                        Destroy(go);
                    }
                    var item1 = (GameObject)eventList[0];
                    var stone1 = item1.transform.Find("stone").gameObject;
                    var special1 = item1.transform.Find("special").gameObject;
                    var barricade1 = item1.transform.Find("barricade").gameObject;
                    var SpecialIcon1 = item1.transform.Find("specialIcon").gameObject.GetComponent<UISprite>();
                    stone1.SetActive(false);
                    special1.SetActive(false);
                    barricade1.SetActive(false);
                    SpecialIcon1.gameObject.SetActive(false);
                    eventAvatar.State = BaseAvatar.Action.stand;
                    showAvatar.State = BaseAvatar.Action.stand;
                    callback();
                }, true);
            }

            // Cells whose target x is at or left of -85 have moved off the strip. With count 2,
            // the cell at 85 goes to -85 and is removed, and the cell at 170 becomes the new first
            // cell at 0.
            if (tweenPosition.to.x <= -gap)
            {
                checkList.Add(item);
            }
        }
    }

    private void addEvent(dungeon_event info, int pos)
    {
        var eventGo = NGUITools.AddChild(gameObject, Event);
        var lenght = eventList.Count;
        var stone = eventGo.transform.Find("stone").gameObject;
        var special = eventGo.transform.Find("special").gameObject;
        var barricade = eventGo.transform.Find("barricade").gameObject;
        var SpecialIcon = eventGo.transform.Find("specialIcon").gameObject.GetComponent<UISprite>();
        SpecialIcon.MakePixelPerfect();
        // The stone shows only for event id 1.
        stone.SetActive(info.id == 1);
        barricade.SetActive(Data.mystery.checkBlock(pos));
        var eventType = info.id;
        // The cell at the current position is drawn as empty, hiding its special marker and
        // barricade.
        if (pos == Data.mystery.position)
        {
            eventType = 0;
        }
        switch (eventType)
        {
            case 0:
                special.SetActive(false);
                SpecialIcon.gameObject.SetActive(false);
                barricade.SetActive(false);
                break;
            case 1:
                var ss = stone.GetComponent<UISprite>();
                ss.spriteName = "stone" + info.item;
                break;
            case 2:
                special.SetActive(true);
                SpecialIcon.gameObject.SetActive(true);
                SpecialIcon.spriteName = "bossMark";
                break;
            default:
                special.SetActive(true);
                SpecialIcon.gameObject.SetActive(true);
                SpecialIcon.spriteName = info.icon;
                break;
        }
        // The cell's index in eventList sets its x, so the i-th cell sits at 85 * i.
        eventGo.transform.localPosition = new Vector2(gap*lenght, 0);
        eventList.Add(eventGo);
    }

    private void showMapEvent()
    {
        mapEvent.SetActive(true);
        var tweenPosition = mapEvent.GetComponent<TweenPosition>();
        var pos = mapEventInit;
        tweenPosition.duration = 0.4f;
        tweenPosition.from = pos;
        // The panel slides from its saved start to x 150 over 0.4 seconds.
        tweenPosition.to = new Vector2(150, pos.y);
        tweenPosition.ResetToBeginning();
        tweenPosition.PlayForward();
        // Reads the event at Data.mystery.position as it stands when this runs.
        var info = (dungeon_event)Data.mystery.eventList[Data.mystery.position];
        EventDelegate.Add(tweenPosition.onFinished, delegate
        {
            if (info.id == 0)
            {
                Tip.show(Manager.Language.GetString("MiniMap.Tip"));
            }
        }, true);
        eventSign.gameObject.SetActive(false);
        eventAvatar.gameObject.SetActive(false);
        eventAvatar.State = BaseAvatar.Action.walk;
        var type = info.id;
        if (type == 0)
        {
            eventSign.spriteName = string.Empty;
        }
        else if (type == 1)
        {
            eventSign.spriteName = "bigstone" + info.item;
            eventSign.MakePixelPerfect();
            eventSign.gameObject.SetActive(true);
        }
        else if (type == 2)
        {
            eventAvatar.gameObject.SetActive(true);
            eventAvatar.show(info.model);
        }
        else
        {
            // For ids other than 0, 1 and 2, the event's type decides. Types 1, 2, 3, 6 and 7 show
            // the event's avatar model, and types 4, 5 and 8 show a sprite. Type 5 picks its
            // sprite by whether buff is 1.
            switch (info.type)
            {
                case 1:
                    eventAvatar.gameObject.SetActive(true);
                    eventAvatar.show(info.model);
                    break;
                case 2:
                    eventAvatar.gameObject.SetActive(true);
                    eventAvatar.show(info.model);
                    break;
                case 3:
                    eventAvatar.gameObject.SetActive(true);
                    eventAvatar.show(info.model);
                    break;
                case 4:
                    eventSign.spriteName = "casemapicon";
                    eventSign.MakePixelPerfect();
                    eventSign.gameObject.SetActive(true);
                    break;
                case 5:
                    eventSign.spriteName = info.buff == 1 ? "Trapmapicon" : "Springcup";
                    eventSign.MakePixelPerfect();
                    eventSign.gameObject.SetActive(true);
                    break;
                case 6:
                    eventAvatar.gameObject.SetActive(true);
                    eventAvatar.show(info.model);
                    break;
                case 7:
                    eventAvatar.gameObject.SetActive(true);
                    eventAvatar.show(info.model);
                    break;
                case 8:
                    eventSign.spriteName = "luotuo0000";
                    eventSign.MakePixelPerfect();
                    eventSign.gameObject.SetActive(true);
                    break;
                default:
                    eventSign.spriteName = string.Empty;
                    eventSign.MakePixelPerfect();
                    break;
            }
        }
    }
}
