/*
 * Displays one city tile on the world map: its name, an icon chosen by city id and an optional
 * status badge. Child widgets are looked up once, either in Awake or on the first show call if
 * show runs before Awake, and initAwake blocks a second lookup.
 */
using UnityEngine;
using LitJson;

public class Wow3MapArea : BaseMonoBehaviour
{

    private UILabel nameTxt;
    private UISprite iconSp;
    private UISprite stateSp;
    public GameObject area;

    public wow_city_map _info;
    public int _state;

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
        nameTxt = transform.FindChild("nameTxt").GetComponent<UILabel>();
        iconSp = transform.FindChild("iconSp").GetComponent<UISprite>();
        stateSp = transform.FindChild("stateSp").GetComponent<UISprite>();
        area = transform.Find("area").gameObject;
    }

    /// <summary>
    /// A state of 0 or less hides the badge. State 1 and state 2 each pick a sprite, and other
    /// positive states show the badge with its previous sprite. The icon name is built from the id,
    /// so city 3 gives "icon3".
    /// </summary>
    public void show(wow_city_map info, int state = -1)
    {
        if (!initAwake)
        {
            Awake();
        }
        _info = info;
        _state = state;

        nameTxt.text = info.name;
        iconSp.spriteName = string.Format("icon{0}", info.id);
        iconSp.MakePixelPerfect();
        stateSp.gameObject.SetActive(state > 0);

        switch (state)
        {
            case 1:
                stateSp.spriteName = "free";
                break;
            case 2:
                stateSp.spriteName = "House full";
                break;
            default:
                break;
        }
    }
}
