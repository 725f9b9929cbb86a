/*
 * Lists the players who are applying to join the union. Enabling the panel registers onLikeBack
 * for Union_getApplyList and sends that request; disabling unregisters it, so replies reach the
 * list only while it is open. Each reply rebuilds the scroll view from Data.knight.addList.
 */
using UnityEngine;
using LitJson;

public class KnightAddPanel : BaseMonoBehaviour
{
    public GameObject returnBtn;
    public KnightAddScrollView list;
    private UILabel nameTxt;
    private UILabel combatTxt;
    private UILabel ApplyTxt;
    private UILabel agreeTxt;
    private UILabel refuseTxt;
    void Awake()
    {
        nameTxt = transform.FindChild("bg/itembg/nameTxt").GetComponent<UILabel>();
        combatTxt = transform.FindChild("bg/itembg/combatTxt").GetComponent<UILabel>();
        ApplyTxt = transform.FindChild("bg/Sprite (1)/ApplyTxt").GetComponent<UILabel>();
        agreeTxt = transform.FindChild("bg/Scroll View/PlayerItem/okBtn/agreeTxt").GetComponent<UILabel>();
        refuseTxt = transform.FindChild("bg/Scroll View/PlayerItem/cancelBtn/refuseTxt").GetComponent<UILabel>();

        nameTxt.text=Manager.Language.GetString("KnightAddPanel.nameTxt",string.Empty);
        combatTxt.text=Manager.Language.GetString("KnightAddPanel.combatTxt",string.Empty);
        ApplyTxt.text=Manager.Language.GetString("KnightAddPanel.ApplyTxt",string.Empty);
        agreeTxt.text=Manager.Language.GetString("KnightAddPanel.agreeTxt",string.Empty);
        refuseTxt.text=Manager.Language.GetString("KnightAddPanel.refuseTxt",string.Empty);

        UIEventListener.Get(returnBtn).onClick = onClick;
    }

    void OnEnable()
    {
        if (Socket != null)
        {
            // The callback is added before Send so the reply has a handler when it arrives.
            Socket.addCallBack(CMD.Union_getApplyList, onLikeBack);
            Socket.Send(CMD.Union_getApplyList, null, null);
        }
    }
    void OnDisable()
    {
        if (Socket != null)
        {
            Socket.removeCallBack(CMD.Union_getApplyList, onLikeBack);
        }
    }

    public void onLikeBack(JsonData msg)
    {
        Data.knight.initAddInfo(msg["data"]["list"]);
        // Old rows are cleared first so a second reply does not duplicate entries. A single
        // Reposition after all the adds lays them out once.
        list.removeItems();

        for (int i = 0; i < Data.knight.addList.Count; i++)
        {
            KnightData.MemberInfo info = (KnightData.MemberInfo)Data.knight.addList[i];
            list.addItem(info);
        }
        list.Reposition();
    }
    void onClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        // Closing only deactivates the panel; OnDisable then removes the callback.
        gameObject.SetActive(false);
    }
}
