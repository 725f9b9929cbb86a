/*
 * Caches a title, a prompt and two groups of text labels found by fixed child paths in Awake. show
 * activates the panel and onMouseClick hides it.
 */
using UnityEngine;
using LitJson;

public class WorldWarMemberlistPanel : BaseMonoBehaviour {    
    UILabel Txt1;
    UILabel Txt2;
    UILabel Txt3;
    UILabel Txt4;

    UILabel Text1;
    UILabel Text2;
    UILabel Text3;

    UILabel titleTxt;
    UILabel promptTxt;

    setting_info arena_balance_time;

    void Awake()
    {
        InitPanel();
    }

    /// <summary>
    /// Four labels are read under "sprite" and three at the top level. A missing child makes
    /// FindChild return null and the chained GetComponent throw, which stops the remaining lookups.
    /// </summary>
    void InitPanel()
    {
        Txt1 = transform.FindChild("sprite/Txt1").GetComponent<UILabel>();
        Txt2 = transform.FindChild("sprite/Txt2").GetComponent<UILabel>();
        Txt3 = transform.FindChild("sprite/Txt3").GetComponent<UILabel>();
        Txt4 = transform.FindChild("sprite/Txt4").GetComponent<UILabel>();

        Text1 = transform.FindChild("Text1").GetComponent<UILabel>();
        Text2 = transform.FindChild("Text2").GetComponent<UILabel>();
        Text3 = transform.FindChild("Text3").GetComponent<UILabel>();

        titleTxt = transform.FindChild("titleTxt").GetComponent<UILabel>();
        promptTxt = transform.FindChild("promptTxt").GetComponent<UILabel>();
    }

    /// <summary>
    /// Hides the panel whatever object was clicked; go is not inspected.
    /// </summary>
    void onMouseClick(GameObject go)
    {
        this.gameObject.SetActive(false);
    }

    public void OnEnable()
    {
    }

    public void OnDisable()
    {
    }

    /// <summary>
    /// For a panel that starts inactive, this activation is what makes Unity run Awake and
    /// InitPanel.
    /// </summary>
    public void show()
    {
        this.gameObject.SetActive(true);
    }
}
