/*
 * Shows the troops that can be sent out, grouped by the forts that hold them. When the panel is
 * enabled it registers socket handlers and requests troop data. The reply fills the shared
 * world-war data and slides the bottom bar in, and only then does show() build the lists. Forts
 * are sorted by distance to tileInfo and the nearest is preselected; if no fort has troops, a
 * button to the army panel appears instead. Clicking a troop requests its conscript info, and the
 * reply opens ensurePanel with that troop and type.
 */
using com.belvaza;
using LitJson;
using System;
using System.Text;
using DG.Tweening;
using Valbero.Modules.Sockets;
using UnityEngine;
using static WorldWarData;
using Translate;

/// <summary>
/// 出征页面
/// </summary>
public class Wow3BattlePanel : BaseMonoBehaviour
{
    #region 三国争霸修改数据接口接入

    /// <summary>
    /// 出征提示
    /// </summary>
    private UILabel tipTxt;

    /// <summary>
    /// 黑色背景
    /// </summary>
    private GameObject black;

    /// <summary>
    /// 前往征兵按钮
    /// </summary>
    private GameObject gotoBtn;

    /// <summary>
    /// 底部
    /// </summary>
    private GameObject bottom;

    /// <summary>
    /// 动画中
    /// </summary>
    private bool inAnim = true;

    /// <summary>
    /// 前往征兵文本
    /// </summary>
    private UILabel gotoTxt;

    /// <summary>
    /// 出征队伍按钮
    /// </summary>
    public Wow3BattleEnsurePanel ensurePanel;

    /// <summary>
    /// 城市滚动列表
    /// </summary>
    public Wow3BattleCityScrollView cityScrollView;

    /// <summary>
    /// 部队滚动列表
    /// </summary>
    public Wow3BattleItemScrollView itemScrollView;

    /// <summary>
    /// 详细地块信息
    /// </summary>
    public WorldWarData.TileInfo tileInfo;

    public wow_personal_building_info resInfo;

    /// <summary>
    /// 当前选中城市
    /// </summary>
    public Wow3BattleCity select;

    /// <summary>
    /// Chooses the tip text key in show(); when it is 10, the fort at tileInfo's own coordinates is
    /// left out of the lists.
    /// </summary>
    public int type = 1;

    /// <summary>
    /// 初始化面板
    /// </summary>
	void Awake()
	{
		// Must run before the binding below, because gotoBtn is only looked up inside InitPanel.
		InitPanel();

		//为按钮绑定事件
		UIEventListener.Get(gotoBtn).onClick = onClick;
	} 

    /// <summary>
    /// 按钮回调
    /// </summary>
    /// <param name="go"></param>
    private void onClick(GameObject go)
    {
        //自己隐藏
        gameObject.SetActive(false);

        //打开征兵界面
        main.showWow3ArmyPanel();
    }
	/// <summary>
	/// 按钮回调
	/// </summary>
	/// <param name="go"></param>
	private void onItemClick(GameObject go)
	{
		// The troop's id is sent as troopid, and onConscriptInfo later uses the returned troopid
		// to index the troop list.
		Wow3MainItem item=go.GetComponent<Wow3MainItem>();
		JsonData data = new JsonData();
		data["troopid"] = item._info.id;
		Socket.Send(CMD.WorldWar_conscriptinfo,data);
	}

    /// <summary>
    /// 按钮回调
    /// </summary>
    /// <param name="go"></param>
    private void onCityClick(GameObject go)
    {

        //取消旧选中
        select.selectSign.SetActive(false);
        //取得新选中
        select = go.GetComponent<Wow3BattleCity>();
        //选中对象显示选中标记
        select.selectSign.SetActive(true);

        //显示详细
        showMainItems(select._info);
    }

    /// <summary>
    /// 初始化面板
    /// </summary>
    private void InitPanel()
    {
        //得到文本组件
        
        tipTxt = transform.FindChild("bottom/tipTxt").GetComponent<UILabel>();
        black = transform.FindChild("black").gameObject;
        gotoBtn = transform.FindChild("bottom/gotoBtn").gameObject;
        gotoTxt = transform.FindChild("bottom/gotoBtn/gotoTxt").GetComponent<UILabel>();
        bottom = transform.FindChild("bottom").gameObject;

        //修改文本
        gotoTxt.text = Manager.Language.GetString("Wow3BattlePanel.gotoTxt");


        //为背景布绑定事件
        UIEventListener.Get(black).onPress = (go, press) =>
        {
            // Presses during either slide are ignored, and hideMovie sets inAnim at once, so the
            // release that follows a press does not start a second slide-out.
            if (!inAnim)
                hideMovie();
        };
    }

