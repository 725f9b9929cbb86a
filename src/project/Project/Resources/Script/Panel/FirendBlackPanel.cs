/*
 * Shows the blocked roles from the friend data and a count against the black_max setting. Each
 * show rebuilds the rows and reads the limit again.
 */
using UnityEngine;
using System.Collections;
public class FirendBlackPanel : BaseMonoBehaviour
{
    public GameObject closeBtn;
    public FirendScrollView list;
    public UILabel numTxt;
    private setting_info black_max;

    private UILabel title;
    private UILabel defaultTxt;
    private void Awake()
    {
        title = transform.FindChild("bg/Sprite/Label").GetComponent<UILabel>();
        defaultTxt = numTxt.transform.FindChild("Label").GetComponent<UILabel>();
        title.text = Manager.Language.GetString("FirendBlackPanel.title");
        defaultTxt.text = Manager.Language.GetString("FirendBlackPanel.defaultTxt");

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

        // The rows are rebuilt from scratch on each show, so changes made since the last opening
        // appear.
        list.removeItems();
        ArrayList values = Data.firend.blackList;
        for (int i = 0; i < values.Count; i++)
        {
            FirendData.FirendInfo info = (FirendData.FirendInfo)values[i];
            list.addItem(info,FirendScrollItem.showType.black);
        }

        list.Reposition();

        black_max = (setting_info)Cache.SettingInfo["black_max"];

        // For example, 3 blocked roles with a setting value of 20 gives "3/20".
        numTxt.text = string.Format("{0}/{1}", Data.firend.blackList.Count,black_max.value);
    }
}
