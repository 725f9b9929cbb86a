/*
 * Resolves four tab buttons and a title label, registering all the tabs with one click handler.
 * The handler plays the click sound and matches the sender against each cached tab.
 * WorldWarMarchPanel calls show on this panel when its type is 1.
 */
using UnityEngine;
using LitJson;

public class WorldWarPackPanel : BaseMonoBehaviour {
    GameObject tabBtn1;
    GameObject tabBtn2;
    GameObject tabBtn3;
    GameObject tabBtn4;

    UILabel title;
    /// <summary>
    /// Makes Awake idempotent so that InitPanel's lookups and delegate assignments run only once.
    /// </summary>
    bool initAwake = false;

    void Awake()
    {
        if(initAwake)
        {
            return;
        }
        InitPanel();
        initAwake = true;
    }

    void InitPanel()
    {
        // All four tabs live under btnGrid; renaming that parent breaks every lookup here.
        tabBtn1 = transform.FindChild("btnGrid/tabBtn1").gameObject;
        tabBtn2 = transform.FindChild("btnGrid/tabBtn2").gameObject;
        tabBtn3 = transform.FindChild("btnGrid/tabBtn3").gameObject;
        tabBtn4 = transform.FindChild("btnGrid/tabBtn4").gameObject;
        title = transform.FindChild("title").GetComponent<UILabel>();

        UIEventListener.Get(tabBtn1).onClick = onMouseClick;
        UIEventListener.Get(tabBtn2).onClick = onMouseClick;
        UIEventListener.Get(tabBtn3).onClick = onMouseClick;
        UIEventListener.Get(tabBtn4).onClick = onMouseClick;
    }

    void onMouseClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        if (go == tabBtn1)
        {
        }
        else if (go == tabBtn2)
        {
        }
        else if (go == tabBtn3)
        {
        }
        else if (go == tabBtn4)
        {
        }
    }

    public void OnEnable()
    {
        if (Socket)
        {
        }
    }

    public void OnDisable()
    {
    }

    public void show()
    {
    }
}
