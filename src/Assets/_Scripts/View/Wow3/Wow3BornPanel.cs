/*
 * Lets the player choose a city on the world-war map and enter the war with it. On enable it
 * registers server callbacks and requests city states. The reply fills a city-to-state table, and
 * every map area is shown with its cached city info and state. One of the first five areas is then
 * picked at random as the selection. Each frame, a short press-and-release on an area's collider
 * moves the selection and refreshes the name, description, icon and preview texture; the confirm
 * button sends the selected city id.
 */
using com.belvaza;
using LitJson;
using System;
using System.Collections;
using System.Collections.Generic;
using Wszw;
using Valbero.Modules.Sockets;
using UnityEngine;
using Translate;
using static Tips;

public class Wow3BornPanel : BaseMonoBehaviour
{
	/// <summary>
	/// 部分
	/// </summary>
	private GameObject ReturnBtn;
	private GameObject goBtn;
	private UILabel nameTxt;
	private UILabel descTxt;
	private UITexture selectTex;
	private UISprite iconSp;

	private UILabel ReturnTxt;

	private UILabel goTxt;
	public Transform mapBg;

	/// <summary>
	/// 坐标列表
	/// </summary>
	private List<Wow3MapArea> areaList;


	/// <summary>
	/// 是否鼠标按下
	/// </summary>
	private bool inHold;

	/// <summary>
	/// 时间
	/// </summary>
	private float countTime;

	/// <summary>
	/// 鼠标开始坐标
	/// </summary>
	private Vector3 mouseStratPos;

	/// <summary>
	/// 临时对象
	/// </summary>
	private GameObject temp;

	/// <summary>
	/// 选中
	/// </summary>
	private Wow3MapArea select;

	/// <summary>
	/// 状态列表
	/// </summary>
	public Hashtable stateList;

	private UILabel titleTxt;

	private UILabel LabelTxt1;

	private UILabel LabelTxt2;

	private UILabel LabelTxt3;

	private UILabel seaTxt1;

	private UILabel seaTxt2;

	private UILabel seaTxt3;

	/// <summary>
	/// 初始化脚本
	/// </summary>
	void Awake()
	{
		//初始化组建
		InitPanel();

		//初始化地域列表
		areaList = new List<Wow3MapArea>();
		// Children must be named area1 to areaN with no gaps, because each is looked up by number;
		// list index k-1 then holds area k, which showAreaInfo relies on.
		for (int i = 1; i <= mapBg.childCount; i++)
		{
			var item = mapBg.Find(string.Format("area{0}", i)).GetComponent<Wow3MapArea>();
			areaList.Add(item);
		}
	}


	/// <summary>
	/// 初始化组建
	/// </summary>
	void InitPanel()
	{
		//Lable
		ReturnBtn = transform.FindChild("ReturnBtn").gameObject;
		goBtn = transform.FindChild("goBtn").gameObject;
		nameTxt = transform.FindChild("nameTxt").GetComponent<UILabel>();
		descTxt = transform.FindChild("descTxt").GetComponent<UILabel>();
		selectTex = transform.FindChild("selectTex").GetComponent<UITexture>();
		iconSp = transform.FindChild("iconSp").GetComponent<UISprite>();
		ReturnTxt = transform.FindChild("ReturnBtn/ReturnTxt").GetComponent<UILabel>();
		goTxt = transform.FindChild("goBtn/goTxt").GetComponent<UILabel>();
		titleTxt = transform.FindChild("bg-/titleTxt").GetComponent<UILabel>();
		LabelTxt1 = transform.FindChild("bg-/Sprite1/LabelTxt1").GetComponent<UILabel>();
		LabelTxt2 = transform.FindChild("bg-/Sprite2/LabelTxt2").GetComponent<UILabel>();
		LabelTxt3 = transform.FindChild("bg-/Sprite3/LabelTxt3").GetComponent<UILabel>();
		seaTxt1 = transform.FindChild("Scroll View-/seaTxt1").GetComponent<UILabel>();
		seaTxt2 = transform.FindChild("Scroll View-/seaTxt2").GetComponent<UILabel>();
		seaTxt3 = transform.FindChild("Scroll View-/seaTxt3").GetComponent<UILabel>();
		
		//设置文本
		
		ReturnTxt.text = Manager.Language.GetString("Wow3RecruitPanel.returnTxt");
		goTxt.text = Manager.Language.GetString("BtnEnsure");
		titleTxt.text = Manager.Language.GetString("Wow3BornPanel.titleTxt");
		LabelTxt1.text = Manager.Language.GetString("Wow3BornPanel.LabelTxt1");
		LabelTxt2.text = Manager.Language.GetString("Wow3BornPanel.LabelTxt2");
		LabelTxt3.text = Manager.Language.GetString("Wow3BornPanel.LabelTxt3");
		seaTxt1.text = Manager.Language.GetString("Wow3MapPanel.seaTxt1");
		seaTxt2.text = Manager.Language.GetString("Wow3MapPanel.seaTxt2");
		seaTxt3.text = Manager.Language.GetString("Wow3MapPanel.seaTxt3");


		//为按钮布证事件
		UIEventListener.Get(ReturnBtn).onClick = onMouseClick;
		UIEventListener.Get(goBtn).onClick = onMouseClick;
	}

