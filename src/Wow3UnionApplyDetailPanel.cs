/*
 * Lists every pending application to the union, rebuilding its scroll view from
 * Data.worldWar.allianceApplyList each time show is called; the return button hides it and asks
 * the union panel to show its apply view.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;

public class Wow3UnionApplyDetailPanel : BaseMonoBehaviour {

    public GameObject returnBtn;
    private UILabel title;
    public Wow3UnionApplyDetailScrollView scrollView;

    public Wow3UnionPanel panel;

    public Wow3UnionApplyDetailItem selectItem;
    private List<Wow3UnionApplyDetailItem> detailItem;

    public Wow3UnionPanel wow3UnionPanel;

    private void Awake() {
        title = transform.FindChild("Sprite/title").GetComponent<UILabel>();
        title.text = Manager.Language.GetString("Wow3UnionApplyPanel.title");

        UIEventListener.Get(returnBtn).onClick = onClick;
    }

    void onClick(GameObject go) {
        this.gameObject.SetActive(false);
        wow3UnionPanel.applyshow();
    }

    public void show() {
        this.gameObject.SetActive(true);

        detailItem = new List<Wow3UnionApplyDetailItem>();

        // Old rows are cleared first so repeated calls don't stack duplicates; an empty list
        // leaves the view empty, and Reposition lays out the new rows.
        scrollView.removeItems();
        for (int i = 0; i < Data.worldWar.allianceApplyList.Count; i++) {
            scrollView.addItem(Data.worldWar.allianceApplyList[i]);
        }
        scrollView.Reposition();
    }
}
