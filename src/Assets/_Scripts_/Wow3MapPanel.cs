/*
 * Draws a world map panel with nine clickable areas, capital and building markers, and a yellow
 * marker that follows the two coordinate inputs, plus a scroll list. The list can show capitals, a
 * selected area's buildings, its barriers, or fortresses. On enable it takes the tile reply over
 * from the map and runs a chain of socket requests: tile info, then the fortress list, then
 * buildings for country 0, whose reply draws the map through show(). A later building request for
 * a specific country opens the detail panel for the selected area. Area taps are detected each
 * frame by a 2D raycast tap test, and OnDisable gives the tile callback back to the map.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Linq;
using LitJson;
/// <summary>
/// 世界地图
/// </summary>
public class Wow3MapPanel : BaseMonoBehaviour {
    private GameObject tabBtn1;
    private GameObject tabBtn2;
    private GameObject tabBtn3;
    private GameObject ReturnBtn;
    /// <summary>
    /// Assigned again in InitPanel from the child named xPosTxt, so any inspector value is
    /// replaced. Holds the map x coordinate as text, kept in 0..1000 by showYellowPoint.
    /// </summary>
    public UIInput xPosTxt;
    public UIInput yPosTxt;
    private GameObject goBtn;
    private UILabel gray1Txt,highLight1Txt,gray2Txt,highLight2Txt,gray3Txt,highLight3Txt, ReturnTxt, goBtnTxt;
    /// <summary>
    /// Must be assigned before Awake, because Awake and InitPanel look up area1..area9 and every
    /// marker template under it.
    /// </summary>
    public Transform mapBg;
    //colliderList
    private List<Wow3MapArea> areaList;
    /// <summary>
    /// Set only when a mouse press lands on a 2D collider; it stays set until the 0.2 second tap
    /// window ends or a valid release is handled.
    /// </summary>
    private bool inHold; //确保开始Hold状态  
    private float countTime;  //计时器  
    private Vector3 mouseStratPos;  //记录鼠标开始Ray射线的位置  
    /// <summary>
    /// The collider object hit by the last press. onAreaClick compares it against the areas and
    /// ignores its own argument.
    /// </summary>
    private GameObject temp; //记录射线碰撞体游戏物体  
    /// <summary>
    /// The area whose buildings were last requested; onBuilding passes it to showAreaInfo when the
    /// per-country reply arrives.
    /// </summary>
    private Wow3MapArea select;

    #region 主页面
    private Wow3MapScrollView scrollView;
    private Transform point;
    /// <summary>
    /// Map-coordinate center subtracted in Map2Unity. It is set to (500,500) in show() before any
    /// marker is placed, so markers placed before show() runs use (0,0) instead.
    /// </summary>
    private Vector2 vecPoint;
    private Transform yellowPoint;
    private Transform selfCity;
    private GameObject greenPoint;
    private Transform points;
    private Transform greenPoints;
    #endregion

    public WorldWarMap map;
    public Wow3MapDetailPanel detailPanel;
    public WorldWarData.TileInfo tile;
    private UILabel titleTxt, Label1Txt, Label2Txt, Label3Txt, seaTxt1, seaTxt2, seaTxt3;
    /// <summary>
    /// When true, show() opens the main overview instead of an area's detail. Forced on when the
    /// tile's city is 12, and cleared by showAreaInfo.
    /// </summary>
    public bool openBig;
    /// <summary>
    /// Per-country cache of building fields keyed by the int country id, rebuilt empty on every
    /// enable and filled lazily by AddBuildCountryList.
    /// </summary>
    private Hashtable BuildCountryList;
    private List<WorldWarData.BuildingField> fieldList;
    /// <summary>
    /// Building info keyed by building id, taken from the country 0 reply; showMainScroll and
    /// showCapital read capital states from it.
    /// </summary>
    private Hashtable backCapList;
    public List<WorldWarData.FortressBasicInfo> fortList;

    public Wow3MapPanel()
    {
        
    }

    void Awake()
    {
        // Must run first: it assigns xPosTxt and yPosTxt, which the onSubmit registrations below
        // use.
        InitPanel();
        areaList = new List<Wow3MapArea>();
        for (int i = 1; i <= 9; i++)
        {
            // Each area object must carry a Wow3MapArea component, because a missing child or
            // component throws here.
            Wow3MapArea area = mapBg.Find(string.Format("area{0}", i)).GetComponent<Wow3MapArea>();
            areaList.Add(area);
        }
        // Pressing submit in either input moves the marker, clamping the typed value along the
        // way.
        EventDelegate.Add(xPosTxt.onSubmit, showYellowPoint);
        EventDelegate.Add(yPosTxt.onSubmit, showYellowPoint);
    }

    private void InitPanel() {
        tabBtn1 = transform.FindChild("tabBtn1").gameObject;
        tabBtn2 = transform.FindChild("tabBtn2").gameObject;
        tabBtn3 = transform.FindChild("tabBtn3").gameObject;
        ReturnBtn = transform.FindChild("ReturnBtn").gameObject;
        xPosTxt = transform.FindChild("xPosTxt").GetComponent<UIInput>();
        yPosTxt = transform.FindChild("yPosTxt").GetComponent<UIInput>();
        goBtn = transform.FindChild("goBtn").gameObject;
        gray1Txt = transform.FindChild("tabBtn1/Animation/gray/gray1Txt").GetComponent<UILabel>();
        highLight1Txt = transform.FindChild("tabBtn1/Animation/highLight/highLight1Txt").GetComponent<UILabel>();
        gray2Txt = transform.FindChild("tabBtn2/Animation/gray/gray2Txt").GetComponent<UILabel>();
        highLight2Txt = transform.FindChild("tabBtn2/Animation/highLight/highLight2Txt").GetComponent<UILabel>();
        // Tab 3 reuses the gray2Txt and highLight2Txt child names inside its own tabBtn3
        // hierarchy.
        gray3Txt = transform.FindChild("tabBtn3/Animation/gray/gray2Txt").GetComponent<UILabel>();
        highLight3Txt = transform.FindChild("tabBtn3/Animation/highLight/highLight2Txt").GetComponent<UILabel>();
        ReturnTxt = transform.FindChild("ReturnBtn/ReturnTxt").GetComponent<UILabel>();
        goBtnTxt = transform.FindChild("goBtn/goBtnTxt").GetComponent<UILabel>();

        scrollView = transform.FindChild("scrollView").GetComponent<Wow3MapScrollView>();
        point = mapBg.FindChild("point");
        yellowPoint = mapBg.FindChild("yellowPoint");
        selfCity = mapBg.FindChild("selfCity");
        greenPoint = mapBg.FindChild("greenPoint").gameObject;
        points = mapBg.FindChild("points");
        greenPoints = mapBg.FindChild("greenPoints");

        titleTxt = transform.FindChild("bg-/titleTxt").GetComponent<UILabel>();
        Label1Txt = transform.FindChild("bg-/Sprite1/Label1Txt").GetComponent<UILabel>();
        Label2Txt = transform.FindChild("bg-/Sprite2/Label2Txt").GetComponent<UILabel>();
        Label3Txt = transform.FindChild("bg-/Sprite3/Label3Txt").GetComponent<UILabel>();
        seaTxt1 = transform.FindChild("Scroll View-/seaTxt1").GetComponent<UILabel>();
        seaTxt2 = transform.FindChild("Scroll View-/seaTxt2").GetComponent<UILabel>();
        seaTxt3 = transform.FindChild("Scroll View-/seaTxt3").GetComponent<UILabel>();
        titleTxt.text = Manager.Language.GetString("Wow3MapPanel.titleTxt");
        ReturnTxt.text = Manager.Language.GetString("Wow3MainPanel.ReturnTxt");

        goBtnTxt.text = Manager.Language.GetString("Wow3MapPanel.goBtnTxt");
        gray1Txt.text = Manager.Language.GetString("Wow3MapPanel.tab1");
        highLight1Txt.text = Manager.Language.GetString("Wow3MapPanel.tab1");
        gray2Txt.text = Manager.Language.GetString("Wow3MapPanel.tab2");
        highLight2Txt.text = Manager.Language.GetString("Wow3MapPanel.tab2");
        gray3Txt.text = Manager.Language.GetString("Wow3MapPanel.tab3");
        highLight3Txt.text = Manager.Language.GetString("Wow3MapPanel.tab3");

        Label1Txt.text = Manager.Language.GetString("Wow3MapPanel.LabelTxt1");
        Label2Txt.text = Manager.Language.GetString("Wow3MapPanel.LabelTxt2");
        Label3Txt.text = Manager.Language.GetString("Wow3MapPanel.LabelTxt3");

        seaTxt1.text = Manager.Language.GetString("Wow3MapPanel.seaTxt1");
        seaTxt2.text = Manager.Language.GetString("Wow3MapPanel.seaTxt2");
        seaTxt3.text = Manager.Language.GetString("Wow3MapPanel.seaTxt3");
        // One handler serves all five buttons and branches on which object was clicked.
        UIEventListener.Get(tabBtn1).onClick = onMouseClick;
        UIEventListener.Get(tabBtn2).onClick = onMouseClick;
        UIEventListener.Get(tabBtn3).onClick = onMouseClick;
        UIEventListener.Get(ReturnBtn).onClick = onMouseClick;
        UIEventListener.Get(goBtn).onClick = onMouseClick;
    }
    private void onMouseClick(GameObject go) {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        if (go==tabBtn1)
        {
            // Tab 1 lists the nine capitals while no area is open, otherwise the open area's
            // buildings.
            if (!detailPanel.gameObject.activeSelf)
            {
                showMainScroll();
            }
            else {
                showDetailScroll(detailPanel._info);
            }
        }
        else if (go == tabBtn2)
        {
            // Tab 2 does nothing without an open area; it is hidden in that state by
            // showMainScroll anyway.
            if (!detailPanel.gameObject.activeSelf) { }
            else {
                showBarrierScroll(detailPanel._info);
            }
        }
        else if (go == tabBtn3) {
            showFortScroll();
        }
        else if (go==ReturnBtn) {
            gameObject.SetActive(false);
        }
        else if(go==goBtn){
            // Convert.ToInt32 throws a FormatException on non-numeric text; an empty input becomes
            // 0, since Convert.ToInt32 of a null string is 0 and showYellowPoint writes "0" into
            // blank fields.
            int x = Convert.ToInt32(xPosTxt.value);
            int y = Convert.ToInt32(yPosTxt.value);
            main.showWorldWarPos(x, y);
            gameObject.SetActive(false);
        }
    }

    public void OnEnable()
    {
        BuildCountryList = new Hashtable();
        fieldList = new List<WorldWarData.BuildingField>();
        if (Socket)
        {
            // Swaps the map's tile handler for this panel's while it is open, so a tile reply
            // starts this panel's request chain. OnDisable restores it.
            Socket.removeCallBack(CMD.WorldWar_tile, map.onTileInfo);
            Socket.addCallBack(CMD.WorldWar_tile, onTileInfo);
            Socket.addCallBack(CMD.WorldWar_building, onBuilding);
            Socket.addCallBack(CMD.WorldWar_getFortressList, onFortList);

            JsonData sendData = new JsonData();
            sendData["x"] = Data.worldWar.x;
            sendData["y"] = Data.worldWar.y;
            // Asks for the tile at the current world-war position; its reply goes to onTileInfo,
            // which continues the chain.
            Socket.Send(CMD.WorldWar_tile, sendData);
        }
    }

    public void OnDisable()
    {
        if (Socket)
        {
            Socket.addCallBack(CMD.WorldWar_tile, map.onTileInfo);
            Socket.removeCallBack(CMD.WorldWar_tile, onTileInfo);
            Socket.removeCallBack(CMD.WorldWar_building, onBuilding);
            Socket.removeCallBack(CMD.WorldWar_getFortressList, onFortList);

        }
        // Dropped on close and reloaded by the next enable's fortress request.
        fortList = null;
    }

    void onFortList(JsonData msg)
    {

        Data.worldWar.initFortressBasicInfoList(msg["data"]);
        // Kept before the building request is sent, because show() and showSelfCity read fortList
        // once that reply arrives.
        fortList = Data.worldWar.fortressBasicList;
        JsonData sendData = new JsonData();
        // Country 0 marks the overview request; onBuilding sends that reply to show() rather than
        // to the detail panel.
        sendData["country"] = 0;
        Socket.Send(CMD.WorldWar_building, sendData);
    }

    void onBuilding(JsonData msg)
    {
        IDictionary data = msg["data"] as IDictionary;
        int country = (int)msg["data"]["country"];
        if (country == 0)
        {
            // Country 0 reply: capital building states plus, when present, the full field list. A
            // reply without "field" keeps the empty list from OnEnable.
            backCapList=Data.worldWar.initBuildingInfo(msg["data"]);
            if (data.Contains("field"))
            {
                fieldList = Data.worldWar.initBuildingList(msg["data"]["field"]);
            }
            show();
        }
        else { 
            // Per-country reply: the detail panel gets that country's building info and allies, or
            // an empty ally list when "ally" is absent.
            detailPanel.backCityList=Data.worldWar.initBuildingInfo(msg["data"]);
            if (data.Contains("ally"))
            {
                detailPanel.allyList = Data.worldWar.initBuildingList(msg["data"]["ally"]);
            }
            else {
                detailPanel.allyList = new List<WorldWarData.BuildingField>();
            }


            // Fields for a country are filtered from fieldList once per enable and reused
            // afterward. This depends on the country 0 reply having filled fieldList first.
            if (BuildCountryList.Contains(country))
            {
                WorldWarData.BuildingCountry buildingCountry = (WorldWarData.BuildingCountry)BuildCountryList[country];
                detailPanel.fieldList = buildingCountry.fieldList;
            }
            else
            {
                AddBuildCountryList(country);
                WorldWarData.BuildingCountry buildingCountry = (WorldWarData.BuildingCountry)BuildCountryList[country];
                detailPanel.fieldList = buildingCountry.fieldList;

            }
            showAreaInfo(select);
        }
        
    }

    //填充有建筑物的国家数据
    private void AddBuildCountryList(int country)
    {
        // Copies the fields whose country matches into a new BuildingCountry; for example, fields
        // of countries 3, 5 and 3 produce a two-entry list for country 3. The caller's Contains
        // check keeps Hashtable.Add from throwing on a duplicate key.
        WorldWarData.BuildingCountry bc = new WorldWarData.BuildingCountry();
        bc.country = country;
        bc.fieldList =new List<WorldWarData.BuildingField>();
        for (int i = 0; i < fieldList.Count; i++)
        {
            WorldWarData.BuildingField field = fieldList[i];
            if (field.country == country)
            {
                bc.fieldList.Add(field);
            }
        }
        BuildCountryList.Add(country, bc);
    }

    void onTileInfo(JsonData msg)
    {
        tile = Data.worldWar.json2info<WorldWarData.TileInfo>(msg["data"]);
        // Requests the fortress list next; onFortList then requests buildings, so the three
        // replies arrive in order.
        Socket.Send(CMD.WorldWar_getFortressList);
    }

    void show()
    {
        for (int i = 0; i < areaList.Count; i++)
        {
           // Substring(4) removes the four-letter "area" prefix, so "area7" gives city map id 7.
           int id= System.Convert.ToInt32(areaList[i].gameObject.name.Substring(4));
           wow_city_map info = (wow_city_map)Cache.WowCityMapList[id];
           areaList[i].show(info, -1);
        }
        // Destroy is deferred to the end of the frame, so childCount stays fixed during the loop
        // and every clone named point1..pointN from a previous show() is found by name.
        for (int i = 1; i <= points.childCount; i++)
        {
            GameObject po = points.FindChild(string.Format("point{0}", i)).gameObject;
            Destroy(po);
        }
        // Green clones are numbered without gaps across fields and fortresses by showSelfCity, so
        // this name lookup reaches each of them.
        for (int i = 1; i <= greenPoints.childCount; i++)
        {
            GameObject gpo = greenPoints.FindChild(string.Format("greenPoint{0}", i)).gameObject;
            Destroy(gpo);
        }
        // Set before showCapital and showSelfCity, since both place markers through Map2Unity.
        vecPoint = new Vector2(500,500);
        //添加小点,表示主城的id.
        showCapital();
        showSelfCity();

        if (tile.city == 12)
        {
            openBig=true;
        }
        // Opens the overview, or requests the tile city's buildings; that reply reaches
        // showAreaInfo through onBuilding.
        if (openBig)
        {
            detailPanel.gameObject.SetActive(false);
            showDefaultYellowPoint();
            showMainScroll();
        }
        else {
            // tile.city is treated as 1..9 here; city 12 was routed to the overview above.
            select = areaList[tile.city-1];
            JsonData sendData = new JsonData();
            sendData["country"] = select._info.id;
            Socket.Send(CMD.WorldWar_building, sendData);
        }
    }

    void Update()
    {
        EventClick();
    }

    private void onAreaClick(GameObject go)
    {
        // Only a press that started on one of the nine areas sends a request; other colliders fall
        // through silently.
        for (int i = 0; i < areaList.Count; i++)
        {
            if (temp == areaList[i].gameObject)
            {                  
                select= areaList[i];
                JsonData sendData = new JsonData();
                sendData["country"] = select._info.id;
                Socket.Send(CMD.WorldWar_building, sendData);
            }
        }
    }

    private void showAreaInfo(Wow3MapArea area)
    {
        // Leaves overview mode, so the next show() reopens the detail view for the tile's city.
        openBig = false;
        UIWidget selectArea= select.area.GetComponent<UIWidget>();
        UIWidget selectTex= detailPanel.selectTex.GetComponent<UIWidget>();
        // Areas with id 5 or lower get a 1.5x highlight, the rest 2.5x; for example, a 200x100
        // area gives 300x150 or 500x250.
        if (area._info.id <= 5)
        {
            selectTex.width = Convert.ToInt32(selectArea.width * 1.5f);
            selectTex.height = Convert.ToInt32(selectArea.height * 1.5f);
        }
        else {
            selectTex.width = Convert.ToInt32(selectArea.width * 2.5f);
            selectTex.height = Convert.ToInt32(selectArea.height * 2.5f);
        }
        for (int i = 0; i < areaList.Count; i++)
        {
            // Disabling the colliders stops taps on the map behind the detail panel;
            // showMainScroll turns them back on.
            areaList[i].GetComponent<PolygonCollider2D>().enabled= false;
        }
        detailPanel.show(area._info);
        tabBtn1.GetComponent<UIToggle>().value = true;
        showDetailScroll(area._info);
    }

    private void showDetailScroll(wow_city_map info)
    {
        tabBtn2.SetActive(true);
        WorldWarData.CityMapInfo cInfo = Data.worldWar.initCityMap(info);
        scrollView.removeItems();
        for (int i = 0; i < cInfo.caList.Count; i++)
        {
            WorldWarData.CityAreaInfo caInfo = cInfo.caList[i];
            for (int n = 0; n < caInfo.abList.Count; n++)
            {
                // A building is shown as the duke only when its id equals the area's duke id and
                // its type is not 2.
                bool isDuke = caInfo.abList[n].id == caInfo.duke.id&&caInfo.abList[n].type!=2;
                // A Hashtable returns null for a missing id, so an item can get null building
                // info.
                WorldWarData.BuildingInfo bInfo = (WorldWarData.BuildingInfo)detailPanel.backCityList[caInfo.abList[n].id];
                GameObject item = scrollView.addItem(caInfo.abList[n],bInfo, isDuke);
                UIEventListener.Get(item).onClick = onDetailItemClick;

            }
            // Pads an odd count with an empty item so each city area adds an even number of items;
            // for example, 3 buildings produce 4 items.
            if (caInfo.abList.Count % 2 == 1)
            {
                GameObject item = scrollView.addItem(null, null);
            }
        }
        scrollView.Reposition();
    }

    private void showBarrierScroll(wow_city_map info) {
        scrollView.removeItems();
        // barrier is a comma-separated list of building ids; an empty or non-numeric part makes
        // Convert.ToInt32 throw.
        string[] array  = info.barrier.Split(',');
        for (int i = 0; i < array.Length; i++)
        {
            int id = System.Convert.ToInt32(array[i]);
            wow_alliance_building_info abInfo = (wow_alliance_building_info)Cache.WowAllianceBuildingInfoList[id];
            WorldWarData.BuildingInfo bInfo = (WorldWarData.BuildingInfo)detailPanel.backCityList[abInfo.id];
            GameObject item = scrollView.addItem(abInfo, bInfo);
            UIEventListener.Get(item).onClick = onDetailItemClick;
        }
        scrollView.Reposition();
    }

    public void showMainScroll() {
        tabBtn1.GetComponent<UIToggle>().value = true;
        tabBtn2.SetActive(false);
        for (int i = 0; i < areaList.Count; i++)
        {
            areaList[i].GetComponent<PolygonCollider2D>().enabled = true;
        }
        scrollView.removeItems();
        // Cities 1..9 each add their capital, with its state read from the country 0 reply's
        // backCapList.
        for (int i = 1; i <= 9; i++)
        {
            wow_city_map map = (wow_city_map)Cache.WowCityMapList[i];            
            wow_alliance_building_info info = (wow_alliance_building_info)Cache.WowAllianceBuildingInfoList[map.capital_id];
            WorldWarData.BuildingInfo bInfo = (WorldWarData.BuildingInfo)backCapList[info.id];
            GameObject item = scrollView.addItem(info, bInfo);
            UIEventListener.Get(item).onClick = onMainItemClick;

        }
        scrollView.Reposition();
    }

    public void showFortScroll() {
        scrollView.removeItems();
        // Reads fortList directly, which holds data only after onFortList has run during this
        // enable.
        for (int i = 0; i < fortList.Count; i++)
        {
            WorldWarData.FortressBasicInfo info = fortList[i];
            GameObject item = scrollView.addItem(info);
            UIEventListener.Get(item).onClick = onFortItemClick;

        }
        scrollView.Reposition();
    }
    private void onFortItemClick(GameObject go) {
        Wow3MapItem item = go.GetComponent<Wow3MapItem>();
        xPosTxt.value = item._fInfo.x.ToString();
        yPosTxt.value = item._fInfo.y.ToString();
        // Routes the marker to the detail panel when it is open, otherwise to this panel's map.
        if (detailPanel.gameObject.activeSelf)
        {
            detailPanel.showYellowPoint();
        }
        else {
            showYellowPoint();
        }
    }
    private void onDetailItemClick(GameObject go) {
        Wow3MapItem item = go.GetComponent<Wow3MapItem>();
        // position is stored as "x,y"; the two parts go into the inputs before the marker is
        // placed.
        string[] pos = item._info.position.Split(',');
        xPosTxt.value = pos[0];
        yPosTxt.value = pos[1];
        // Detail items are only listed while the detail panel is open, so the marker goes there.
        detailPanel.showYellowPoint();
    }

    private void onMainItemClick(GameObject go) {
        Wow3MapItem item = go.GetComponent<Wow3MapItem>();
        string[] pos = item._info.position.Split(',');
        xPosTxt.value = pos[0];
        yPosTxt.value = pos[1];
        showYellowPoint();
    }

    public void showDefaultYellowPoint() {
        xPosTxt.value = Data.worldWar.selfPos.x.ToString();
        yPosTxt.value = Data.worldWar.selfPos.y.ToString();
        showYellowPoint();
    }
    void showYellowPoint()
    {
        // Blank inputs become "0" before parsing, so an empty field places the marker at 0.
        if (string.IsNullOrEmpty(xPosTxt.value))
        {
            xPosTxt.value = "0";
        }
        if (string.IsNullOrEmpty(yPosTxt.value))
        {
            yPosTxt.value = "0";
        }
        int x = Convert.ToInt32(xPosTxt.value);
        int y = Convert.ToInt32(yPosTxt.value);
        // Out-of-range values are rewritten to the bound and the method calls itself again, so
        // after at most two corrections both values lie in 0..1000; for example, x=1500 and y=-3
        // gives x=1000, then y=0.
        if (x > 1000)
        {
            xPosTxt.value = "1000";
            showYellowPoint();
            return;
        }
        if (x < 0)
        {
            xPosTxt.value = "0";
            showYellowPoint();
            return;
        }
        if (y > 1000)
        {
            yPosTxt.value = "1000";
            showYellowPoint();
            return;
        }
        if (y < 0)
        {
            yPosTxt.value = "0";
            showYellowPoint();
            return;
        }
        if (!detailPanel.gameObject.activeSelf)
        {
            // With the detail panel hidden the marker moves on this map; otherwise the detail
            // panel places its own.
            yellowPoint.localPosition = Map2Unity(x,y);
        }
        else {
            detailPanel.showYellowPoint();
        }
    }
    void showSelfCity() {
        selfCity.transform.localPosition =Map2Unity(Convert.ToInt32(Data.worldWar.mainCityPos.x),Convert.ToInt32(Data.worldWar.mainCityPos.y));
        for (int i = 1; i <= fieldList.Count; i++)
        {
            WorldWarData.BuildingField field = fieldList[i-1];
            // Clones the hidden greenPoint template under greenPoints and activates the clone,
            // leaving the template unused.
            GameObject go = Instantiate(greenPoint, greenPoints) as GameObject;
            go.SetActive(true);
            go.name = string.Format("greenPoint{0}", i);
            go.transform.localPosition = Map2Unity(field.x, field.y);
        }
        for (int i = 0; i < fortList.Count; i++)
        {
            WorldWarData.FortressBasicInfo field = fortList[i];
            GameObject go = Instantiate(greenPoint, greenPoints) as GameObject;
            go.SetActive(true);
            // Continues numbering after the fields; for example, 4 fields and 2 forts give
            // greenPoint5 and greenPoint6, which keeps show()'s name lookup unbroken.
            go.name = string.Format("greenPoint{0}", i+fieldList.Count+1);
            go.transform.localPosition = Map2Unity(field.x, field.y);
        }
    }


    void showCapital()
    {
        for (int i = 1; i <= 9; i++)
        {
            wow_city_map map = (wow_city_map)Cache.WowCityMapList[i];
            wow_alliance_building_info info = (wow_alliance_building_info)Cache.WowAllianceBuildingInfoList[map.capital_id];
            string[] pos = info.position.Split(',');
            GameObject go = Instantiate(point.gameObject, points) as GameObject;
            go.SetActive(true);
            go.name = string.Format("point{0}", i);
            go.transform.localPosition = Map2Unity(System.Convert.ToInt32(pos[0]), System.Convert.ToInt32(pos[1]));
            WorldWarData.BuildingInfo bInfo= (WorldWarData.BuildingInfo)backCapList[info.id];
            // Sprite names come from state+1, so state 0 uses "bigcity01". This assumes the state
            // stays single-digit.
            go.GetComponent<UISprite>().spriteName = string.Format("bigcity0{0}", bInfo.state + 1);

        }
    }

    Vector3 Map2Unity(int x,int y)
    {

        //原始中心点，地图在这个基础上设置了500，500的x，y值。
        Vector2 vec = new Vector2(x,y);         
        //计算另一坐标的原点     
        Vector2 gPos = vec-vecPoint;
        //根号下2/根号下6
        double a=System.Math.Sqrt(2)/System.Math.Sqrt(6);
        //2/根号下6
        double b=2/System.Math.Sqrt(6);
        //计算比例,纠正，转换坐标
        double scale = 777 / (b * 2 * 1000);//地图缩放，获取网格的大小

        //以下计算对应坐标(x+y，x/y)
        double x1 = (b * System.Convert.ToDouble(gPos.x) -  b * System.Convert.ToDouble(gPos.y)) * scale;//x方向移动的距离
        double y1 = -(a* System.Convert.ToDouble(gPos.x) + a * System.Convert.ToDouble(gPos.y)) * scale;//y方向移动的距离
        // Offsets are added to the point template's position, so map (500,500) lands exactly on
        // it. With b=2/√6 the scale works out to x1=0.3885*(gx-gy) and y1=-0.2747*(gx+gy). For
        // example, (1000,500) gives gPos (500,0), which moves the marker 194.25 right and about
        // 137.4 down.
        Vector3 pos = point.transform.localPosition + new Vector3((float)x1, (float)y1, 0);
        return pos;

    }

    private void EventClick() {
        // New presses are only tested while the detail panel is hidden; a hold already started is
        // still timed below.
        if (!detailPanel.gameObject.activeSelf)
        {
            if (Input.GetMouseButtonDown(0))
            {
                inHold = false;
                countTime = 0f;
                Camera cam = UICamera.currentCamera;
                UICamera c = cam.GetComponent<UICamera>();
                // A UICamera range near zero means no limit, so the camera's far minus near clip
                // span is used as the ray length.
                float rangeDistance = c.rangeDistance < 1e-06f ? cam.farClipPlane - cam.nearClipPlane : c.rangeDistance;
                Ray ray = cam.ScreenPointToRay(Input.mousePosition);
                RaycastHit2D hit2D = Physics2D.Raycast(ray.origin, ray.direction, rangeDistance);

                if (hit2D.collider != null)
                {
                    temp = hit2D.collider.gameObject;                    
                    inHold = true;
                    mouseStratPos = Input.mousePosition;
                }
            }
        }
        
        if (inHold)//确保是鼠标是在碰撞体按下的  
        {
            countTime += Time.deltaTime;
            // A tap must release within 0.2 seconds of the press; after that the hold is dropped
            // and the release is ignored.
            if (countTime >= 0.2f)//确保计时器计时不超过0.2秒
            {
                countTime = 0f;
                inHold = false;
            }
            else
            {
                if (Input.GetMouseButtonUp(0))
                {
                    // The release must also be within 5 pixels of the press. A release 8 pixels
                    // away is ignored, and the hold then expires at 0.2 seconds.
                    if ((mouseStratPos - Input.mousePosition).magnitude <= 5f)
                    {
                        onAreaClick(temp);
                        countTime = 0f;
                        inHold = false;
                    }
                }
            }
        }
    }
}
