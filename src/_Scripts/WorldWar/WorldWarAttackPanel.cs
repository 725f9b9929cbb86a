/*
 * Drives a panel of labels and three buttons. Awake caches each child by its name path once, and
 * every button click then goes to one handler, which plays a click sound and compares the clicked
 * object to the cached buttons. The close button hides the panel by deactivating its GameObject.
 */
using UnityEngine;

public class WorldWarAttackPanel : BaseMonoBehaviour 
{
	GameObject closeBtn;
	UILabel attackTxt;
	UILabel troopsTxt;
	UILabel modmaneTxt;
	GameObject okBtn;
	UILabel describeTxt;
	UILabel resourceTxt;
	UILabel aTxt;
	GameObject addBtn;
	void Awake()
	{
		InitPanel ();
	}
	void InitPanel()
	{
		// Lookups match child names exactly, and a child that isn't found makes the chained member
		// access throw.
		closeBtn=transform.FindChild("closeBtn").gameObject;
        attackTxt = transform.FindChild("attackTxt").GetComponent<UILabel>();
        troopsTxt = transform.FindChild("troopsTxt ").GetComponent<UILabel>();
        modmaneTxt = transform.FindChild("modmaneTxt").GetComponent<UILabel>();
		okBtn=transform.FindChild("okBtn").gameObject;
        describeTxt = transform.FindChild("describeTxt").GetComponent<UILabel>();
        resourceTxt = transform.FindChild("resourceTxt").GetComponent<UILabel>();
        // These two paths go through okBtn and resourceTxt because those children are nested.
        aTxt = transform.FindChild("okBtn/aTxt").GetComponent<UILabel>();
        addBtn = transform.FindChild("resourceTxt/addBtn").gameObject;
        // All three buttons share one handler, which tells them apart by reference.
        UIEventListener.Get(closeBtn).onClick = onMouseClick;
        UIEventListener.Get(okBtn).onClick = onMouseClick;
        UIEventListener.Get(addBtn).onClick = onMouseClick;
	}
    void onMouseClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        if (go == closeBtn)
        {
            Debug.Log(closeBtn);
            // Deactivating keeps the cached fields, since Awake runs only once per object.
            gameObject.SetActive(false);
        }
        else if (go == okBtn)
        {
            Debug.Log(okBtn);
        }
        else if (go == addBtn)
        {
            Debug.Log(addBtn);
        }
    }
	public void OnEnable() {
	
	}
    public void OnDisable()
    {

    }
}