    /// <summary>
    /// 激活时
    /// </summary>
    public void OnEnable()
    {
        //判断是否有socket组建
        if (Socket)
        {
            //增加协议监听
            Socket.addCallBack(CMD.WorldWar_troop, onTroop);
            // A fresh troop request is sent every time the panel becomes active, so the lists are
            // rebuilt from the reply handled by onTroop.
            Socket.addCallBack(CMD.WorldWar_conscriptinfo, onConscriptInfo);
            //发送协议请求信息
            JsonData data = new JsonData();
            data["go"] = 1;
            Socket.Send(CMD.WorldWar_troop, data);
        }
    }


    /// <summary>
    /// 关闭时
    /// </summary>
    public void OnDisable()
    {
        // Mirrors the check in OnEnable so handlers are only removed where they were added.
        if (Socket)
        {
            Socket.removeCallBack(CMD.WorldWar_troop, onTroop);
            Socket.removeCallBack(CMD.WorldWar_conscriptinfo, onConscriptInfo);
        }
    }

    /// <summary>
    /// 服务器消息
    /// </summary>
    /// <param name="msg"></param>
    private void onTroop(JsonData msg)
    {
        //得到消息数组
        Data.worldWar.initNewTroopMain(msg["data"]);
        //备忘
        Data.worldWar.initFortList();
        // The lists are not built here; show() runs at the end of showMovie, after the bar has
        // settled.
        showMovie();
    }

	private void onConscriptInfo(JsonData msg)
	{
		Data.worldWar.initConscriptInfo(msg["data"]);
		// The returned troopid is used as a 1-based position in troopList, so it must lie between
		// 1 and the list count.
		ensurePanel.show(Data.worldWar.troop.troopList[Data.worldWar.con.troopid-1],type);
	}

    /// <summary>
    /// 处理碉堡
    /// </summary>
    private void handleFortInfo()
    {
        //计算出距离
        for (int i = 0; i < Data.worldWar.troop.fortList.Count; i++)
        {
            //初始化碉堡数据
            var info = Data.worldWar.troop.fortList[i];

            //计算出距离
            float len = Vector2.Distance(new Vector2(info.x, info.y), new Vector2(tileInfo.x, tileInfo.y));
            //得到消耗单位
            var dis = (float)Convert.ToDouble(((setting_info)Cache.SettingInfo["wow_distance_unit"]).value);
            //赋值给距离
            info.dis = Mathf.Ceil(len * dis);
        }

        //排序
        var t = new NewTroopFortInfo();
        // Each fort's dis was set above as the ceiling of the straight-line distance times
        // wow_distance_unit; for example, a fort 5 tiles away with a unit of 1.5 gives 7.5, which
        // rounds up to 8. This exchange sort orders forts by ascending dis: [5,2,3] becomes
        // [2,5,3], then [2,3,5]. Forts with equal dis have no guaranteed order.
        for (int i = 0; i < Data.worldWar.troop.fortList.Count; i++)
        {
            for (int j = i + 1; j < Data.worldWar.troop.fortList.Count; j++)
            {
                if (Data.worldWar.troop.fortList[j].dis < Data.worldWar.troop.fortList[i].dis)
                {
                    t = Data.worldWar.troop.fortList[j];
                    Data.worldWar.troop.fortList[j] = Data.worldWar.troop.fortList[i];
                    Data.worldWar.troop.fortList[i] = t;
                }
            }
        }

    }


