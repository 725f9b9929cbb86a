/*
 * Troop panel with close and add buttons plus three labels, all found in Awake. Both buttons share
 * one click handler that plays the click sound; close hides the panel and add only logs the
 * button. The enable hooks are empty and nothing here fills the labels.
 */
using UnityEngine;

public class WorldWarTroopPanel : BaseMonoBehaviour
{
    private GameObject closeBtn;
    private GameObject addBtn;
    private UILabel surplusTxt;
    private UILabel titleTxt;
    private UILabel numberTxt;

    private void Awake()
    {
        InitPanel();
    }

    private void InitPanel()
    {
        closeBtn = transform.FindChild("closeBtn").gameObject;
        addBtn = transform.FindChild("addBtn").gameObject;
        surplusTxt = transform.FindChild("surplusTxt").GetComponent<UILabel>();
        titleTxt = transform.FindChild("titleTxt").GetComponent<UILabel>();
        numberTxt = transform.FindChild("numberTxt").GetComponent<UILabel>();

        UIEventListener.Get(closeBtn).onClick = onMouseClick;
        UIEventListener.Get(addBtn).onClick = onMouseClick;
    }

    void onMouseClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);

        if (go == closeBtn)
        {
            gameObject.SetActive(false);
        }
        else if (go == addBtn)
        {
            Debug.Log(addBtn);
        }
    }

    public void OnEnable()
    {
    }

    public void OnDisable()
    {
    }
}
