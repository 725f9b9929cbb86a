/*
 * Lists the friendship exchange offers held in the cache and keeps a label bound to the role's
 * friendship value while the panel is enabled. Opening the panel hides the friend fight panel, and
 * the return button reverses that. The list is built only on the first show, so later calls keep
 * the rows made from the cache at that time.
 */
using UnityEngine;
using System.Collections;
using LitJson;
public class ExchangePanel : BaseMonoBehaviour
{
    public GameObject returnBtn;

    private bool isInit;
    private UILabel firendTxt;

    public ExchangeScrollView scroll;
    private UILabel title;
    private UILabel defaultTxt1;

    private void InitPanel()
    {
        firendTxt = transform.FindChild("bg1/firend/firendTxt").GetComponent<UILabel>();
        title = transform.FindChild("bg1/title").GetComponent<UILabel>();
        defaultTxt1 = transform.FindChild("bg1/firend/defaultTxt1").GetComponent<UILabel>();

        InitDefaultUIlabel();
        
    }

    private void InitDefaultUIlabel()
    {
        title.text = Manager.Language.GetString("ExchangePanel.title");
        defaultTxt1.text = Manager.Language.GetString("ExchangePanel.defaultTxt1");
    }

    public void Awake()
    {
        InitPanel();

        UIEventListener.Get(returnBtn).onClick = onClick;
    }
    

    public void OnEnable()
    {
        // Without a socket, neither the binding nor the list build runs, and OnDisable skips the
        // unbind to match.
        if (Socket != null)
        { 
            Data.role.bind("friendship", firendTxt, true);
            show();

            main.hideFriendFightPanel();
        }
    }

    public void OnDisable()
    {
        if (Socket != null)
        {
            Data.role.unbind("friendship", firendTxt);
        }
    }

    

    #region click

    private void onClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        main.hideExchangePanel();

        main.showFriendFightPanel();
        
    }

    #endregion

    #region 功能函数

    

    public void show()
    {
        if (isInit)
        {
            return;
        }
        // The flag is set before the build, so every later show, including the one from each
        // OnEnable, returns at once.
        isInit = true;
        gameObject.SetActive(true);

        Hashtable list = Cache.FriendshipExchangeList;

        scroll.removeItems();
        foreach (DictionaryEntry entry in list)
        {
            scroll.addItem((friendship_exchange)entry.Value);
        }

        scroll.Reposition();
    }

    #endregion
}
