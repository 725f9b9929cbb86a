/*
 * Shows the zoomed detail map of one world war city: its buildings, the player's city, allied and
 * own field points, and a movable yellow marker. The marker's grid coordinates are kept in step
 * with the coordinate inputs of the owning map panel. show clears old markers, sets the city's
 * reference anchor, places buildings, then own and allied points, then the default marker, and
 * pops the texture in with a scale tween. Map2Unity and Unity2Map convert between map grid
 * coordinates and local positions under selectTex with an isometric projection anchored at point
 * and vecPoint. Each frame, EventClick turns a short, nearly still press on a 2D collider into a
 * marker move.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using LitJson;

public class Wow3MapDetailPanel : BaseMonoBehaviour
{
    private GameObject closeBtn;
    private UILabel titleTxt;
    private UILabel LabelTxt1;
    private UILabel LabelTxt2;
    private UILabel LabelTxt3;
    private UILabel LabelTxt4;
    public UITexture selectTex;

    private Transform point;
    /// <summary>
    /// Map grid coordinates that sit at point's local position. Together they anchor every
    /// conversion, and both are set per city in initReferencePoint.
    /// </summary>
    private Vector2 vecPoint;
    private Transform yellowPoint;
    private Transform selfCity;
    private Transform points;

    private GameObject greenPoint;
    private GameObject bluePoint;
    private Transform greenPoints;
    private Transform bluePoints;

    public wow_city_map _info;
    public Wow3MapPanel mapPanel;

    /// <summary>
    /// Press tracking for EventClick. inHold runs from a press that hit a collider until release or
    /// timeout. countTime is the time held, mouseStratPos is the screen position at the press, and
    /// temp is the world hit point.
    /// </summary>
    private bool inHold;
    private float countTime;
    private Vector3 mouseStratPos;
    private Vector2 temp;

    private List<GameObject> clickAreaList;

    public Hashtable backCityList;
    public List<WorldWarData.BuildingField> allyList;
    public List<WorldWarData.BuildingField> fieldList;

    bool initAwake = false;

    void Awake()
    {
        if (initAwake)
        {
            return;
        }
        InitPanel();
        clickAreaList = new List<GameObject>();
        // Index i holds clickArea(i+1), so a city id minus one selects that city's own area.
        for (int i = 1; i <= 9; i++)
        {
            var go = transform.FindChild(string.Format("clickArea{0}", i)).gameObject;
            clickAreaList.Add(go);
        }
        initAwake = true;
    }

    void InitPanel()
    {
        closeBtn = transform.FindChild("closeBtn").gameObject;
        titleTxt = transform.FindChild("image/titleTxt").GetComponent<UILabel>();
        LabelTxt1 = transform.FindChild("image/image1/LabelTxt1").GetComponent<UILabel>();
        LabelTxt2 = transform.FindChild("image/image2/LabelTxt2").GetComponent<UILabel>();
        LabelTxt3 = transform.FindChild("image/image3/LabelTxt3").GetComponent<UILabel>();
        LabelTxt4 = transform.FindChild("image/image4/LabelTxt4").GetComponent<UILabel>();

        point = selectTex.transform.FindChild("point");
        yellowPoint = selectTex.transform.FindChild("yellowPoint");
        selfCity = selectTex.transform.FindChild("selfCity");
        points = selectTex.transform.FindChild("points");

        greenPoint = selectTex.transform.FindChild("greenPoint").gameObject;
        bluePoint = selectTex.transform.FindChild("bluePoint").gameObject;
        greenPoints = selectTex.transform.FindChild("greenPoints");
        bluePoints = selectTex.transform.FindChild("bluePoints");

        LabelTxt1.text = Manager.Language.GetString("Wow3MapDetailPanel.LabelTxt1");
        LabelTxt2.text = Manager.Language.GetString("Wow3MapDetailPanel.LabelTxt2");
        LabelTxt3.text = Manager.Language.GetString("Wow3MapDetailPanel.LabelTxt3");
        LabelTxt4.text = Manager.Language.GetString("Wow3MapDetailPanel.LabelTxt4");

        UIEventListener.Get(closeBtn).onClick = onMouseClick;
    }

    private void onMouseClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        if (go == closeBtn)
        {
            // Closing restores the map panel's large view, its default marker and its main scroll
            // list.
            mapPanel.openBig = true;
            gameObject.SetActive(false);
            mapPanel.showDefaultYellowPoint();
            mapPanel.showMainScroll();
        }
    }

    void Update()
    {
        EventClick();
    }

    void OnDisable()
    {
        // Keeps the texture collapsed while hidden, so the next show starts its pop-in from zero.
        selectTex.transform.localScale = Vector3.zero;
    }

    public void show(wow_city_map info)
    {
        if (!initAwake)
        {
            Awake();
        }
        _info = info;
        gameObject.SetActive(true);
        titleTxt.text = info.name;
        Res.showWorldWarTexture(selectTex, string.Format("Wow3MapDetail{0}", info.id));

        // Old markers are found by the names point0..pointN-1 that showCity gives them. Destroy
        // takes effect after the frame, so childCount stays fixed during the loop.
        for (int i = 0; i < points.childCount; i++)
        {
            var go = points.transform.FindChild(string.Format("point{0}", i)).gameObject;
            Destroy(go);
        }

        for (int i = 0; i < greenPoints.childCount; i++)
        {
            var go = greenPoints.transform.FindChild(string.Format("greenPoint{0}", i)).gameObject;
            Destroy(go);
        }

        for (int i = 0; i < bluePoints.childCount; i++)
        {
            var go = bluePoints.transform.FindChild(string.Format("bluePoint{0}", i)).gameObject;
            Destroy(go);
        }

        for (int i = 0; i < clickAreaList.Count; i++)
        {
            clickAreaList[i].SetActive(false);
        }

        // City ids 1 to 9 map to list indexes 0 to 8; only that city's click area stays active.
        clickAreaList[_info.id - 1].SetActive(true);

        // initReferencePoint must run first: every later placement goes through Map2Unity, which
        // offsets from point and vecPoint.
        initReferencePoint();
        showCity();
        showSelfCity();
        showDefaultYellowPoint();

        selectTex.transform.localScale = Vector3.zero;
        // Pop-in: scale from 0 to 1.05 over 0.1 s, then settle to 1 over 0.05 s.
        selectTex.transform.DOScale(1.05f, 0.1f).OnComplete(() =>
        {
            selectTex.transform.DOScale(1, 0.05f);
        });
    }

    private void initReferencePoint()
    {
        // Each case pairs a local position of point with the grid coordinate that sits there; for
        // city 1, grid (232,116) is drawn at local (10,-12). An id outside 1 to 9 keeps the
        // previous anchor.
        switch (_info.id)
        {
            case 1:
                point.localPosition = new Vector3(10, -12);
                vecPoint = new Vector2(232, 116);
                break;
            case 2:
                point.localPosition = new Vector3(51, 7);
                vecPoint = new Vector2(174, 708);
                break;
            case 3:
                point.localPosition = new Vector3(-14, 105);
                vecPoint = new Vector2(489, 792);
                break;
            case 4:
                point.localPosition = new Vector3(-83, 122);
                vecPoint = new Vector2(767, 507);
                break;
            case 5:
                point.localPosition = new Vector3(-79, 34);
                vecPoint = new Vector2(642, 162);
                break;
            case 6:
                point.localPosition = new Vector3(-90, -52);
                vecPoint = new Vector2(391, 592);
                break;
            case 7:
                point.localPosition = new Vector3(-15, 48);
                vecPoint = new Vector2(427, 324);
                break;
            case 8:
                point.localPosition = new Vector3(53, -7);
                vecPoint = new Vector2(596, 502);
                break;
            case 9:
                point.localPosition = new Vector3(13, 0);
                vecPoint = new Vector2(455, 462);
                break;
            default:
                break;
        }

    }

    /// <summary>
    /// 显示自己的城市与领地
    /// </summary>
    private void showSelfCity()
    {
        // The player's own city marker appears only when the player's city is the one shown.
        if (Data.worldWar.city == _info.id)
        {
            selfCity.gameObject.SetActive(true);
            selfCity.transform.localPosition = Map2Unity(Convert.ToInt32(Data.worldWar.mainCityPos.x), Convert.ToInt32(Data.worldWar.mainCityPos.y));
        }
        else
        {
            selfCity.gameObject.SetActive(false);
        }

        if (allyList != null)
        {
            for (int i = 0; i < allyList.Count; i++)
            {
                var item = allyList[i];
                var go = (GameObject)Instantiate(bluePoint, bluePoints);
                go.SetActive(true);
                go.name = string.Format("bluePoint{0}", i);
                go.transform.localPosition = Map2Unity(item.x, item.y);
                go.transform.localScale = Vector3.one;
            }
        }

        if (fieldList != null)
        {
            for (int i = 0; i < fieldList.Count; i++)
            {
                var item = fieldList[i];
                var go = (GameObject)Instantiate(greenPoint, greenPoints);
                go.SetActive(true);
                go.name = string.Format("greenPoint{0}", i);
                go.transform.localPosition = Map2Unity(item.x, item.y);
                go.transform.localScale = Vector3.one;
            }
        }

        // Forts are drawn as green points too. Their names continue from fieldList.Count, so the
        // greenPoint names stay consecutive for the cleanup in show.
        for (int i = 0; i < mapPanel.fortList.Count; i++)
        {
            var item = mapPanel.fortList[i];
            var go = (GameObject)Instantiate(greenPoint, greenPoints);
            go.SetActive(true);
            go.name = string.Format("greenPoint{0}", i + fieldList.Count);
            go.transform.localPosition = Map2Unity(item.x, item.y);

        }
    }

    /// <summary>
    /// 显示地图
    /// </summary>
    private void showCity()
    {
        // index runs across all areas and barriers, so point names are unique and consecutive.
        var index = 0;
        var cityMap = Data.worldWar.initCityMap(_info);
        for (int i = 0; i < cityMap.caList.Count; i++)
        {
            var cityArea = cityMap.caList[i];
            for (int j = 0; j < cityArea.abList.Count; j++)
            {
                var item = cityArea.abList[j];
                var pos = item.position.Split(',');
                var go = (GameObject)Instantiate(point.gameObject, points);
                go.SetActive(true);
                go.name = string.Format("point{0}", index);
                // An area's duke building gets the duke town icon unless it is a city type.
                var flag = item.id == cityArea.duke.id && item.type != WorldWarData.TOWN_TYPE_CITY;
                // The building's state comes from backCityList by building id and picks the icon
                // color variant.
                var bdInfo = (WorldWarData.BuildingInfo)backCityList[item.id];
                showCitySp(go.GetComponent<UISprite>(), item.type, bdInfo.state, flag);
                go.transform.localPosition = Map2Unity(Convert.ToInt32(pos[0]), Convert.ToInt32(pos[1]));
                index++;
            }
        }

        for (int i = 0; i < cityMap.barrList.Count; i++)
        {
            var item = cityMap.barrList[i];
            var pos = item.position.Split(',');
            var go = (GameObject)Instantiate(point.gameObject, points);
            go.SetActive(true);
            go.name = string.Format("point{0}", index);
            var bdInfo = (WorldWarData.BuildingInfo)backCityList[item.id];
            showCitySp(go.GetComponent<UISprite>(), item.type, bdInfo.state);
            go.transform.localPosition = Map2Unity(Convert.ToInt32(pos[0]), Convert.ToInt32(pos[1]));
            index++;

        }
    }

    /// <summary>
    /// 显示图标
    /// </summary>
    /// <param name="sp">UISprite</param>
    /// <param name="type">建筑物类型</param>
    /// <param name="state">建筑物状态 0:白， 1:蓝， 2:红</param>
    private void showCitySp(UISprite sp, int type, int state, bool isDuke = false, int horizontal = 0)
    {
        // The sprite suffix is state + 1, so a duke town in state 2 gets "town03" and a gate in
        // state 0 gets "Customs01".
        switch (type)
        {
            case WorldWarData.TOWN_TYPE_GATE:
                sp.spriteName = string.Format("Customs0{0}", state + 1);
                // A non-zero horizontal turns a gate icon 90 degrees about z.
                if (horizontal == 0)
                    sp.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));
                else
                    sp.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 90));
                break;
            case WorldWarData.TOWN_TYPE_TOWN:
                if (isDuke)
                    sp.spriteName = string.Format("town0{0}", state + 1);
                else
                    sp.spriteName = string.Format("smallcity0{0}", state + 1);
                break;
            case WorldWarData.TOWN_TYPE_CITY:
                sp.spriteName = string.Format("bigcity0{0}", state + 1);
                break;
            default:
                break;
        }
        sp.MakePixelPerfect();
    }

    /// <summary>
    /// 初始化黄色坐标点
    /// </summary>
    private void showDefaultYellowPoint()
    {
        // If the map panel's selected tile is in this city, the marker starts at the player's
        // position. Otherwise it starts at the city's capital building, whose position is stored
        // as "x,y". Both branches also fill the coordinate inputs.
        if (mapPanel.tile != null && mapPanel.tile.city == _info.id)
        {
            mapPanel.xPosTxt.value = Data.worldWar.selfPos.x.ToString();
            mapPanel.yPosTxt.value = Data.worldWar.selfPos.y.ToString();
            yellowPoint.localPosition = Map2Unity(Convert.ToInt32(Data.worldWar.selfPos.x), Convert.ToInt32(Data.worldWar.selfPos.y));
        }
        else
        {
            var dukeInfo = (wow_alliance_building_info)Cache.WowAllianceBuildingInfoList[_info.capital_id];
            var dukePos = dukeInfo.position.Split(',');
            mapPanel.xPosTxt.value = dukePos[0];
            mapPanel.yPosTxt.value = dukePos[1];
            yellowPoint.localPosition = Map2Unity(Convert.ToInt32(dukePos[0]), Convert.ToInt32(dukePos[1]));
        }
    }

    /// <summary>
    /// 通过输入的坐标改变黄色的坐标点
    /// </summary>
    public void showYellowPoint()
    {
        // Text that is not a whole number makes Convert.ToInt32 throw a FormatException.
        int x = Convert.ToInt32(mapPanel.xPosTxt.value);
        int y = Convert.ToInt32(mapPanel.yPosTxt.value);
        yellowPoint.localPosition = Map2Unity(x, y);
    }

    /// <summary>
    /// 相对坐标转unity地图
    /// </summary>
    private Vector3 Map2Unity(int x, int y)
    {
        // Worked example for city 1 (anchor grid (232,116) at local (10,-12)): grid (242,116)
        // gives xy = (10,0). moveX = a·10·size ≈ 8.165·0.7137 ≈ 5.83 and moveY = −b·10·size ≈
        // −4.12, so the result is about (15.83, −16.12).
        var xy = new Vector2(x, y) - vecPoint;
        // b ≈ 0.5774 and a ≈ 0.8165 are the isometric axis factors.
        double b = System.Math.Sqrt(2) / System.Math.Sqrt(6);
        double a = 2 / System.Math.Sqrt(6);

        // Pixels per grid unit: about 0.7137 for cities 1 to 5 and about 1.1895 for the others.
        double size = _info.id <= 5 ? 1165.5 / (a * 2 * 1000) : 1942.5 / (a * 2 * 1000);
        var moveX = (a * Convert.ToDouble(xy.x) - a * Convert.ToDouble(xy.y)) * size;
        var moveY = -(b * Convert.ToDouble(xy.x) + b * Convert.ToDouble(xy.y)) * size;
        var pos = point.transform.localPosition + new Vector3((float)moveX, (float)moveY);
        return pos;
    }

    /// <summary>
    /// 点击地图坐标点
    /// </summary>
    private void onAreaClick(Vector2 vec2)
    {
        // The hit point is a world position. The marker is moved there first so its local position
        // under selectTex can be read and converted.
        var pos1 = (Vector3)vec2;
        yellowPoint.transform.position = pos1;

        var pos = Unity2Map(yellowPoint.transform.localPosition.x, yellowPoint.transform.localPosition.y);
        mapPanel.xPosTxt.value = Convert.ToInt32(pos.x).ToString();
        mapPanel.yPosTxt.value = Convert.ToInt32(pos.y).ToString();
        // The marker snaps to the rounded grid cell, so it always sits on a whole coordinate.
        yellowPoint.transform.localPosition = Map2Unity(Convert.ToInt32(pos.x), Convert.ToInt32(pos.y));
    }

    /// <summary>
    /// unity地图转回相对坐标
    /// </summary>
    private Vector2 Unity2Map(float x, float y)
    {
        // Exact inverse of Map2Unity. Since b·moveX − a·moveY = 2ab·dx·s and b·moveX + a·moveY =
        // −2ab·dy·s, dividing by ±2ab and by s recovers dx and dy. Here size is 1/s.
        Vector3 position = new Vector3(x, y);
        Vector3 pos = position - point.localPosition;
        double b = System.Math.Sqrt(2) / System.Math.Sqrt(6);
        double a = 2 / System.Math.Sqrt(6);

        double size = _info.id <= 5 ? (a * 2 * 1000) / 1165.5 : (a * 2 * 1000) / 1942.5;
        var px = (b * pos.x - a * pos.y) / ((2 * a) * b) * size;
        var py = (b * pos.x + a * pos.y) / (-2 * a * b) * size;
        return new Vector2((float)px, (float)py) + vecPoint;
    }

    /// <summary>
    /// 点击事件
    /// </summary>
    private void EventClick()
    {
        if (gameObject.activeSelf && Input.GetMouseButtonDown(0))
        {
            inHold = false;
            countTime = 0;

            var cameraNco = UICamera.currentCamera;
            var uiCamera = cameraNco.GetComponent<UICamera>();
            var maxDistance = uiCamera.rangeDistance;
            // A near-zero camera range falls back to the distance between the camera's clip
            // planes.
            if (maxDistance < .000001f)
                maxDistance = cameraNco.farClipPlane - cameraNco.nearClipPlane;

            var ray = cameraNco.ScreenPointToRay(Input.mousePosition);

            // The ray can hit any 2D collider; only a hit starts a press.
            var hit = Physics2D.Raycast(ray.origin, ray.direction, maxDistance);
            if (hit.collider != null)
            {
                temp = hit.point;
                inHold = true;
                mouseStratPos = Input.mousePosition;
            }

        }

        if (inHold)
        {
            // A press held 0.2 s or longer is dropped without moving the marker.
            countTime += Time.deltaTime;
            if (countTime >= 0.2f)
            {
                countTime = 0;
                inHold = false;
                return;
            }
            // A release within 5 pixels of the press position counts as a click on the saved hit
            // point.
            if (Input.GetMouseButtonUp(0))
                if ((mouseStratPos - Input.mousePosition).magnitude <= 5)
                {
                    onAreaClick(temp);
                    countTime = 0;
                    inHold = false;
                    return;
                }
        }
    }
}
