/*
 * One shop-mall entry. Awake caches two sell buttons, the name and description labels and three
 * price labels, and wires both buttons to one click handler. A click on either button plays the
 * click sound and does nothing else. show only activates the object.
 */
using UnityEngine;

public class WorldWarShopmallItem : BaseMonoBehaviour
{
    private GameObject sellBtn1;
    private GameObject sellBtn2;
    private UILabel nameTxt;
    private UILabel descTxt;
    private UILabel prizeTxt2;
    private UILabel prizeTxt3;
    private UILabel prizeTxt4;

    private void Awake()
    {
        InitPanel();
    }

    private void InitPanel()
    {
        sellBtn1 = transform.FindChild("sellBtn1").gameObject;
        sellBtn2 = transform.FindChild("sellBtn2").gameObject;
        nameTxt = transform.FindChild("nameTxt").GetComponent<UILabel>();
        descTxt = transform.FindChild("descTxt").GetComponent<UILabel>();
        prizeTxt2 = transform.FindChild("sellBtn1/prizeTxt2").GetComponent<UILabel>();
        prizeTxt3 = transform.FindChild("sellBtn1/prizeTxt3").GetComponent<UILabel>();
        prizeTxt4 = transform.FindChild("sellBtn2/prizeTxt3").GetComponent<UILabel>();

        UIEventListener.Get(sellBtn1).onClick = onMouseClick;
        UIEventListener.Get(sellBtn2).onClick = onMouseClick;
    }

    void onMouseClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);

        if (go == sellBtn1)
        {
        }
        else if (go == sellBtn2)
        {
        }
    }

    public void OnEnable()
    {
    }

    public void OnDisable()
    {
    }

    /// <summary>
    /// show sets no text, so the labels keep whatever the prefab holds.
    /// </summary>
    public void show()
    {
        gameObject.SetActive(true);
    }
}