	/// <summary>
	/// 按钮点击事件
	/// </summary>
	/// <param name="go"></param>
	private void onMouseClick(GameObject go)
	{
		SoundUtils.PlaySFX(SoundUtils.effect.click);
		if (go == ReturnBtn)
		{
			//关闭本页面
			main.hideWorldWarPanel();

			//打开主菜单页面
			main.showIndexPanel();

		}
        else if (go == goBtn)
        {
			JsonData data = new JsonData();
			data["cityid"] = select._info.id;
			Socket.Send(CMD.WorldWar_enter,data);
		}
         
	}

	/// <summary>
	/// 激活时候回调
	/// </summary>
	public void OnEnable()
	{
		if (Socket)
		{
			// Callbacks are registered before the state request is sent, so the reply is routed to
			// onState.
			Socket.addCallBack(CMD.WorldWar_state,onState);
			Socket.addCallBack(CMD.WorldWar_enter,onEnter);
			Socket.Send(CMD.WorldWar_state);
		}
	}

	public void OnDisable()
	{
		if (Socket)
		{
			Socket.removeCallBack(CMD.WorldWar_state, onState);
			Socket.removeCallBack(CMD.WorldWar_enter,onEnter);
		}
	}

	/// <summary>
	/// Runs once the server accepts the chosen city. The map is cleared first, then stored tile
	/// data and the latest tips are requested, and the panel hides itself, which unregisters both
	/// callbacks through OnDisable.
	/// </summary>
	private void onEnter(JsonData msg)
	{
		//首先加载数据库中已有的地块数据
		main._worldWarPanel.map.clearWorldWar();
		Socket.Send(CMD.WorldWar_getinfo);
		//再协议获取最新的地块数据
		Socket.Send(CMD.WorldWar_tips);
        //隐藏自己
        gameObject.SetActive(false);
	}

	/// <summary>
	/// 状态回调
	/// </summary>
	/// <param name="msg"></param>
	private void onState(JsonData msg)
	{
		// The table is rebuilt on every reply; Hashtable.Add throws if the list repeats a city id.
		stateList = new System.Collections.Hashtable();
		JsonData data = msg["data"]["list"];
		for (int i = 0; i < data.Count; i++)
		{
			 
			int cityid = (int)data[i]["id"];
			int state  = (int)data[i]["state"];
			stateList.Add(cityid,state);
		}

		//得到数据显示
		show();
	}
 
