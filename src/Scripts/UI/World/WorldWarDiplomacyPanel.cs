/*
 * Works as a container that switches between three sub-panels found under its own transform.
 * show(type) activates this panel, stores the type, turns all three sub-panels off, then calls
 * show on the member list for 1 or on the dip panel for 2; any other value leaves all three off.
 * The return button hides the container together with whatever it holds.
 */
using UnityEngine;

public class WorldWarDiplomacyPanel : BaseMonoBehaviour
{	



	//===============按钮==============//
	private GameObject returnBtn;
	private GameObject returnBtn1;
	private GameObject returnBtn2;
	private GameObject returnBtn3;
	//===============标签==============//
	private UILabel Label1;
	private UILabel Label2;
	private UILabel Label3;
	private UILabel returnTxt;

	//脚本
	private WorldWarMemberlistPanel memberlistPanel;
	private WorldWarDipPanel dipPanel;
	private WorldWarMarriagePanel marriagePanel;
	int finnishBackType;

	void Awake()
	{
		
		returnBtn = transform.FindChild("returnBtn").gameObject;
		returnBtn1 = transform.FindChild("ScrollView/btnGrid1/returnBtn1").gameObject;
		returnBtn2 = transform.FindChild("ScrollView/btnGrid1/returnBtn2").gameObject;
		returnBtn3 = transform.FindChild("ScrollView/btnGrid1/returnBtn3").gameObject;

		returnTxt = transform.FindChild("returnBtn/returnTxt").GetComponent<UILabel>();
		Label1 = transform.FindChild("ScrollView/btnGrid1/returnBtn1/Label").GetComponent<UILabel>();
		Label2 = transform.FindChild("ScrollView/btnGrid1/returnBtn2/Label").GetComponent<UILabel>();
		Label3 = transform.FindChild("ScrollView/btnGrid1/returnBtn3/Label").GetComponent<UILabel>();

		// The sub-panel components are cached here so that show can switch them; each child must
		// carry the named script or GetComponent yields null and show throws.
		memberlistPanel = transform.FindChild("memberlistPanel").GetComponent<WorldWarMemberlistPanel>();
		dipPanel = transform.FindChild("dipPanel").GetComponent<WorldWarDipPanel>();
		marriagePanel = transform.FindChild("marriagePanel").GetComponent<WorldWarMarriagePanel>();

		UIEventListener.Get(returnBtn).onClick = onMouseClick;
		UIEventListener.Get(returnBtn1).onClick = onMouseClick;
		UIEventListener.Get(returnBtn2).onClick = onMouseClick;
	}
	//按钮点击事件
	private void onMouseClick(GameObject go)
	{
		SoundUtils.PlaySFX(SoundUtils.effect.click);
		if(go == returnBtn)
		{
			// Deactivating the container also hides every active sub-panel, because they are its
			// children.
			gameObject.SetActive(false);
		}else if(go == returnBtn1)
		{

		}else if(go == returnBtn2)
		{

		}else if(go == returnBtn3)
		{

		}
	}

	public void OnEnable()
	{

	}
	//脚本禁用时，调用该方法
	public void OnDisable()
	{

	}


	/// <summary>
	/// The default of 1 is overwritten on every show call.
	/// </summary>
	private int _type = 1;
	public void show(int type)
	{
		
		// Activation comes first: if this object has never been active, SetActive(true) runs Awake
		// right here, which fills the sub-panel fields before the lines below use them.
		this.gameObject.SetActive(true);

		this._type = type;
		
		// Turning all three off first means only the one chosen below can be visible; for example
		// show(1) after show(2) hides the dip panel and then calls the member list's show.
		memberlistPanel.gameObject.SetActive(false);
		dipPanel.gameObject.SetActive(false);
		marriagePanel.gameObject.SetActive(false);
		
		
		switch(_type)
		{
		case 1:
			memberlistPanel.show();
			break;
		case 2:
			dipPanel.show();
			break;
		default:
			break;
		}
	}
}
