/*
 * Drags hero cards between the formation slots and the bottom list of a troop panel. A drag is
 * refused while the card's conscript value is nonzero. On release over another card's
 * DragContainer, both cards snap back and a chain of checks can stop the move with a tip. The pair
 * of positions then picks either a server move, recorded as setType 1 to 4 with setOldPos on the
 * panel before a sethero request, or a local swap. A release over listContainer clears the card's
 * formation slot on the server.
 */
using static Debuger;
using UnityEngine;
using LitJson;

public class Wow3ArmyDragItem : UIDragDropItem
{
    /// <summary>
    /// Parent captured at Awake; showReturn puts the card back under it after a drag has moved it.
    /// </summary>
    private Transform initParent;
    public Wow3ArmyItem self;
    public Wow3ArmyScrollView scroll;
    public Wow3ArmyPanel formation;

    public void Awake()
    {
        base.Awake();

        initParent = transform.parent;
    }

    /// <summary>
    /// A card whose conscript value is nonzero snaps back with a tip instead of starting a drag.
    /// </summary>
    protected override void OnDragStart()
    {
        if (self._info.conscript != 0)
        {
            showReturn();
            self.Tip.show(self.Manager.Language.GetString("Wow3ArmyDragItem.tip.1"));
            return;
        }
        base.OnDragStart();
    }


