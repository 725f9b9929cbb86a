/*
 * Lists every combo skill. Enabling the panel sends RoleTeam_getCombo, and the reply's cpis map is
 * stored by combo id. show() then builds one card per entry of Cache.CombineSkillInfoList through
 * the scroll view, passing each card its cpi or 0. After layout, and again whenever scrolling
 * stops, it hides the down arrow if the last card is visible. Back and close both hide the panel
 * and show BG, and close also returns to the index panel.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Collections;
using LitJson;

public class CollectBattlePanel : BaseMonoBehaviour
{
	public GameObject arrow;
    public CollectBattleScrollView scrollView;
    public UIScrollView uiScrollView;

    public GameObject BG;
    public GameObject backBtn;
    public GameObject closeBtn;

	private List<CollectBattleItem> itemList;
    /// <summary>
    /// Maps combo id to cpi; rebuilt on each reply, and show() needs it set before it runs.
    /// </summary>
    private Hashtable cpiList;

	private UILabel defaultTxt;
    private UILabel collectBtnTxt;

	private UILabel titleTxt;

	void Awake()
    {
        defaultTxt = transform.Find("bgi/Sprite/Label").GetComponent<UILabel>();
        collectBtnTxt = transform.Find("collectBtn/Label").GetComponent<UILabel>();
		titleTxt = transform.Find("titleTxt").GetComponent<UILabel>();

        defaultTxt.text = Manager.Language.GetString("CollectBattlePanel.defaultTxt");
        collectBtnTxt.text = Manager.Language.GetString("CollectBattlePanel.collectBtnTxt");
		titleTxt.text = Manager.Language.GetString ("CollectBattlePanel.titleTxt");

        UIEventListener.Get(backBtn).onClick = onClick;
        UIEventListener.Get(closeBtn).onClick = onClick;

        uiScrollView.onStoppedMoving = showArrow; 
    }

	private void showArrow()
	{
			// Checks the last card built, so at least one card must exist.
			if (itemList [itemList.Count - 1].GetComponent<UIWidget> ().isVisible) {
				arrow.SetActive (false);
			} else {
				arrow.SetActive (true);
			}
	}
	
	private void onClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        if (go == backBtn)
        {
            gameObject.SetActive(false);
            BG.SetActive(true);
        }
        else if (go == closeBtn) 
        {
            gameObject.SetActive(false);
            BG.SetActive(true);
            main.showIndexPanel();
        }
    }

    void OnEnable()
    {
		if (Socket) { 
			Socket.addCallBack (CMD.RoleTeam_getCombo, OnCombo); 
			Socket.Send(CMD.RoleTeam_getCombo); 
		}
    }
	
	void OnDisable()
    {
		if (Socket) { Socket.removeCallBack(CMD.RoleTeam_getCombo, OnCombo); 
		}
    }
		

	void OnCombo(JsonData msg)
	{
        cpiList = new Hashtable();

        JsonData tempData = msg["data"]["cpis"];

        IDictionary datas = tempData as IDictionary;
        IDictionaryEnumerator etor = datas.GetEnumerator();
        while (etor.MoveNext())
        {
            object key = etor.Key;
            object value = etor.Value;

            // JSON keys arrive as strings and are stored as ints so show() can look them up by
            // combo id.
            cpiList.Add(Convert.ToInt32(key.ToString()), Convert.ToInt32(value.ToString()));
        }

		show ();
	}

    public void show()
    {
        gameObject.SetActive(true);

		// A fresh list and an emptied scroll view keep cards from piling up across replies.
		itemList = new List<CollectBattleItem> ();
        scrollView.removeItems();

        IDictionaryEnumerator etor = Cache.CombineSkillInfoList.GetEnumerator();
        while (etor.MoveNext())
        {
            object key = etor.Key;
            object value = etor.Value;

            // Hashtable returns null for a missing key, which turns into a cpi of 0.
            object cpiValue = cpiList[Convert.ToInt32(key.ToString())];
            int cpi = cpiValue == null ? 0 : Convert.ToInt32(cpiValue.ToString());

            combine_skill_info info = (combine_skill_info)value;

            GameObject go = scrollView.addItem(info, cpi);
			itemList.Add (go.GetComponent<CollectBattleItem>());
        }

        scrollView.Reposition();

		// The arrow check also runs once, 0.5 s after the cards are laid out.
		Invoke ("showArrow", 0.5f);
    }
}
