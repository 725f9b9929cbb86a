/*
 * Popup that lists rank rewards in a scroll view. show selects landList when type is 1 or
 * emperorList when type is 2. It clears the view, adds one row per entry in list order, then
 * repositions the view. The close button plays a click sound and hides the panel.
 */
using UnityEngine;
using Message;
using System.Collections.Generic;

public class KnightWarDuelRewardPanel : BaseMonoBehaviour
{
    public GameObject closeBtn;

    public KnightWarDuelRewardScrollView scrollView;

    private UILabel Label;

    void Awake()
    {
        Label = transform.FindChild("bg/getReward/Label").GetComponent<UILabel>();

        Label.text = Manager.Language.GetString("KnightWarDuelRewardPanel.Label", string.Empty);

        UIEventListener.Get(closeBtn).onClick = onClick;
    }
    private void onClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        gameObject.SetActive(false);
    }

    public void show(int type)
    {
        gameObject.SetActive(true);
        // Any other type leaves this empty list in place, so the view is cleared and nothing is
        // added.
        List<KingWarData.AreaRewardListInfo> l = new List<KingWarData.AreaRewardListInfo>();
        if (type == 1)
        {
            l = Data.kingwar.landres.landList;
        }
        else if (type == 2)
        {
            l = Data.kingwar.landres.emperorList;
        }
        scrollView.removeItems();
        for (int i = 0; i < l.Count; i++)
        {
            scrollView.addItem(l[i]);
        }
        // Reposition runs once after all rows are added, so the layout covers the full set.
        scrollView.Reposition();
    }
}