	/// <summary>
	/// 显示列表
	/// </summary>
	void show()
	{ 
		for (int i = 0; i < areaList.Count; i++)
		{
			// The number comes from the object name: area12 gives Substring(4) = "12", so city 12
			// is looked up in the cache.
			int cityid = Convert.ToInt32(areaList[i].gameObject.name.Substring(4));
			wow_city_map info = (wow_city_map)Cache.WowCityMapList[cityid];
			// A city missing from the server list gives a null entry, which Convert.ToInt32 turns
			// into state 0.
			int state = Convert.ToInt32(stateList[cityid]);
			areaList[i].show(info, state);
		} 

		//随机一个地域显示
		int rdm = UnityEngine.Random.Range(0,5);
		areaList[rdm].area.SetActive(true);
		select = areaList[rdm];
		//显示选中地域信息
		showAreaInfo(select);

	}

	/// <summary>
	/// 检测鼠标
	/// </summary>
	void Update()
	{
		EventClick();
	}
	private void onAreaClick(GameObject go)
	{
		for (int i = 0; i < areaList.Count; i++) 
		{
			// temp is the collider hit on press; if it belongs to no area nothing changes. The old
			// highlight is hidden before the new one is shown, so only one area looks selected.
			if (temp == areaList[i].gameObject) 
			{
				//隐藏旧的
				select.area.SetActive(false);
				//显示新的
				areaList[i].area.SetActive(true);
				select = areaList[i];
				//显示选中地域信息
				showAreaInfo(select);
			}
		}
	}

	/// <summary>
	/// 显示选中信息
	/// </summary>
	private void showAreaInfo(Wow3MapArea area)
	{
		//设置数据
		wow_city_map info = area._info;
		nameTxt.text = info.name;
		descTxt.text = info.des;
        iconSp.spriteName = string.Format("icon{0}",info.id);
		Res.showWorldWarTexture(selectTex, string.Format("Wow3Map{0}", info.id));
        // The city id indexes the area list as id-1, and the preview texture takes the size of
        // that area's highlight widget.
        UIWidget temp = areaList[info.id-1].area.GetComponent<UIWidget>();
        selectTex.GetComponent<UIWidget>().width = temp.width;
        selectTex.GetComponent<UIWidget>().height = temp.height;
	} 

	/// <summary>
	/// 检测鼠标
	/// </summary>
	private void EventClick()
	{
		//检测鼠标按下，并判断地块
		if (Input.GetMouseButtonDown(0))
		{
			//重置判断
			inHold = false;
			//初始化时间
			countTime = 0f;
			//发射射线
			var cam = UICamera.currentCamera;
			var ca = cam.GetComponent<UICamera>();
			float range = ca.rangeDistance;

			// A range of zero means the camera sets no limit, so the full clip depth is used as
			// the ray length.
			if (range < 0.000001f)
				range = cam.farClipPlane - cam.nearClipPlane;

			//发射射线
			var ray = cam.ScreenPointToRay(Input.mousePosition);
			var hit = Physics2D.Raycast(ray.origin, ray.direction, range);
			if (hit.collider != null)
			{
				//记录鼠标下的碰撞体
				temp = hit.collider.gameObject;
				//开始计时
				inHold = true;
				//记录坐标
				mouseStratPos = Input.mousePosition;
			}
		}

		//判断是否在计时
		if (inHold)
		{
			//计时
			countTime += Time.deltaTime;
			//判断是否超时
			if (countTime >= 0.2f)
			{
				//重置时间
				countTime = 0f;
				//结束判断
				inHold = false;
				//跳出执行下一帧
				return;
			}

			//检测鼠标松开
			if (Input.GetMouseButtonUp(0))
			{
				// A tap counts only if it is released within 0.2 s and within 5 pixels of the
				// press. For example, a press at (100,100) and a release at (103,104) give
				// distance 5 and select the area. Longer holds were ended above, so drags never
				// change the selection.
				if ((mouseStratPos - Input.mousePosition).magnitude <= 5)
				{ //处理单击时间
					onAreaClick(temp);
					//返回执行
					countTime = 0.0f;
					inHold = false;
				}
			}
		}//判断是否在延时

	}

}
