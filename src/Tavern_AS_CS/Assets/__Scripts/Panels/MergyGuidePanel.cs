/*
 * Shows a scrollable list of guide entries chosen by a comma-separated string of ids, and asks
 * main to hide the panel when the close button is clicked.
 */
using System;
using LitJson;
using UnityEngine;

public class MergyGuidePanel : BaseMonoBehaviour
{
    public GameObject        closeBtn;
    public AdventureGuideScrollView scrollView;

    private UILabel  title;

    public void Awake()
    {
        title = transform.FindChild("bg/Label").GetComponent<UILabel>();
        title.text = Manager.Language.GetString("MergyGuidePanel.title");

        UIEventListener.Get(closeBtn).onClick = onClick;
    }

	private void onClick(GameObject go)
	{
        if (go == closeBtn)
        {
            main.hideMergyGuidePanel();
        }
	}

    public void show(string str)
    {
        gameObject.SetActive(true);
        // Each piece must parse as an integer key of Cache.ActGuideList; e.g. "3,7" adds the
        // entries for 3 and 7 in that order, after the old items are removed.
        var strs = str.Split(',');
        scrollView.removeItems();
        for (int i = 0; i < strs.Length; i++)
        {
            var act = (act_guide)Cache.ActGuideList[Convert.ToInt32(strs[i])];
            var go = scrollView.addItem(act);
            go.SetActive(true);
        }
        scrollView.Reposition();
    }
}
