/*
 * Shows one territory held by an alliance, with its name, level, a type caption and country, and
 * remembers its map coordinates. Clicking the coordinate button hides the parent screen, moves the
 * world-war view to those coordinates and reopens the world-war panel.
 */
using UnityEngine;
public class Wow3Union0ccupyManorItem : BaseMonoBehaviour {//联盟占领领地
    /// <summary>
    /// Map coordinates copied from the shown info and read by the coordinate click.
    /// </summary>
    private int x;
    private int y;
    /// <summary>
    /// Screen hidden by the coordinate click; assigned from outside, so it has to be set before a
    /// click arrives.
    /// </summary>
    public GameObject parent;

    private UILabel nameTxt;
    private UILabel levelTxt;
    private UILabel durTxt;
    private GameObject posBtn;
    private UILabel posTxt;
    private UILabel armyTxt;
    private void Awake()
    {
        InitPanel();
    }
    private void InitPanel()
    {
        nameTxt = transform.FindChild("nameTxt").GetComponent<UILabel>();
        // The level label comes from the child named typeTxt.
        levelTxt = transform.FindChild("typeTxt").GetComponent<UILabel>();
        durTxt = transform.FindChild("durTxt").GetComponent<UILabel>();
        posTxt = transform.FindChild("posBtn/posTxt").GetComponent<UILabel>();
        armyTxt = transform.FindChild("armyTxt").GetComponent<UILabel>();
        posBtn = transform.FindChild("posBtn").gameObject;
        UIEventListener.Get(posBtn).onClick = onMouseClick;


    }
    private void onMouseClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);

        if (go == posBtn)
        {
            // The owning screen is hidden first, then the map is positioned, then the world-war
            // panel opens.
            parent.SetActive(false);
            main.showWorldWarPos(x, y);
            main.showWorldWarPanel();
        }
    }
    public void OnEnable()
    {
    }

    public void OnDisable()
    {
    }


    public void show(WorldWarData.AllianceCityInfo info)
    {
        gameObject.SetActive(true);

        x = info.x;
        y = info.y;
        nameTxt.text = info.name;
        levelTxt.text = string.Format("Lv.{0}", info.level);
        // The [u] tags are NGUI markup that underlines the text, so x 12 and y 34 display as an
        // underlined (12,34).
        posTxt.text = string.Format("[u]({0},{1})[/u]", x, y);
        // Types 1 to 4 map to caption keys 4, 5, 3 and 2, the same pairing the filter popup in
        // Wow3Union0ccupyPanel uses (the entry captioned with key 2 filters type 4); any other
        // type leaves armyTxt unchanged.
        switch (info.type)
        { 
            case 1:
                armyTxt.text = Manager.Language.GetString("Wow3Union0ccupyPanel.manorTypeTxt4");
                break;
            case 2:
                armyTxt.text = Manager.Language.GetString("Wow3Union0ccupyPanel.manorTypeTxt5");
                break;
            case 3:
                armyTxt.text = Manager.Language.GetString("Wow3Union0ccupyPanel.manorTypeTxt3");
                break;
            case 4:
                armyTxt.text = Manager.Language.GetString("Wow3Union0ccupyPanel.manorTypeTxt2");
                break;
        }
        durTxt.text = info.country;
    }
}
