/*
 * Unity panel that finds its child labels and buttons once on Awake, sends clicks from both
 * buttons to one shared handler, and hides itself when the close button is clicked.
 */
using UnityEngine;

public class WorldWarSpyPanel : BaseMonoBehaviour
{
    private GameObject closeBtn;
    private UILabel descTxt;
    private UILabel consumeTxt;
    private UILabel surplusTxt;
    private UILabel whetherTxt;
    private UILabel modmaneTxt;
    private GameObject cancelBtn;
    private UILabel cancelTxt;

    private void Awake()
    {
        InitPanel();
    }

    private void InitPanel()
    {
        // Children are looked up by exact name under this transform; if a name is not found,
        // FindChild returns null and the following gameObject or GetComponent call throws.
        closeBtn = transform.FindChild("closeBtn").gameObject;
        descTxt = transform.FindChild("descTxt").GetComponent<UILabel>();
        consumeTxt = transform.FindChild("consumeTxt").GetComponent<UILabel>();
        surplusTxt = transform.FindChild("surplusTxt").GetComponent<UILabel>();
        whetherTxt = transform.FindChild("whetherTxt ").GetComponent<UILabel>();
        modmaneTxt = transform.FindChild("modmaneTxt").GetComponent<UILabel>();
        cancelBtn = transform.FindChild("cancelBtn").gameObject;
        cancelTxt = transform.FindChild("cancelBtn/cancelTxt").GetComponent<UILabel>();

        // Both buttons share one handler, which tells them apart by comparing the clicked object
        // with the cached references.
        UIEventListener.Get(closeBtn).onClick = onMouseClick;
        UIEventListener.Get(cancelBtn).onClick = onMouseClick;
    }

    void onMouseClick(GameObject go)
    {
        // The click sound plays for any click, before the button is checked.
        SoundUtils.PlaySFX(SoundUtils.effect.click);

        if (go == closeBtn)
        {
            Debug.Log(closeBtn);
            // Deactivating the panel triggers OnDisable; reactivating it later triggers OnEnable
            // but not Awake, so the references cached in InitPanel stay in use.
            gameObject.SetActive(false);
        }
        else if (go == cancelBtn)
        {
            Debug.Log(cancelBtn);
        }
    }

    public void OnEnable()
    {
    }

    public void OnDisable()
    {
    }
}
