/*
 * Shop panel shell. Awake looks up the refresh button and the gold, title, refresh and countdown
 * labels, and wires the refresh button to the click handler. A click only plays the click sound,
 * the enable hooks register nothing, and show just activates the panel.
 */
using UnityEngine;

public class WorldWarShopPanel : BaseMonoBehaviour
{
    private GameObject freshBtn;
    private UILabel titleTxt;
    private UILabel goldTxt;
    private UILabel freshTxt;
    private UILabel cdTxt;

    private void Awake()
    {
        InitPanel();
    }

    private void InitPanel()
    {
        freshBtn = transform.FindChild("freshBtn").gameObject;
        titleTxt = transform.FindChild("titleTxt").GetComponent<UILabel>();
        goldTxt = transform.FindChild("goldTxt").GetComponent<UILabel>();
        freshTxt = transform.FindChild("freshBtn/freshTxt").GetComponent<UILabel>();
        cdTxt = transform.FindChild("topbg/cdTxt").GetComponent<UILabel>();

        UIEventListener.Get(freshBtn).onClick = onMouseClick;
    }

    void onMouseClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);

        if (go == freshBtn)
        {
        }
    }

    public void OnEnable()
    {
        if (Socket)
        {
        }
    }

    public void OnDisable()
    {
    }

    private void onBuy(LitJson.JsonData msg)
    {
    }
    /// <summary>
    /// show does not call Awake itself; activating the object lets Unity run Awake if it has not
    /// run yet.
    /// </summary>
    public void show()
    {
        gameObject.SetActive(true);
    }
}