	protected override void OnDragDropRelease(GameObject go)
	{
		// Base release runs first, then the drop target decides the move; a null target falls
		// through to the final snap-back.
		base.OnDragDropRelease(go);
        if(go != null)
        {
            //拖到拖拽面板上----布阵面板之间的移动
            if (go.name == "DragContainer")
            {
                // up is the card that owns the drop target; both cards return to their slots
                // before any check, so a refused move leaves the layout unchanged.
                Wow3ArmyItem up = go.GetComponentInParent<Wow3ArmyItem>();
                up.dragItem.showReturn();
                showReturn();
                // Scroll dragging is re-enabled on both the target and this card.
                if (go.GetComponent<UIDragScrollView>() != null)
                {
                    go.GetComponent<UIDragScrollView>().enabled = true;
                }
                if (GetComponent<UIDragScrollView>() != null)
                {
                    GetComponent<UIDragScrollView>().enabled = true;
                }
                // Checks run in this order, and the first failing one shows its tip and returns:
                // target conscripting, target locked, troop state 2, troop state 3, troop placed.
                if (up._info.conscript != 0)
                {
                    up.Tip.show(self.Manager.Language.GetString("Wow3ArmyDragItem.tip.2"));
                    return;
                }
                if (up.isLock)
                {
                    up.Tip.show(self.Manager.Language.GetString("Wow3ArmyDragItem.tip.3"));
                    return;
                }
                if (formation._info.state == 2)
                {
                    self.Tip.show(self.Manager.Language.GetString("Wow3ArmyDragItem.tip.4"));
                    return;
                }
                if (formation._info.state == 3)
                {
                    self.Tip.show(self.Manager.Language.GetString("Wow3ArmyDragItem.tip.5"));
                    return;
                }
                if (formation._info.place != 0)
                {
                    self.Tip.show(self.Manager.Language.GetString("Wow3ArmyDragItem.tip.6"));
                    return;
                }

                // Each request names the troop; pos is the formation slot and heroid the hero
                // moved into it. A nonzero pos means a formation slot; zero means the bottom list,
                // where downPos locates the card.
                JsonData data = new JsonData();
                data["troopid"] = formation._info.id;
                //坐标面板有item并且目标也有------只交换两个item的位置
                if (self.pos != 0 && up.pos != 0)
                {
                    // setType and setOldPos are stored on the panel before sending, so the panel
                    // holds the move kind and the previous position while the request is out.
                    formation.setType = 1;
                    formation.setOldPos = self.pos;
                    data["pos"] = up.pos;
                    data["heroid"] = self._info.heroid;
                    self.Socket.Send(self.CMD.WorldWar_sethero,data);
                }
                //坐标面板无---拖拽框有-------只拖到坐标面板上
                else if (self.pos == 0 && up.pos != 0 && up._info.heroid != 0)
                {
                    //拖拽item从拖拽面板到坐标面板---只拉拖拽面板不拉底部面板时提升了出战人数且要拖走时弹框确认
                    if (self._info.troopid == 0 && up._info.num > 200)
                    {
                        formation.tipPanel.show(up._info, up._info.num - 200, 2, () =>
                        {
                            formation.setType = 2;
                            formation.setOldPos = self.downPos;
                            data["pos"] = up.pos;
                            data["heroid"] = self._info.heroid;
                            self.Socket.Send(self.CMD.WorldWar_sethero, data);
                        });
                    }
                    //两面板都拖动或只拉坐标面板
                    else
                    {
                        formation.setType = 2;
                        formation.setOldPos = self.downPos;
                        data["pos"] = up.pos;
                        data["heroid"] = self._info.heroid;
                        self.Socket.Send(self.CMD.WorldWar_sethero, data);
                    }
                }
                //坐标面板有----拖拽面板无附将------拖拽玩家拖到坐标面板上代替坐标上的玩家附将
                else if (self.pos != 0 && up.pos == 0 && self._info.heroid != 0)
                {
                    //坐标面板的item拖拽拖拽框里的item到上面---只拉坐标面板不拉底部面板时提升了出战人数且要拖走时弹框确认
                    if (up._info.troopid == 0 && self._info.num > 200)
                    {
                        formation.tipPanel.show(self._info, self._info.num - 200, 2, () =>
                        {
                            formation.setType = 3;
                            formation.setOldPos = up.downPos;
                            data["pos"] = self.pos;
                            data["heroid"] = up._info.heroid;
                            self.Socket.Send(self.CMD.WorldWar_sethero, data);
                        }
                            );
                    }
                    //两面板都拖动或只拉拖拽面板
                    else
                    {
                        formation.setType = 3;
                        formation.setOldPos = up.downPos;
                        data["pos"] = self.pos;
                        data["heroid"] = up._info.heroid;
                        self.Socket.Send(self.CMD.WorldWar_sethero, data);
                    }
                }
                //坐标面板有--拖拽面板无附将---坐标面板拖到拖拽框里没有玩家附将的item里
                else if (self.pos == 0 && up.pos != 0 && up._info.heroid == 0)
                {
                    formation.setType = 4;
                    formation.setOldPos = self.downPos;
                    data["pos"] = up.pos;
                    data["heroid"] = self._info.heroid;
                    self.Socket.Send(self.CMD.WorldWar_sethero, data);
                }
                else if (self.pos == 0 && up.pos == 0)
                {
                    //底部只做item位置的交换
                    var selfPos = self.downPos;
                    var upPos = up.downPos;
                    var temp = formation.downInfoList[selfPos - 1];
                    var comp = formation.downInfoList[upPos - 1];
                    var temp1 = temp;
                    formation.downInfoList[selfPos - 1] = comp;
                    formation.downInfoList[upPos - 1] = temp1;

                    self.show(formation.downInfoList[selfPos - 1]);
                    up.show(formation.downInfoList[upPos - 1]);
                }

                // Runs for every move that passed the checks, including those still waiting on
                // confirmation.
                up.showSelect();
            }
            //坐标面板上自己框里的拖回到拖拽面板
            else if (go.name == "listContainer")
            {
                // Only a card in a formation slot can be cleared; heroid 0 empties that slot.
                if (go.name == "listContainer" && self.pos != 0)
                {
                    showReturn();
                    //拖拽item从坐标面板回到拖拽面板---拖拽框会增加出战人数时且要拖走时弹框确认
                    if (self._info.num > 200)
                    {
                        formation.tipPanel.show(self._info, self._info.num - 200, 2, () =>
                        {
                            formation.setType = 5;
                            JsonData data = new JsonData();
                            data["troopid"] = formation._info.id;
                            data["pos"] = self.pos;
                            data["heroid"] = 0;
                            self.Socket.Send(self.CMD.WorldWar_sethero, data);
                        }
                            );
                    }
                    //拉回底部面板不会导致出战人数**无需弹框
                    else
                    {
                        formation.setType = 5;
                        JsonData data = new JsonData();
                        data["troopid"] = formation._info.id;
                        data["pos"] = self.pos;
                        data["heroid"] = 0;
                        self.Socket.Send(self.CMD.WorldWar_sethero, data);
                    }
                }
                else
                {
                    // A bottom card dropped on the list just returns and reselects itself.
                    showReturn();
                    self.showSelect();
                }
            }
            else
            {
                showReturn();
                self.showSelect();
            }
        }
        // Runs after every path that did not return early, so a drop anywhere ends with the card
        // back under its original parent.
        showReturn();
	}

    /// <summary>
    /// Reparents and recentres the card, then toggles the object off and on, which runs its disable
    /// and enable handlers again.
    /// </summary>
    public void showReturn(GameObject go = null)
    {
        transform.parent = initParent;
        transform.localPosition = new Vector2(0, 0);
        gameObject.SetActive(false);
        gameObject.SetActive(true);
    }
}
