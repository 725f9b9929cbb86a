/*
 * Displays one item row in a scroll list. The scroll view creates the prefab and calls show, which
 * configures the attached slider and picks one of three action buttons from the item's kind. It
 * then fills in the description, the item box and the name, coloured by quality. The initAwake
 * flag lets show run before Unity has called Awake, so the child lookups happen once whichever
 * runs first.
 */
using UnityEngine;
using LitJson;

public class WorldWarMarchItem : BaseMonoBehaviour {
    UILabel descTxt;
    GameObject buyBtn;
    GameObject lockBtn;
    GameObject useBtn;
    ItemBox itemBox;
    public WorldWarArmySlider _slider;
    UILabel nameTxt;
    /// <summary>
    /// Guards the child lookups so they run only once, whether Awake is reached through Unity or
    /// through show.
    /// </summary>
    bool initAwake = false;

    void Awake()
    {
        if (initAwake)
        {
            return;
        }
        descTxt = transform.Find("descTxt").GetComponent<UILabel>();
        buyBtn = transform.Find("buyBtn").gameObject;
        lockBtn = transform.Find("lockBtn").gameObject;
        useBtn = transform.Find("useBtn").gameObject;
        itemBox = transform.Find("ItemBox").GetComponent<ItemBox>();
        _slider = transform.Find("sliderItem").GetComponent<WorldWarArmySlider>();
        nameTxt = transform.Find("ItemBox/nameTxt").GetComponent<UILabel>();
        initAwake = true;
    }

    void OnClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        if (go == buyBtn)
        {

        }
        else if (go == lockBtn)
        {
        }
        else if (go == useBtn)
        {
        }
    }

    /// <summary>
    /// type and maxNum are passed straight through to the slider; maxNum defaults to 0 when
    /// omitted.
    /// </summary>
    public void show(ItemInfo info,int type,int maxNum = 0)
    {
        // If the object was created inactive, Unity has not yet called Awake, so the lookups are
        // done here before any cached field is touched.
        if (!initAwake)
        {
            Awake();
        }
        gameObject.SetActive(true);
        _slider.show(type, maxNum);
        // Kinds 11 and 12 show only the use button, 13 only the lock button and 14 only the buy
        // button; any other kind leaves the three buttons in whatever state they already had.
        switch (info.baseInfo.kind)
        {
            case 11:
                useBtn.SetActive(true);
                buyBtn.SetActive(false);
                lockBtn.SetActive(false);
                break;
            case 12:
                useBtn.SetActive(true);
                buyBtn.SetActive(false);
                lockBtn.SetActive(false);
                break;
            case 13:
                useBtn.SetActive(false);
                buyBtn.SetActive(false);
                lockBtn.SetActive(true);
                break;
            case 14:
                useBtn.SetActive(false);
                buyBtn.SetActive(true);
                lockBtn.SetActive(false);
                break;
            default:
                break;
        }
        descTxt.text = info.baseInfo.desc;
        itemBox.show(info, true);
        nameTxt.text = ItemConstants.getColorNameByQuality(info.baseInfo.name, info.quality);
    }
}
