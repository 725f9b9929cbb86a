using UnityEngine;
using System.Collections;
using DG.Tweening;

public class TipsManager : UnitySingleton<TipsManager>
{
    public GameObject Tip;

    private UIPanel panel;

    /// <summary>
    /// Labels on screen, in the order they were spawned; moveList pushes each one up, and hideTip
    /// and the tween callbacks remove them.
    /// </summary>
    ArrayList list;
    /// <summary>
    /// Queue of waiting MsgInfo entries; beginMovie always takes index 0, so messages appear in the
    /// order show queued them.
    /// </summary>
    ArrayList showList;

    public override void Awake()
    {
        panel = GetComponent<UIPanel>();
        // The lists, the singleton setup in base.Awake and the panel depth are set only when a
        // UIPanel sits on this object.
        if (panel != null)
        {
            list = new ArrayList();
            showList = new ArrayList();
            base.Awake();
            panel.depth = 2000;
        }
    }

    /// <summary>
    /// 各类提示的字号
    /// </summary>
    public readonly TipType Type = new TipType();

    public class TipType
    {
        public int LeagueWarAuto = 20;
    }

    public class MsgInfo
    {
        public string msg;
        public int size;
    }
    public void show(string msg,int size = 20)
    {
        if (Tip != null)
        {
            showList.Add(new MsgInfo() { msg = msg, size = size });
            // When no label is on screen, this starts a timer that calls beginMovie every 0.4
            // seconds and also shows the first message at once.
            if (list.Count == 0)
            {
                InvokeRepeating("beginMovie", 0.4f, 0.4f);
                beginMovie();
            }
        }
    }

    void beginMovie()
    {
        if(showList.Count == 0)
        {
            return;
        }
        GameObject go = NGUITools.AddChild(panel.gameObject, Tip);
        UILabel label = go.GetComponent<UILabel>();
        Tips tipsObj = label.gameObject.AddComponent<Tips>();
        tipsObj.showTime = Time.realtimeSinceStartup;
        list.Add(label);
        // The new label is already in list, so it moves too, by its height plus 16 before its text
        // is set; a 24-unit label shifts the stack by 40.
        moveList(label.height+16);
        MsgInfo msg = (MsgInfo)showList[0];
        label.fontSize = msg.size;
        label.text = msg.msg;
        showList.RemoveAt(0);
        label.transform.localScale = new Vector3(0.75f, 0.75f);
        // The label grows from 0.75 to full scale in 0.15 s, stays 2.5 s, then fades to 0.2 alpha
        // while shrinking, and is destroyed when the shrink ends.
        label.transform.DOScale(Vector2.one, 0.15f).OnComplete(() =>
        {           
            label.material.DOFade(0.2f, 0.15f).SetDelay(2.5f);            
            label.transform.DOScale(new Vector2(0.75f, 0.75f), 0.15f).SetDelay(2.5f).OnComplete(() =>
            {              
                list.Remove(label);
                Destroy(label.gameObject);
                if (showList.Count == 0 && list.Count == 0)
                {
                    CancelInvoke("beginMovie");
                }
            });
        });  
    }

    void hideTip(GameObject tip)
    {
        UILabel label = tip.GetComponent<UILabel>();
        label.transform.DOScale(new Vector2(0.75f, 0.75f), 0.15f);
        label.material.DOFade(0.2f, 0.15f).OnComplete(() =>
        {
            list.Remove(label);
            if (label != null && label.gameObject != null)
                Destroy(label.gameObject);
        });
    }

    void moveList(float height)
    {
        int length = list.Count;
        for (int i = 0; i < length; i++)
        {
            UILabel label = (UILabel)list[i];
            label.transform.DOLocalMoveY(label.transform.localPosition.y+height, 0.5f);
            // This tests the target Y, not the current one; a label at 180 moving up 40 targets
            // 220, so it starts hiding at once.
            if (label.transform.localPosition.y+height > 200)
            {
                hideTip(label.gameObject);
            }
        }
    }

    public void removeAllTips()
    {
        if (list != null)
        {
            int length = list.Count;
            for (int i = 0; i < length; i++)
            {
                UILabel label = (UILabel)list[i];
                Tips tipsObj = label.gameObject.GetComponent<Tips>();
                // Hides only labels shown for more than 20 seconds of real time.
                if (Time.realtimeSinceStartup - tipsObj.showTime > 20)
                {
                    hideTip(label.gameObject);
                }
            }
        }
    }
}