    /// <summary>
    /// 显示城市
    /// </summary>
    private void showCityItems()
    {

        //标记
        bool flag = true;

        //情况地块滚动列表
        cityScrollView.removeItems();
        // Walks the sorted list, so the nearest fort that has troops is added first and becomes
        // the initial selection.
        for (int i = 0; i < Data.worldWar.troop.fortList.Count; i++)
        {
            //得到地块
            var info = Data.worldWar.troop.fortList[i];
            // Same exclusion rule as checkTroopNum; the two must agree, or show() could reach
            // showMainItems with no fort selected.
            if (info.x == tileInfo.x && info.y == tileInfo.y && type == 10)
                continue;
            if (info.troopList.Count != 0)
            {
                //添加滚动对象
                var p = cityScrollView.addItem(info).GetComponent<Wow3BattleCity>();
                UIEventListener.Get(p.gameObject).onClick = onCityClick;

                //判断
                if (flag)
                {
                    // Only the first added fort gets the selection mark; select is then read by
                    // show() and replaced by onCityClick.
                    p.selectSign.SetActive(true);
                    select = p;
                    flag = false;
                }
            }
        }
        cityScrollView.Reposition();
    }

    /// <summary>
    /// 显示详细
    /// </summary>
    /// <param name="f_info"></param>
    private void showMainItems(NewTroopFortInfo f_info)
    {
        //判断
        if (f_info == null)
            return;

        //清理部队滚动列表
        itemScrollView.removeItems();
        for (int i = 0; i < f_info.troopList.Count; i++)
        {
            //部队
            var info = f_info.troopList[i];
            //判断数量
            if (info.num != 0)
            {
                //添加滚动条目
                var p = itemScrollView.addItem(info).GetComponent<Wow3MainItem>();
                // Troops with a non-zero state get the dark overlay but stay clickable; troops
                // with num 0 are not listed at all.
                p.black.SetActive(info.state != 0);
                p.gameObject.SetActive(true);
                UIEventListener.Get(p.gameObject).onClick = onItemClick;
            }
        }
        itemScrollView.Reposition();
    }

    /// <summary>
    /// 检测碉堡
    /// </summary>
    /// <returns></returns>
    private bool checkTroopNum()
    {
        for (int i = 0; i < Data.worldWar.troop.fortList.Count; i++)
        {
            //得到地块
            var item = Data.worldWar.troop.fortList[i];
            if (item.x == tileInfo.x && item.y == tileInfo.y && type == 10)
                continue;
            if (item.troopList.Count != 0)
            {
                // Returns on the first fort that is not excluded and has any troops.
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 显示出征
    /// </summary>
    public void show()
    {
        //出征队伍总数不为零
        if (checkTroopNum())
        {
            //隐藏征兵按钮
            gotoBtn.SetActive(false);
            //处理碉堡信息
            handleFortInfo();
            //显示城市
            showCityItems();
            //显示主面板
            showMainItems(select._info);
            //修改文本
            tipTxt.text = Manager.Language.GetString(string.Format("Wow3BattlePanel.tipTxt.{0}", type));
            // checkTroopNum being true guarantees that showCityItems added at least one fort and
            // so set select before select._info was read.
            return;
        }
        else
        {
            cityScrollView.removeItems();
            itemScrollView.removeItems();
            // Suffix 0 is the key for the no-troops message, separate from the per-type keys
            // above.
            tipTxt.text = Manager.Language.GetString(string.Format("Wow3BattlePanel.tipTxt.{0}", 0));
            gotoBtn.SetActive(true);
        }
    }

    /// <summary>
    /// 显示动画
    /// </summary>
    private void showMovie()
    {
        // The bar starts below view at -335, rises past its rest point to 15 in 0.1s, then settles
        // at 0 in another 0.1s; inAnim clears only after both steps.
        inAnim = true;
        bottom.transform.localPosition = new Vector3(0f, -335f, 0f);
        bottom.transform.DOLocalMoveY(15f, 0.1f)
            .OnComplete(() => {
                bottom.transform.DOLocalMoveY(0f, 0.1f)
                    .OnComplete(() => {
                        inAnim = false;
                        show();
                    });
            });
    }


    /// <summary>
    /// 关闭面板
    /// </summary>
    public void hideMovie()
    {
        // Reverses showMovie with faster 0.07s steps, then deactivates the panel, which triggers
        // OnDisable and removes the socket handlers.
        inAnim = true;
        bottom.transform.localPosition = Vector3.zero;
        bottom.transform.DOLocalMoveY(15f, 0.07f)
            .OnComplete(() => {
                bottom.transform.DOLocalMoveY(-335f, 0.07f)
                    .OnComplete(() => {
                        inAnim = false;
                        gameObject.SetActive(false);
                    });
            });
    }
    #endregion
}
