/*
 * Represents one member row. Awake resolves the icon, the text labels and two clickable objects by
 * child name and registers both clickables with a shared handler; show only activates the row.
 */
using UnityEngine;
using LitJson;

public class WorldWarMemberItem : BaseMonoBehaviour {
    UISprite icon;
    UILabel nameTxt;
    UILabel donateTxt;
    UILabel totalTxt;
    UILabel heroLv;
    UILabel appTxt;
    GameObject lookIcon;
    GameObject appBtn;
    bool initAwake = false;

    /// <summary>
    /// Public and guarded by initAwake, so calling it directly before Unity does, or calling it
    /// again, resolves and registers the children only once.
    /// </summary>
    public void Awake()
    {
        if (initAwake)
        {
            return;
        }
        lookIcon = this.transform.Find("lookIcon").gameObject;
        appBtn = this.transform.Find("appBtn").gameObject;
        nameTxt = this.transform.Find("nameTxt").GetComponent<UILabel>();
        donateTxt = this.transform.Find("donateTxt").GetComponent<UILabel>();
        totalTxt = this.transform.Find("totalTxt").GetComponent<UILabel>();
        heroLv = this.transform.Find("heroLv").GetComponent<UILabel>();
        // appTxt sits under appBtn, so renaming or moving the button in the hierarchy breaks this
        // path as well.
        appTxt = this.transform.Find("appBtn/appTxt").GetComponent<UILabel>();
        icon = this.transform.Find("icon").GetComponent<UISprite>();
        UIEventListener.Get(lookIcon).onClick = onClick;
        UIEventListener.Get(appBtn).onClick = onClick;
        initAwake = true;
    }

    void onClick(GameObject go)
    {
        // The click sound plays for either target before the sender is identified by reference
        // comparison.
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        if (go == lookIcon)
        {
        }
        else if (go == appBtn)
        {
        }
    }
    public void show()
    {
        this.gameObject.SetActive(true);
    }
}
