/*
 * Dialog with an orange action button and a close button. InitPanel runs from Awake and looks up
 * the title, the button label and five content labels under Grid/checkBox by fixed child paths.
 * Both buttons share onMouseClick, which plays the click sound; the orange button only writes a
 * debug log, and close hides the panel's GameObject.
 */
using UnityEngine;

public class WorldWarAppointmentPanel : BaseMonoBehaviour {

    GameObject OrangeBtn;
    GameObject closeBtn;
    UILabel titleTxt;
    UILabel OrangeTxt;
    UILabel Content1;
    UILabel Content2;
    UILabel Content3;
    UILabel Content4;
    UILabel Content5;

    void Awake()
    {
        InitPanel();
    }
    void InitPanel()
    {
        // Each path must exist in the prefab; a missing child makes FindChild return null, and the
        // lookup throws during Awake.
        OrangeBtn = transform.FindChild("OrangeBtn").gameObject;
        closeBtn = transform.FindChild("closeBtn").gameObject;
        titleTxt = transform.FindChild("titleTxt").GetComponent<UILabel>();
        OrangeTxt = transform.FindChild("OrangeBtn/OrangeTxt").GetComponent<UILabel>();
        Content1 = transform.FindChild("Grid/checkBox/Content1").GetComponent<UILabel>();
        Content2 = transform.FindChild("Grid/checkBox/Content2").GetComponent<UILabel>();
        Content3 = transform.FindChild("Grid/checkBox/Content3").GetComponent<UILabel>();
        Content4 = transform.FindChild("Grid/checkBox/Content4").GetComponent<UILabel>();
        Content5 = transform.FindChild("Grid/checkBox/Content5").GetComponent<UILabel>();
        UIEventListener.Get(OrangeBtn).onClick = onMouseClick;
        UIEventListener.Get(closeBtn).onClick = onMouseClick;
        
    }
    void onMouseClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        if (go == OrangeBtn)
        {
            Debug.Log(OrangeBtn);
        }
        else if (go == closeBtn)
        {
            gameObject.SetActive(false);
        }
    }
	public void OnEnable() {
	
	}
    public void OnDisable()
    {

    }
   
}
