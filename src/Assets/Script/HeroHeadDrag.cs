/*
 * A hero head dragged out of the formation list acts according to what it is dropped on. Dropping
 * on an open slot seats the hero and returns the displaced hero to the list. Dropping on a locked
 * slot or on fireOut sends the head back to the list.
 */
using UnityEngine;
using LitJson;

public class HeroHeadDrag : UIDragDropItem {
    public HeroFormationList scroll;
    public HeroFireOutPanel firePanel;


    protected override void OnDragDropRelease(GameObject go) {


        if (go != null && go.transform.parent != null) {
            // The search starts at the target's parent, so a HeroUpItem on the target itself is
            // not found.
            HeroUpItem item = go.transform.parent.GetComponentInParent<HeroUpItem>();
            HeroHeadItem head = gameObject.GetComponent<HeroHeadItem>();

            if (item != null && !item.isLock) {
 
                HeroInfo oldInfo = item.info;
                // The slot takes the dragged hero. Any hero it held goes back into the list, and
                // the server is told the slot index and pid.
                item.show(head.info);

                if (oldInfo != null) {
                    scroll.addItem(oldInfo, true);
                    scroll.Reposition();
                }
                JsonData jd = new JsonData();
                jd["pos"] = item.index;
                jd["pid"] = head.info.pid;
                head.Socket.Send(head.CMD.RoleTeam_sethero, jd);
                DestroyImmediate(gameObject);
            }
            else if (item != null && item.isLock)
            {
                scroll.addItem(head.info, true);
                scroll.Reposition();
                DestroyImmediate(gameObject);
            } else if (go.name == "fireOut") {
                firePanel.show(head.info);
                scroll.addItem(head.info, true);
                scroll.Reposition();
                DestroyImmediate(gameObject);
            }


        }

        // The base release runs for every drop, including misses and after the dragged copy is
        // destroyed.
        base.OnDragDropRelease(go);
    }
}
