/*
 * Shows a reward popup in one of two modes: with _isShow1 set it shows the first title and
 * description, and otherwise it shows the second pair plus roundlight. show stores the reward
 * string and mode, then either displays at once or queues showAward through main.addShowList.
 * While the popup is enabled, the guide system is bound to its OK button. In the second mode the
 * button sends a level-gift reward request instead of closing the popup.
 */
using System.Collections;
using System.Collections.Generic;
using LitJson;
using UnityEngine;

public class GiftAward1Panel : BaseMonoBehaviour
{
    public ItemBox itembox1;
    public ItemBox itembox2;
    public ItemBox itembox3;
    public ItemBox itembox4;
    public UIGrid grid;
    public UIButton okBtn;
    public GameObject desc1Sp;
    public GameObject desc2Sp;
    public GameObject roundlight;
    public ArrayList itemList;
    private string _resStr;
    private bool _isShow1;

    public UILabel title1Txt;
    public UILabel title2Txt;
    private UILabel determineTxt;
    void InitPanel()
    {
        determineTxt = transform.Find("okBtn/determineTxt").GetComponent<UILabel>();
        InitDefaultUIlabel();
    }

    void InitDefaultUIlabel()
    {
        determineTxt.text = Manager.Language.GetString("BtnEnsure");
    }
    public void Awake()
    {
        InitPanel();
        UIEventListener.Get(okBtn.gameObject).onClick = onClick;
    }

    public void OnDisable()
    {
        main.gameGuide.unbind(okBtn.gameObject);
        if (main.gameGuide.isGuide)
        {
            main.gameGuide.gameObject.SetActive(true);
        }
    }

    public void OnEnable()
    {
        main.gameGuide.bind(okBtn.gameObject, 150001, Vector2.zero, GuideManager.Dir.UP, false);
    }

    /// <summary>
    /// Builds the box list lazily here, because Awake does not. All four boxes are hidden first,
    /// then one is filled per parsed item, up to four. For example, six parsed items show only the
    /// first four. grid.Reposition runs after the boxes are switched on.
    /// </summary>
    public void showAward()
    {
        gameObject.SetActive(true);
        title1Txt.gameObject.SetActive(_isShow1);
        title2Txt.gameObject.SetActive(!_isShow1);
        desc1Sp.SetActive(_isShow1);
        desc2Sp.SetActive(!_isShow1);
        roundlight.SetActive(!_isShow1);
        if (itemList == null)
        {
            itemList = new ArrayList() { itembox1, itembox2, itembox3, itembox4 };
        }

        List<ItemInfo> itemInfoList = ResInfo.str2itemList(_resStr);
        for (int i = 0; i < itemList.Count; i++)
        {
            ItemBox box = (ItemBox)itemList[i];
            box.gameObject.SetActive(false);
        }
        for (int i = 0; i < itemInfoList.Count; i++)
        {
            if (i >= itemList.Count)
            {
                break;
            }
            ItemBox box = (ItemBox)itemList[i];
            box.show(itemInfoList[i], true);
            box.gameObject.SetActive(true);
        }
        grid.Reposition();
    }

    /// <summary>
    /// CancelInvoke stops any pending Invoke on this component before the new content is shown or
    /// queued.
    /// </summary>
    public void show(string resStr, bool isShowNow, bool isShow1)
    {
        _resStr = resStr;
        _isShow1 = isShow1;
        CancelInvoke();
        if (isShowNow)
        {
            showAward();
        }
        else
        {
            main.addShowList(showAward);
        }
    }

    /// <summary>
    /// If the award give panel is open, this popup hides itself. Otherwise its display is queued
    /// behind whatever main is already showing.
    /// </summary>
    public void checkShow()
    {
        if (main.awardGivePanel.gameObject.activeSelf)
        {
            gameObject.SetActive(false);
        }
        else
        {
            CancelInvoke();
            main.addShowList(showAward);
        }
    }

    public void onClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        if (!_isShow1)
        {
            // The entry key is one more than the length of Data.levelGift.list; with two entries
            // listed, it reads entry 3. Its level is what the server request carries.
            act_level_gift info = (act_level_gift)(Cache.ActLevelGiftList[Data.levelGift.list.Length + 1]);
            JsonData data = new JsonData();
            data["level"] = info.level;
            Socket.Send(CMD.ActLevelGift_reward, data);
        }

        if (_isShow1)
        {
            main.hideGiftAward1();
        }
    }
}
