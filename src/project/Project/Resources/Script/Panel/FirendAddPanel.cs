/*
 * Lets the player find friends by exact name or browse recommended roles. Submitting sends the
 * typed name and clears the box, while refresh asks the server for a fresh recommendation set.
 * Server replies are handled only while the panel is enabled. A recommendation reply is stored in
 * the friend data, and the list is rebuilt from it. On show, recommendations are requested only
 * when the list is empty, so reopening the panel reuses the existing rows.
 */
using UnityEngine;
using System.Collections;
using LitJson;

public class FirendAddPanel : BaseMonoBehaviour
{
    public UIInput inputTxt;
    public UIButton refreshBtn;
    public UIButton searchBtn;
    public GameObject closeBtn;
    public FirendScrollView list;

    private string defaultStr = string.Empty;


    private UILabel title;
    private UILabel defaultTxt;
    private UILabel refreshBtnTxt;
    private UILabel searchBtnTxt;
    private void Awake()
    {
        defaultStr = Manager.Language.GetString("FirendAddPanel.defaultStr");
        title = transform.FindChild("bg/Sprite/Label").GetComponent<UILabel>();
        defaultTxt = transform.FindChild("bg/txt").GetComponent<UILabel>();
        refreshBtnTxt = refreshBtn.transform.FindChild("Label").GetComponent<UILabel>();
        searchBtnTxt = searchBtn.transform.FindChild("Label").GetComponent<UILabel>();

        title.text = Manager.Language.GetString("FirendAddPanel.title");
        defaultTxt.text = Manager.Language.GetString("FirendAddPanel.defaultTxt");
        refreshBtnTxt.text = Manager.Language.GetString("FirendAddPanel.refreshBtnTxt");
        searchBtnTxt.text = Manager.Language.GetString("FirendAddPanel.searchBtnTxt");

        UIEventListener.Get(closeBtn).onClick = onClick;
        UIEventListener.Get(searchBtn.gameObject).onClick = onClick;
        UIEventListener.Get(refreshBtn.gameObject).onClick = onClick;

        inputTxt.defaultText = defaultStr;
        EventDelegate.Add(inputTxt.onSubmit, OnSubmit);

        // Clears any rows that came with the prefab, so the panel starts with an empty list.
        list.removeItems();
    }
    protected void OnSubmit()
    {
        if (string.IsNullOrEmpty(inputTxt.value))
        {
            Tip.show(Manager.Language.GetString("FirendAddPanel.OnSubmit.tip"));
            return;
        }

        JsonData data = new JsonData();
        data["role_name"] = inputTxt.value;
        // The input is cleared right after the name is copied into the request, so a second submit
        // without typing hits the empty check.
        inputTxt.value = string.Empty;
        Socket.Send(CMD.Friend_addFriendByName, data);
    }



    private void onClick(GameObject go)
    {
        if (searchBtn.gameObject == go)
        {
            OnSubmit();
        }
        else if (refreshBtn.gameObject == go)
        {
            JsonData data = new JsonData();
            // The refresh flag separates a forced refresh from the plain request sent by show.
            data["refresh"] = 1;
            Socket.Send(CMD.Friend_recommend,data);
        }
        else if (closeBtn == go)
        {
            gameObject.SetActive(false);
        }
    }

    public void OnEnable()
    {
        if (Socket)
        {
            // Both callbacks exist only while the panel is enabled, and replies that arrive while
            // it is hidden are not applied.
            Socket.addCallBack(CMD.Friend_recommend, onInfo);
            Socket.addCallBack(CMD.Friend_addFriendByName, onAddFirend);
           
        }
    }

    public void OnDisable()
    {
        if (Socket)
        {
            Socket.removeCallBack(CMD.Friend_recommend, onInfo);
            Socket.removeCallBack(CMD.Friend_addFriendByName, onAddFirend);
        }
    }

    private void onAddFirend(JsonData msg)
    {
        print(msg.ToJson());
    }

    private void onInfo(JsonData msg)
    {
        // The reply's data goes into the friend data first, and the list is then rebuilt from the
        // stored addFirendList, not from the raw message.
        Data.firend.initAddFirend(msg["data"]);

        list.removeItems();

        ArrayList values = Data.firend.addFirendList;
        for (int i = 0; i < values.Count; i++)
        {
            FirendData.FirendInfo info = (FirendData.FirendInfo)values[i];
            list.addItem(info,FirendScrollItem.showType.addFirend);
        }

        list.Reposition();
    }

    public void show()
    {
        // The panel is activated before the request, so OnEnable has registered onInfo before any
        // reply can arrive.
        gameObject.SetActive(true);

        if (list.Length()==0)
        {
            Socket.Send(CMD.Friend_recommend);
        }
    }
}
