/*
 * Shows the report at the end of an automatic mystery run and turns the player's button choice
 * into a server request or into closing the panels. Awake sets the localized labels, sends all
 * seven buttons to the one onClick handler, and caches ten item boxes from the grid, hiding them.
 * show picks a button layout from Data.mystery.state and fills the boxes with reward items parsed
 * from Data.mystery.give. Continue and reset set mysterPanel.needAutoPlay before sending
 * Rich_enter or Rich_reset. Stop clears the flag, hides this panel and autoPanel, and still sends
 * one of those two requests. Awake must run before show, because show reads boxList.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LitJson;

public class AutoReportPanel : BaseMonoBehaviour
{
    /// <summary>
    /// onClick sets or clears needAutoPlay on this panel before each request it sends.
    /// </summary>
    public MysteryPanel mysterPanel;
    /// <summary>
    /// This panel is hidden together with the report whenever a choice closes the report.
    /// </summary>
    public AutoPanel autoPanel;
    /// <summary>
    /// This is the parent of the children named ItemBox1 to ItemBox10 that Awake looks up.
    /// </summary>
    public UIGrid boxGrid;
    public GameObject okBtn;//完成，提交
    public GameObject goodBtn;//很好，完成
    public GameObject continueBtn;//下一步
    public GameObject resetBtn;//退回去
    public GameObject stopBtn;//扔下所有停止探险
    public GameObject closeBtn1;//关闭按钮
    public GameObject closeBtn2;//关闭按钮
    public GameObject sorryFace;//苦哈哈小图片
    /// <summary>
    /// Awake fills this list once, with the ten boxes in name order; show uses the list index as
    /// the position of each reward item.
    /// </summary>
    private List<ItemBox> boxList = null;

    public UILabel descTxt;
    public UILabel positionTxt;

    //设置默认字
    private UILabel title;
    private UILabel defaultTxt;//默认描述:“普通，你出现在了危险矿山层02里的矿石堆里，奖励中又获得了蓝色伟大诗集碎片00万个，真是不走运。””
    private UILabel stopBtnTxt;//停止探险
    private UILabel resetBtnTxt;//原路返回
    private UILabel continueBtnTxt;//继续探险
    private UILabel okTxt;//下次见
    private UILabel goodTxt;//好的，我知道了

    /// <summary>
    /// The child labels are found by fixed relative paths. If a path does not exist, FindChild
    /// returns null and the chained GetComponent call throws, so the prefab hierarchy must match
    /// these paths.
    /// </summary>
    void InitPanel()
    {
        title = transform.FindChild("bg/bg/yellowLight/titleTxt").GetComponent<UILabel>();
        // The default label sits under descTxt, so descTxt must already be assigned when Awake
        // runs.
        defaultTxt = descTxt.transform.FindChild("descTxt1").GetComponent<UILabel>();
        stopBtnTxt = stopBtn.transform.FindChild("Label").GetComponent<UILabel>();
        resetBtnTxt = resetBtn.transform.FindChild("Label").GetComponent<UILabel>();
        continueBtnTxt = continueBtn.transform.FindChild("Label").GetComponent<UILabel>();
        okTxt = okBtn.transform.FindChild("Label").GetComponent<UILabel>();
        goodTxt = goodBtn.transform.FindChild("Label").GetComponent<UILabel>();
        // These texts are set only once, at Awake; show later overwrites descTxt and positionTxt
        // but none of these labels.
        InitDefaultUIlabel();
        
    }

    private void InitDefaultUIlabel()
    {
        title.text = Manager.Language.GetString("AutoReportPanel.title");
        defaultTxt.text = Manager.Language.GetString("AutoReportPanel.defaultTxt");
        stopBtnTxt.text = Manager.Language.GetString("AutoReportPanel.stopBtnTxt");
        resetBtnTxt.text = Manager.Language.GetString("AutoReportPanel.resetBtnTxt");
        continueBtnTxt.text = Manager.Language.GetString("AutoReportPanel.continueBtnTxt");
        okTxt.text = Manager.Language.GetString("AutoReportPanel.okTxt");
        goodTxt.text = Manager.Language.GetString("AutoReportPanel.goodTxt");
    }

    /// <summary>
    /// InitPanel runs first so the labels exist. Every button then gets the same onClick, which
    /// tells the buttons apart by comparing the GameObject it receives.
    /// </summary>
    public void Awake()
    {
        InitPanel();
        UIEventListener.Get(okBtn).onClick = onClick;
        UIEventListener.Get(goodBtn).onClick = onClick;
        UIEventListener.Get(continueBtn).onClick = onClick;
        UIEventListener.Get(resetBtn).onClick = onClick;
        UIEventListener.Get(stopBtn).onClick = onClick;
        UIEventListener.Get(closeBtn1).onClick = onClick;
        UIEventListener.Get(closeBtn2).onClick = onClick;
        boxList = new List<ItemBox>();
        // The loop runs from 1 to 10 because the child names run ItemBox1 to ItemBox10.
        for (int i = 1; i <= 10; i++)
        {
            ItemBox box = boxGrid.transform.FindChild("ItemBox" + i).gameObject.GetComponent<ItemBox>();
            boxList.Add(box);
            box.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// A GameObject that matches none of the branches causes no action.
    /// </summary>
    public void onClick(GameObject go)
    {
        // okBtn and closeBtn2 appear only in states 1 and 2 of show. They close both panels and go
        // back to the mystery panel with argument 0, and send no request.
        if (go == okBtn || go == closeBtn2)//完成,提交
        {
            gameObject.SetActive(false);
            autoPanel.gameObject.SetActive(false);
            main.showMysteryPanel(0);
        }
        else if (go == goodBtn)
        {
            gameObject.SetActive(false);
            autoPanel.gameObject.SetActive(false);
            main.showMysteryPanel(0);
        }
        else if (go == continueBtn)//继续探险
        {
            mysterPanel.needAutoPlay = true;//需要继续[在服务端返回完消息后]

            JsonData msg = new JsonData();
            // This asks for the next floor: when now.id is 5, the request carries id 6.
            msg["id"] = Data.mystery.now.id + 1;
            Socket.Send(CMD.Rich_enter, msg);
        }
        else if (go == resetBtn)//原路返回
        {
            mysterPanel.needAutoPlay = true;//需要继续[在服务端返回完消息后]
            JsonData msg = new JsonData();
            // Reset sends the current floor id unchanged.
            msg["id"] = Data.mystery.now.id;
            Socket.Send(CMD.Rich_reset, msg);
        }
        else if (go == closeBtn1 || go == stopBtn)//关闭 放弃
        {

            //停止探险
            mysterPanel.needAutoPlay = false;
            gameObject.SetActive(false);
            autoPanel.gameObject.SetActive(false);

            // Below 99, stopping still moves forward: id 42 sends Rich_enter with 43. At 99 or
            // above it sends Rich_reset with the current id instead.
            if (Data.mystery.now.id < 99)
            {
                //扔下所有进入下一层
                JsonData msg = new JsonData();
                msg["id"] = Data.mystery.now.id + 1;
                Socket.Send(CMD.Rich_enter, msg);
            }
            else
            {//不能前进 扔下所有
                JsonData msg = new JsonData();
                msg["id"] = Data.mystery.now.id;
                Socket.Send(CMD.Rich_reset, msg);
            }
        }
    }

    /// <summary>
    /// The panel opens with a 0.15 s scale tween of the bg child, then the buttons are laid out for
    /// the current state.
    /// </summary>
    public void show()
    {
        gameObject.SetActive(true);
        sorryFace.SetActive(false);
        //弹出背景框框
        TweenScale scale = MovieUtils.getComponent<TweenScale>(transform.Find("bg").gameObject);
        scale.delay = 0.0f;
        scale.duration = .15f;
        scale.from = Vector3.zero;
        scale.to = Vector3.one;
        // Resetting before PlayForward restarts the tween from zero scale on every show, not only
        // the first.
        scale.ResetToBeginning();
        scale.PlayForward();
        // positionTxt is hidden by default and turned back on only in state 0.
        positionTxt.gameObject.SetActive(false);
        List<ItemInfo> itemList = ResInfo.str2itemList(Data.mystery.give);
        // State 0 offers continue, reset and stop. State 1 shows only the good and close buttons.
        // State 2 shows ok, close and the sorry face. Any other value leaves the buttons as they
        // were last set.
        switch (Data.mystery.state)
        {
            case 0:
                descTxt.text = Manager.Language.GetString("AutoReportPanel.descTxt.1");
                continueBtn.gameObject.SetActive(true);
                resetBtn.gameObject.SetActive(true);
                okBtn.gameObject.SetActive(false);
                goodBtn.gameObject.SetActive(false);
                closeBtn1.SetActive(true);
                stopBtn.SetActive(true);
                closeBtn2.SetActive(false);

                // State 0 places descTxt at y 147, not the 200 used by states 1 and 2, while
                // positionTxt is visible.
                descTxt.transform.localPosition = new Vector3(121, 147, 0);
                positionTxt.gameObject.SetActive(true);
                dungeon now = Data.mystery.now;
                ItemInfo stone = ResInfo.str2item(now.stone_res_1);
                // The text is formatted with the floor id and the quality-coloured name of the
                // floor's first stone resource.
                positionTxt.text = string.Format(Manager.Language.GetString("AutoReportPanel.positionTxt"), now.id.ToString(), ItemConstants.getColorNameByQuality(stone));
                break;
            case 1:
                descTxt.text = Manager.Language.GetString("AutoReportPanel.descTxt.2");
                continueBtn.gameObject.SetActive(false);
                resetBtn.gameObject.SetActive(false);
                okBtn.gameObject.SetActive(false);
                goodBtn.gameObject.SetActive(true);
                closeBtn1.SetActive(false);
                stopBtn.SetActive(false);
                closeBtn2.SetActive(true); 
                descTxt.transform.localPosition = new Vector3(121, 200, 0);
                break;
            case 2:
                descTxt.text = Manager.Language.GetString("AutoReportPanel.descTxt.3");
                continueBtn.gameObject.SetActive(false);
                resetBtn.gameObject.SetActive(false);
                okBtn.gameObject.SetActive(true);
                goodBtn.gameObject.SetActive(false);
                sorryFace.SetActive(true);
                closeBtn1.SetActive(false);
                stopBtn.SetActive(false);
                closeBtn2.SetActive(true);
                descTxt.transform.localPosition = new Vector3(121, 200, 0);
                break;
        }
      
        // All ten boxes are hidden first, so no items from an earlier show remain.
        for (int i = 0; i < boxList.Count; i++)
        {
            boxList[i].gameObject.SetActive(false);
        }
        // Items beyond the ten boxes are dropped: with 12 rewards, boxes 0 to 9 are filled and the
        // last two items are not shown.
        for (int i = 0; i < itemList.Count; i++)
        {
            if (i >= boxList.Count) break;
            boxList[i].show(itemList[i]);
            boxList[i].gameObject.SetActive(true);
        }
        // The grid is laid out again after the set of active boxes changes.
        boxGrid.Reposition();
    }
}
