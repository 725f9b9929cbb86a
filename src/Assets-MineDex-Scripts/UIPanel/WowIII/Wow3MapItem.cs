/*
 * Fills one row of a map building list, either for a fortress or for an alliance building. It sets
 * the background sprites, a type icon, and a name label that uses inline color tags. Child widgets
 * are looked up once in Awake, which show also calls if it runs first.
 */
using UnityEngine;

public class Wow3MapItem : BaseMonoBehaviour
{
    private UILabel nameTxt;
    private UISprite bgSpR;
    private UISprite bgSpL;
    private UISprite typeSp;

    public wow_alliance_building_info _info;
    public WorldWarData.FortressBasicInfo _fInfo;

    bool initAwake = false;

    void Awake()
    {
        if (initAwake)
        {
            return;
        }
        InitPanel();
        initAwake = true;
    }

    void InitPanel()
    {
        typeSp = gameObject.GetComponent<UISprite>();
        nameTxt = transform.FindChild("nameTxt").GetComponent<UILabel>();
        bgSpR = transform.FindChild("bgSpR").GetComponent<UISprite>();
        bgSpL = transform.FindChild("bgSpL").GetComponent<UISprite>();
    }

    /// <summary>
    /// Fortresses always use brown backgrounds and the "smallcity01" icon. A level 3 fortress at
    /// (12, 40) reads "name" + "Lv3 (12, 40)", with the level in yellow and the coordinates in
    /// green.
    /// </summary>
    public void show(WorldWarData.FortressBasicInfo info)
    {
        if (!initAwake)
        {
            Awake();
        }
        _fInfo = info;
        gameObject.SetActive(true);
        bgSpR.spriteName = "rectangle-brown";
        bgSpL.spriteName = "rectangle-brown";
        typeSp.spriteName = "smallcity01";
        typeSp.MakePixelPerfect();
        nameTxt.text = string.Format("{0}Lv[FFFF00]{1}[-][00FF00]({2}, {3})[-]", info.name, info.level, info.x, info.y);
    }

    public void show(wow_alliance_building_info info, WorldWarData.BuildingInfo bd_info, bool isDuke = false)
    {
        if (!initAwake)
        {
            Awake();
        }
        _info = info;
        // A null info is stored and the method returns before the row is activated or changed.
        if (info == null)
        {
            return;
        }

        gameObject.SetActive(true);

        // Duke towns and cities get the "bg1" background, other buildings get brown. The icon
        // suffix is state + 1, so a gate in state 0 shows "Customs01" and a city in state 2 shows
        // "bigcity03".
        switch (info.type)
        {
            case WorldWarData.TOWN_TYPE_GATE:
                bgSpR.spriteName = "rectangle-brown";
                bgSpL.spriteName = "rectangle-brown";
                typeSp.spriteName = string.Format("Customs0{0}", bd_info.state + 1);
                break;
            case WorldWarData.TOWN_TYPE_TOWN:
                if (isDuke)
                {
                    bgSpR.spriteName = "bg1";
                    bgSpL.spriteName = "bg1";
                    typeSp.spriteName = string.Format("town0{0}", bd_info.state + 1);
                }
                else
                {
                    bgSpR.spriteName = "rectangle-brown";
                    bgSpL.spriteName = "rectangle-brown";
                    typeSp.spriteName = string.Format("smallcity0{0}", bd_info.state + 1);
                }
                break;
            case WorldWarData.TOWN_TYPE_CITY:
                bgSpR.spriteName = "bg1";
                bgSpL.spriteName = "bg1";
                typeSp.spriteName = string.Format("bigcity0{0}", bd_info.state + 1);
                break;
            default:
                break;
        }

        nameTxt.text = string.Format("{0} Lv{1}", info.name, info.level);

        // State 1 colors the name blue and state 2 red; any other state leaves the label's default
        // color.
        if (bd_info.state == 1)
        {
            nameTxt.text = string.Format("[1A5CED]{0}", nameTxt.text);
        }
        else if (bd_info.state == 2)
        {
            nameTxt.text = string.Format("[FF0000]{0}", nameTxt.text);
        }

        typeSp.MakePixelPerfect();
    }
}
