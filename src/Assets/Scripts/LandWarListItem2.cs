/*
 * One row in the land list. It shows a land's cached name, star count and icon, the player's share
 * and rank, whether the land is held, and up to three leading contenders with progress bars. Its
 * go-to button asks the server to enter that land. The rows are created and filled by the list
 * panel.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Reflection;
using LitJson;

public class LandWarListItem2 : BaseMonoBehaviour {
    public UISprite progress1;
    public UISprite progress2;
    public UISprite progress3;

    public UILabel percentTxt1;
    public UILabel percentTxt2;
    public UILabel percentTxt3;

    public UILabel nameTxt1;
    public UILabel nameTxt2;
    public UILabel nameTxt3;

    public List<GameObject> starList;

    List<UISprite> progressList;
    List<UILabel> percentList;
    List<UILabel> nameList;

    public UISprite icon;
    public UILabel nameTxt;
    public UILabel myTxt;
    public UILabel occupyTxt;
    public GameObject goToBtn;

    LandWarData.LandListInfo _info;
    public void Awake()
    {
        // The numbered fields are gathered into lists so that showProgress can address slot 0, 1
        // or 2 by index.
        progressList = new List<UISprite> { progress1, progress2, progress3 };
        percentList = new List<UILabel> { percentTxt1, percentTxt2, percentTxt3 };
        nameList = new List<UILabel> { nameTxt1, nameTxt2, nameTxt3 };

        UIEventListener.Get(goToBtn).onClick = onClick;
    }
    public void onClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        if (go == goToBtn)
        {
            JsonData js = new JsonData();
            // _info is set by show(), so the button only works once show() has run.
            js["id"] = _info.id;
            Socket.Send(CMD.UnionWar_enterland, js);
        }
    }
    public void show(LandWarData.LandListInfo info)
    {
        _info = info;
        gameObject.SetActive(true);
        // The cache is keyed by the land id here, the same key the server info carries.
        union_war_land n = (union_war_land)Cache.UnionWarLandList[info.id];
        nameTxt.text = n.name;
        for (int i = 0; i < starList.Count; i++)
        {
            // Shows the first n.star star objects. For example, 2 stars with three objects shows
            // two and hides one.
            starList[i].SetActive((i < n.star));
        }
        // The icon sprite name is "mine" followed by the land id.
        icon.spriteName = "mine"+n.id;
        icon.MakePixelPerfect();
        // When held is 1, the owner text replaces the go-to button. When held is 0, only the
        // button shows.
        occupyTxt.gameObject.SetActive(info.held==1);
        goToBtn.gameObject.SetActive(info.held==0);
		occupyTxt.text = string.Format(Manager.Language.GetString(MethodBase.GetCurrentMethod().DeclaringType+"."+"occupyTxt"),info.owner_short,info.owner);
		myTxt.text = string.Format (Manager.Language.GetString (MethodBase.GetCurrentMethod ().DeclaringType + "." + "myTxt"), info.percent, info.rank);
		for (int i=0; i<3; i++) {
            // Lands with fewer than three contenders pass null, which blanks the extra slots.
            showProgress(i < info.landTopList.Count ? info.landTopList[i] : null,i);
		}
    }
    public void showProgress(LandWarData.LandTopInfo info,int index)
    {
        if (info != null)
        {
            // Percent is 0–100, so 45 gives fillAmount 0.45 and the label "45%".
            progressList[index].fillAmount = ((float)info.percent)/100f;
            percentList[index].text = info.percent+"%";
			nameList[index].text=string.Format(Manager.Language.GetString(MethodBase.GetCurrentMethod().DeclaringType+"."+"nameList"),info.short_name,info.name);
        }
        else
        {
            // Clears the slot so a reused row does not keep an earlier contender.
            progressList[index].fillAmount = 0;
            percentList[index].text = "0%";
            nameList[index].text = string.Empty;
        }
    }
}
