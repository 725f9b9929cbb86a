/*
 * One contact row in a selectable list. show() fills the name, the power text and the hero box,
 * and stores the contact info. Clicking the check box adds that info to Data.worldWar.selectList,
 * or removes it, and moves the select counter up or down by one. The gou sprite's visibility
 * decides which. Clicking the hero box opens the information panel for the contact's uid.
 */
using UnityEngine;
using System.Collections.Generic;

public class Wow3firendItem : BaseMonoBehaviour {
	private UILabel nameTxt;
	private UILabel fightTxt;
	private GameObject checkBoxBtn;
	private WorldWarData.GetContactInfo _info;
	public GameObject gou;
	public HeroBox hero;
	private GameObject boxBtn;

    private void Awake() {

		InitPanel();
    }

	private void InitPanel()
	{
		nameTxt = transform.FindChild("nameTxt").GetComponent<UILabel>();
		fightTxt = transform.FindChild("fightTxt").GetComponent<UILabel>();
		checkBoxBtn = transform.FindChild("checkBoxBtn").gameObject;
		boxBtn = transform.FindChild("HeroBox").gameObject;

		UIEventListener.Get(checkBoxBtn).onClick = onMouseClick;
		UIEventListener.Get(boxBtn).onClick = onMouseClick;
	}

	private void onMouseClick(GameObject go)
	{
		SoundUtils.PlaySFX(SoundUtils.effect.click);
		if (go == checkBoxBtn) {
			// The shared selection list is created on first use.
			if (Data.worldWar.selectList == null) {
				Data.worldWar.selectList = new System.Collections.ArrayList();
			}
			int temp = Data.worldWar.select;
            // Reads the tick sprite's alpha as it stands when this handler runs: above 0 counts as
            // selecting, 0 as deselecting.
            if (gou.GetComponent<UISprite>().alpha > 0)
			{
				temp ++;
				Data.worldWar.selectList.Add(_info);
			}
			else
			{
                temp--;
				Data.worldWar.selectList.Remove(_info);
			}
			Data.worldWar.select = temp;
		} else if(boxBtn == go)
		{
			// _info is only set by show(), so show() must run before the hero box is clicked.
			main.showWow3InformationPanel(_info.uid,2);
		}
	}

    public void OnEnable() {

    }

    public void OnDisable() {

    }

	public void show(WorldWarData.GetContactInfo info)
	{
        gameObject.SetActive(true);
		nameTxt.text = info.role_name;
		fightTxt.text = Manager.Language.GetString("Wow3firendItem.fightTxt")+info.cpi;

		hero.show(info.mod+"", info.quality, false);

		_info = info;
	}
}
