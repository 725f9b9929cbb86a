/*
 * Lists the current friends as rows in delete mode. Each show rebuilds the rows from
 * Data.firend.friendList, and the close button only hides the panel.
 */
using UnityEngine;
using System.Collections;
public class FirendDelPanel : BaseMonoBehaviour
{
    public GameObject closeBtn;
    public FirendScrollView list;


    private UILabel title;
    void Awake()
    {
        title = transform.FindChild("bg/Sprite/Label").GetComponent<UILabel>();
        title.text = Manager.Language.GetString("FirendDelPanel.title");
        UIEventListener.Get(closeBtn).onClick = onClick;

        list.removeItems();
    }

    private void onClick(GameObject go)
    {
        if (closeBtn == go)
        {
            gameObject.SetActive(false);
        }
    }

    public void show()
    {
        gameObject.SetActive(true);

        // The old rows are removed first so that repeated openings do not duplicate friends.
        list.removeItems();

        ArrayList values = Data.firend.friendList;
        for (int i = 0; i < values.Count; i++)
        {
            FirendData.FirendInfo info = (FirendData.FirendInfo)values[i];
            list.addItem(info, FirendScrollItem.showType.delFirend);
        }

        list.Reposition();
    }
}
