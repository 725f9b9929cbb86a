/*
 * One sign-up row shows an area tier and a rounded player count. Its button asks for confirmation,
 * then sends an apply request with the player's area id and this row's star.
 */
using UnityEngine;
using LitJson;

public class KnightWarSignItem : BaseMonoBehaviour {

	private GameObject signBtn;

	private KingWarData.AreaListInfo _info;

	private bool initAwake = false;

	private UILabel nameTxt;
	private UILabel numTxt;
	private UILabel signBtnTxt;
	/// <summary>
	/// show() may run before Unity calls Awake, so show() calls Awake itself. initAwake makes the
	/// second call return early instead of finding children and binding the click again.
	/// </summary>
	void Awake () {
		if (initAwake) {
						return;
				}

		nameTxt = transform.Find ("nameTxt").GetComponent<UILabel>();
		numTxt = transform.Find ("numTxt").GetComponent<UILabel>();
		signBtn = transform.Find ("signBtn").gameObject;
		signBtnTxt = transform.Find("signBtn/Label").GetComponent<UILabel>();
		signBtnTxt.text = Manager.Language.GetString ("KnightWarSignItem.signBtnTxt");
		UIEventListener.Get (signBtn).onClick = onClick;

		initAwake = true;
	
	}

	private void onClick(GameObject go){
		SoundUtils.PlaySFX(SoundUtils.effect.click);

		if (go == signBtn) {

			Dialog.show(Manager.Language.GetString("DialogDefaultTitle"),string.Format(Manager.Language.GetString("KnightWarSignItem.signBtn.Dialog"),_info.name),
			            (bool yes) =>{

								if(yes)
								{
										JsonData param = new JsonData();
										param["areaid"] = Data.kingwar.area.areaid;
										param["star"] = _info.star;

										Socket.Send(CMD.KingWar_apply,param);
								}


			});
		}
	}
	
	public void show(KingWarData.AreaListInfo info){

		if (!initAwake) {
			Awake();
				}

		_info = info;

		nameTxt.text = string.Format("{0}{1}",Data.kingwar.getColorByStar(_info.star),info.name);
		// Integer division rounds num up to the next multiple of ten above it: 23 gives 30, and 30
		// gives 40.
		numTxt.text = string.Format (Manager.Language.GetString ("KnightWarSignItem.numTxt"), (info.num / 10 + 1) * 10);

	}
}
