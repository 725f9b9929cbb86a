using UnityEngine;
using LitJson;

public class FormationDragItem : UIDragDropItem
{
    Transform initParent;
    public HeroUpItem self;
    public HeroNewFormationList scroll;
    public NewFormationPanel formation;
    public HeroFireOutPanel firePanel;

    public void Awake()
    {
        base.Awake();
        // Captured before any drag reparents the item, so showReturn can put it back under its
        // starting parent.
        initParent = this.transform.parent;
    }

    protected override void OnDragDropRelease(UnityEngine.GameObject go)
    {
        // A locked item ignores the drop entirely.
        if (self.isLock)
        {
            return;
        }
        if (go != null)
        {
            HeroUpItem recv = go.GetComponentInParent<HeroUpItem>();//get the script which used to upgrade and the list;
            if (recv != null && recv.isLock)//if the sibling is in the lock state
            {
                showReturn(go);
                return;
            }
            else if (recv != null && !recv.isLock)//if two item can be exchange
            {
                // The dragged object snaps back to its own slot. Only the shown heroes are
                // swapped.
                showReturn(go);//return the position
                HeroInfo drop = self.info;//the item be controll
                if (drop == null)
                {
                    return;
                }
                if (self.index > 0)//the item is which upgraded
                {
                    self.show(recv.info, false);
                }
                else if (recv.info == null)//the item is which will be exchanged and its info is null
                {
                    scroll.removeItem(self.gameObject);
                }
                else//the second
                {
                    self.show(recv.info, false);
                }
                // Read recv.info before recv.show(drop, ...) runs, because the request built next
                // may need the receiver's original hero pid.
                HeroInfo recvInfo = recv.info;
                recv.show(drop, false);
                JsonData json = new JsonData();
                if (recv.index > 0)//upgrade index
                {
                    json["pos"] = recv.index;
                    json["pid"] = drop.pid;
                }
                else if (self.index > 0)
                {
                    json["pos"] = self.index;
                    json["pid"] = recvInfo.pid;
                }
                else//exchange two hero
                {
                    json["pos"] = self.index;
                    json["pid"] = 0;
                }
                // Only moves that involve a slot with index above 0 are sent to the server. A swap
                // between two index-0 entries changes only the local display.
                if ((self.index > 0) || (recv.index > 0))
                {
                    this.self.Socket.Send(this.self.CMD.RoleTeam_sethero, json);
                }
                return;
            }
            else if (go.name == "listContainer")//Exchange to the arranged headlines box
            {
                // Taking a hero out is refused when fightList holds exactly one entry, so the team
                // keeps at least one member.
                if (BaseMonoBehaviour.Data.hero.fightList.Count != 1 && self.index > 0)
                {
                    JsonData json = new JsonData();//The team can not be less than a
                    json["pos"] = self.index;
                    json["pid"] = 0;
                    self.Socket.Send(self.CMD.RoleTeam_sethero, json);
                    scroll.addItem(self.info, this.formation);//Add hero model to scrollview
                    self.show(null, false);//remove the source item
                    showReturn(go);
                    return;
                }
                else
                {
                    showReturn(go);//The item can't drag
                    return;
                }
            }
            else if (go.name == "fireOut")
            {
                self.Tip.show(GameManager.Instance.Language.GetString("FormationDragItem.OnDragDropRelease.tip"), 20);
                showReturn(go);
                return;
            }
        }
        base.OnDragDropRelease(go);//move model to position
        transform.localPosition=new Vector2(0,0);
    }

    void showReturn(GameObject go)
    {
        base.OnDragDropRelease(go);
        transform.parent = initParent;
        transform.localPosition = new Vector2(0, 0);
        // Toggling the active state sends the object through OnDisable and OnEnable after the
        // reset.
        this.gameObject.SetActive(false);
        this.gameObject.SetActive(true);
    }
}
