/*
 * Runs a recall dialog. Awake caches its buttons and labels through InitPanel and binds the close,
 * ok and cancel buttons to onMouseClick, which compares the sender against each cached button.
 */
using LitJson;
using UnityEngine;

public class WorldWarRecallPanel: BaseMonoBehaviour
{
private GameObject closeBtn;
private GameObject okBtn;
private GameObject cancelBtn;
private GameObject subBtn;
private GameObject addBtn;
private UILabel Text1;
private UILabel Text2;
private UILabel okTxt;
private UILabel cancelTxt;
private UILabel numTxt1;
private UILabel numTxt2;

/// <summary>
/// There is no init flag here, so the widgets are looked up only when Unity runs Awake, once per
/// object.
/// </summary>
void Awake()
{
    InitPanel();
}

private void InitPanel()
{
    // Each path is relative to this transform. A missing child gives a null result, so the chained
    // gameObject or GetComponent call throws.
    closeBtn = transform.FindChild("closeBtn").gameObject;
    okBtn = transform.FindChild("okBtn").gameObject;
    cancelBtn = transform.FindChild("cancelBtn").gameObject;
    subBtn = transform.FindChild("slider/subBtn").gameObject;
    addBtn = transform.FindChild("slider/addBtn").gameObject;
    Text1 = transform.FindChild("Text1").GetComponent<UILabel>();
    Text2 = transform.FindChild("Text2").GetComponent<UILabel>();
    okTxt = transform.FindChild("okBtn/okTxt").GetComponent<UILabel>();
    cancelTxt = transform.FindChild("cancelBtn/cancelTxt").GetComponent<UILabel>();
    numTxt1 = transform.FindChild("slider/numTxt1").GetComponent<UILabel>();
    numTxt2 = transform.FindChild("slider/numTxt2").GetComponent<UILabel>();

    UIEventListener.Get(closeBtn).onClick = onMouseClick;
    UIEventListener.Get(okBtn).onClick = onMouseClick;
    UIEventListener.Get(cancelBtn).onClick = onMouseClick;
}

private void onMouseClick(GameObject go)
{
    SoundUtils.PlaySFX(SoundUtils.effect.click);

    if (go == closeBtn)
    {
        // Hiding the dialog keeps its cached references for the next activation.
        gameObject.SetActive(false);
    }
    else if (go == okBtn)
    {
        // The ok and cancel branches only log the pressed button object.
        Debug.Log(okBtn);
    }
    else if (go == cancelBtn)
    {
        Debug.Log(cancelBtn);
    }
    else if (go == subBtn)
    {
        Debug.Log(subBtn);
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
