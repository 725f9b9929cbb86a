/*
 * Displays one exchange offer: the target item with a quality box, a coloured name with its count
 * and an icon, plus up to two costs parsed from the offer's source. Pressing the box shows a
 * tooltip for the item, and the OK button sends an exchange request carrying the offer id. While
 * the row is enabled, a change in friendship reruns show with the stored offer, so the costs are
 * recoloured against the new balance.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;
public class ExchangeScrollItem : BaseMonoBehaviour {
    
    public GameObject okBtn;
    public UISprite box;
    public UISprite icon;

   
    private friendship_exchange itemInfo;
    private UILabel nameTxt;
    private UILabel prizeTxt1;
    private UILabel prizeTxt2;
    private UILabel okBtnTxt;
    private UILabel defaultTxt1;

    private void InitPanel()
    {
        nameTxt = transform.FindChild("nameTxt").GetComponent<UILabel>();
        prizeTxt1 = transform.FindChild("prizeTxt1").GetComponent<UILabel>();
        prizeTxt2 = transform.FindChild("prizeTxt2").GetComponent<UILabel>();
        okBtnTxt = transform.FindChild("okBtn/txt").GetComponent<UILabel>();
        defaultTxt1 = transform.FindChild("txt").GetComponent<UILabel>();

        InitDefaultUIlabel();
        
    }

    private void InitDefaultUIlabel()
    {
        okBtnTxt.text = Manager.Language.GetString("ExchangeScrollItem.okBtnTxt");
        defaultTxt1.text = Manager.Language.GetString("ExchangeScrollItem.defaultTxt1");
    }

    public void Awake()
    {
        InitPanel();

        UIEventListener.Get(okBtn).onClick = onClick;

        UIEventListener.Get(box.gameObject).onPress = onPress;
    }



    /// <summary>
    /// State is true on press and false on release, so the tooltip stays up only while the box is
    /// held down.
    /// </summary>
    private void onPress(GameObject go , bool state )
    {
        if (state)
        {
            ItemInfo info = ResInfo.str2item(itemInfo.target);
            // The tooltip has two lines: the quality-coloured name, then the item description.
            string temp = ItemConstants.getColorNameByQuality(info) + "\n" + info.baseInfo.desc;
            UITooltip.Show(temp);
        }
        else
        {
            UITooltip.Hide();
        }
    }

    public void OnEnable()
    {
        if (Socket)
        {
            Data.role.bind("friendship", updateFriendship, false);  
        }
    }

    public void OnDisable()
    {
        if (Socket)
        {
            Data.role.unbind("friendship", updateFriendship);
        }
    }

    /// <summary>
    /// The new value is ignored; show rereads Data.role when it rebuilds the cost labels.
    /// </summary>
    private void updateFriendship(object value)
    {
        show(itemInfo);
    }

    #region click

    private void onClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);

        // Only okBtn is wired to this handler, so the check always passes at present. The reply
        // has no callback here.
        if (go == okBtn)
        {
            JsonData sendInfo = new JsonData();
            sendInfo["id"] = itemInfo.id;
            Socket.Send(CMD.FriendWar_exchange, sendInfo, null);
        }
    }

    #endregion

    #region 功能函数

    

    public void show(friendship_exchange info)
    {
        // The offer is stored first so that the tooltip, the exchange request and friendship
        // refreshes can reuse it later.
        itemInfo = info;

        ItemInfo infoItem = ResInfo.str2item(info.target);

        box.spriteName = ItemConstants.getBoxNameByQuality(infoItem.baseInfo.appraise);

        nameTxt.text = ItemConstants.getColorNameByQuality(infoItem) + " X " + infoItem.num;


        Res.showItemIcon(icon,infoItem , true);

        List<ResInfo> list = ResInfo.str2list(info.source);

        // Only the first two cost entries are shown. With three entries, the third is ignored.
        // With an empty list, neither label changes and prizeTxt2 keeps its previous visibility.
        for (int i = 0; i < list.Count; i++)
        {
            if (i == 0)
            {
                showResInfo(prizeTxt1, list[i]);
                // prizeTxt2 is hidden when the offer has a single cost, so no text is left over
                // from an earlier offer.
                prizeTxt2.gameObject.SetActive(list.Count > 1);
            }
            else if (i == 1)
            {
                showResInfo(prizeTxt2, list[i]);
            }
        }
    }

    /// <summary>
    /// Colours a cost green, or red when the role holds less than it needs. The colour, the amount
    /// held and the amount needed go in as format arguments 0, 1 and 2. For example, 30 friendship
    /// held against 50 needed gives red. Keys other than the three handled leave the label
    /// unchanged.
    /// </summary>
    private void showResInfo(UILabel label , ResInfo info)
    {
        string col = "[00ff00]";
        if (info.key == "friendship")
        {
            if (Data.role.friendship < info.num)
            {
                col = "[ff0000]";
            }

            label.text = string.Format(Manager.Language.GetString("ExchangeScrollItem.prizeTxt1"), col, Data.role.friendship, info.num);
        }
        else if (info.key == "courage_medal")
        {
            if (Data.role.courage_medal < info.num)
            {
                col = "[ff0000]";
            }
          
            label.text = string.Format(Manager.Language.GetString("ExchangeScrollItem.prizeTxt2"), col, Data.role.courage_medal, info.num);
        }
        else if (info.key == "champion_medal")
        {
            if (Data.role.champion_medal < info.num )
            {
                col = "[ff0000]";
            }

            label.text = string.Format(Manager.Language.GetString("ExchangeScrollItem.prizeTxt3"), col, Data.role.champion_medal, info.num);
        }
    }

    #endregion
}
