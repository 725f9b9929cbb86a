/*
 * Drives one level's card in the activity: show fills the name sprite, power label and picture,
 * and switches between a challenge button and single and batch pillage buttons. On a click,
 * needTip checks whether the player lacks what the action needs: the activity's num for level 1,
 * or a book item in the bag for levels 2 and 3. If nothing is lacking, the fire or pillage request
 * is sent at once. Otherwise CheckNumCanBuy enforces the 100-purchase cap, CaculateGold fills
 * needBuyNum1, needBuyNum2 and all from the price table, and showTip opens a DiamondsDialog whose
 * confirm sends buy requests. These steps share showType, which needTip sets and the other two
 * branch on, so they must run in that order.
 */
using System;
using UnityEngine;
using LitJson;

public class MagicGirlItem: BaseMonoBehaviour
{
    public GameObject pillageSign;
    public GameObject challengeBtn1;
    public GameObject pillageBtn1;
    public GameObject pillageBtn2;

    public UILabel cpiTxt;
    public UISprite nameSp;
    public UITexture girl;

    /// <summary>
    /// Level set by show; it is passed as the type to needTip and as the level in requests.
    /// </summary>
    int _level;

    /// <summary>
    /// Purchase case chosen by needTip and read by CaculateGold and showTip to pick the matching
    /// branch.
    /// </summary>
    int showType;

    /// <summary>
    /// Total gold cost that CaculateGold leaves for the dialog text.
    /// </summary>
    long all;

    /// <summary>
    /// Shortfalls from CaculateGold: needBuyNum1 is for level-1 purchases, needBuyNum2 for
    /// purchases at this card's level.
    /// </summary>
    int needBuyNum1;
    int needBuyNum2;

    public void Awake()
    {
        UIEventListener.Get(challengeBtn1).onClick = onClick;
        UIEventListener.Get(pillageBtn1).onClick = onClick;
        UIEventListener.Get(pillageBtn2).onClick = onClick;
    }
    /// <summary>
    /// from names the pressed button ("1", "2" or "3") and is sent as "from:type". If the player
    /// ticks the dialog's check, diamonsTip is stored through Data.addDiamondsTip.
    /// </summary>
    public void showTip(string from,string diamonsTip,int type)
    {                
        if (showType == 1)
        {
            DiamondsDialog.show(	Manager.Language.GetString("DialogDefaultTitle"),string.Format(Manager.Language.GetString("MagicGirlItem.DiamondsDialog.show1"), all, needBuyNum1),Data.checkDiamondsTip(diamonsTip),
            (bool boo, bool check) =>
            {
                // Requests are sent only when the dialog is confirmed; cancelling does nothing.
                if (boo)
                {
                    JsonData data = new JsonData();

                    // Level is fixed at 1 because needTip chooses case 1 only for level 1.
                    data["level"] = 1;
                    data["num"] = needBuyNum1;
                    data["from"] = from + ":" + type;

                    Socket.Send(CMD.ActMagicalGirl_buy, data);                    
                    
                    if (check)
                    {
                        Data.addDiamondsTip(diamonsTip);
                    }
                }
            });
        }
        else if (showType == 2)
        {
            string _str = string.Empty;

            // _str stays empty for any level other than 2 or 3.
            if (type == 2)
            {
                _str = Manager.Language.GetString("MagicGirlItem._str1");
            }
            else if (type == 3)
            {
                _str = Manager.Language.GetString("MagicGirlItem._str2");
            }

            DiamondsDialog.show(Manager.Language.GetString("DialogDefaultTitle"),string.Format(Manager.Language.GetString("MagicGirlItem.DiamondsDialog.show2"),all, needBuyNum2,_str),Data.checkDiamondsTip(diamonsTip),
            (bool boo,bool check)=> {
                if (boo)
                {
                    JsonData data = new JsonData();

                    // Buys the shortfall at this card's own level.
                    data["level"] = type;
                    data["num"] =needBuyNum2;
                        data["from"] = from + ":" + type;

                        Socket.Send(CMD.ActMagicalGirl_buy, data);

                    if (check)
                    {
                        Data.addDiamondsTip(diamonsTip);
                    }
                }
            });
        }
        else if (showType == 3)
        {
            string _str = string.Empty;

            if (type == 2)
            {
                _str = Manager.Language.GetString("MagicGirlItem._str1");
            }
            else if (type == 3)
            {
                _str = Manager.Language.GetString("MagicGirlItem._str2");
            }

            DiamondsDialog.show(Manager.Language.GetString("DialogDefaultTitle"), string.Format(Manager.Language.GetString("MagicGirlItem.DiamondsDialog.show3"), all, needBuyNum1, needBuyNum2, _str), Data.checkDiamondsTip(diamonsTip),
            (bool boo, bool check) =>
            {
                if (boo)
                {
                    // Case 3 sends two requests: first the level-1 shortfall with an empty "from",
                    // then the shortfall at this level tagged with from.
                    JsonData data1 = new JsonData();

                    data1["level"] =1 ;
                    data1["num"] = needBuyNum1;
                        data1["from"] =  "";

                        Socket.Send(CMD.ActMagicalGirl_buy, data1);

                        JsonData data = new JsonData();

                    data["level"] = type;
                    data["num"] = needBuyNum2;
                        data["from"] = from + ":" + type;

                        Socket.Send(CMD.ActMagicalGirl_buy, data);
                    

                    if (check)
                    {
                        Data.addDiamondsTip(diamonsTip);
                    }
                }
            });
        }    
    }

    public void onClick(GameObject go)
    {
        // The click sound plays for every wired button before the branch is chosen.
        SoundUtils.PlaySFX(SoundUtils.effect.click);

        if(go == challengeBtn1)
        {            
            // A single challenge needs one unit, so it checks with num 1.
            if (needTip(_level, 1))
            {
                if (CheckNumCanBuy(1, _level))
                {
                    CaculateGold(_level, 1);
                    showTip("1", DiamondsTip.WitchChallengeBuy, _level);
                }
                else
                {
                    // CheckNumCanBuy has already shown the cap tip, so nothing more is done.
                    return;
                }                
            }
            else
            {
                JsonData data = new JsonData();
                data["level"] = _level;

                Socket.Send(CMD.ActMagicalGirl_fire, data);
            }
        }
        else if(go == pillageBtn1)
        {            
            if (needTip(_level, 1))
            {
                if (CheckNumCanBuy(1, _level))
                {
                    CaculateGold(_level, 1);
                    showTip("2",DiamondsTip.WitchPillageBuy1, _level);
                }
                else
                {
                    return;
                }
            }
            else
            {               
                JsonData data = new JsonData();
                data["level"] = _level;
                // batch 0 is the single pillage; it needs one unit.
                data["batch"] = 0;
                
                Socket.Send(CMD.ActMagicalGirl_pillage, data);
            }
        }
        else if(go == pillageBtn2)
        {            
            // The batch pillage needs ten units, and the cap check and cost are computed for ten.
            if (needTip(_level, 10))
            {
                if (CheckNumCanBuy(10, _level))
                {
                    CaculateGold(_level, 10);
                    showTip("3",DiamondsTip.WitchPillageBuy2,_level);
                }
                else
                {
                    return;
                }
            }
            else
            {                
                JsonData data = new JsonData();
                data["level"] = _level;
                data["batch"] = 1;
                
                Socket.Send(CMD.ActMagicalGirl_pillage, data);
            }
        }
    }

    public void show(int level,int cpi, bool canPillage)
    {
        _level = level;        
        // The sprite name is built from the level, e.g. level 2 gives "witchword2".
        nameSp.spriteName = "witchword" + level;
        cpiTxt.text = cpi.ToString();
        
        // The picture is chosen by the activity's type, not by level, so every card shows the same
        // picture.
        Res.showUIbgTexture(girl, string.Format("{0}{1}", "witchnpc", Data.activity.actMagicGirl.type));

        if (canPillage)
        {
            pillageSign.SetActive(true);
            pillageBtn1.SetActive(true);
            pillageBtn2.SetActive(true);
            challengeBtn1.SetActive(false);
        }
        else
        {
            pillageSign.SetActive(false);
            pillageBtn1.SetActive(false);
            pillageBtn2.SetActive(false);
            challengeBtn1.SetActive(true);
        }
    }

    public bool needTip(int type,int num)
    {
        bool flag = false;
        if (type == 1)
        {
            // The count is lacking when it is at most num - 1, i.e. below num. For num 10, a count
            // of 9 or less triggers a purchase.
            if (Data.activity.actMagicGirl.num <= (num - 1))
            {
                showType = 1;
                flag = true;
            }
        }
        else if(type == 2 || type == 3)
        {
            string _str = "magical_girl_book_2";
            if(type == 3)
            {
                _str = "magical_girl_book_3";
            }

            // Same test against the bag count of that level's book item.
            if ((int)Data.bag.getItemCount(_str) <= (num - 1))
            {
                showType = 2;
                flag = true;
            }
        }
        // Other levels return false, so the click sends its request directly.
        return flag;
    }

    public void CaculateGold(int type,int num)
    {
        if (showType == 1)
        {
            // buyList is keyed by level as a string and holds purchases already made; pricing
            // continues the table after that count.
            int buyNum1 = Convert.ToInt32(Data.activity.actMagicGirl.buyList["1"].ToString());
            // Example: num 10 with 4 in hand needs 6, priced from rows buyNum1+1 through
            // buyNum1+6.
            int needBuyNum = num - Data.activity.actMagicGirl.num;

            long gold = 0;
            for(int i = buyNum1 + 1; i <= buyNum1 + needBuyNum; i++)
            {
                var data = (act_magical_girl_buy)Cache.ActMagicalGirlBuyList[i];

                gold += ResInfo.str2item(data.req_1).num;
            }
            this.all = gold;
            this.needBuyNum1 = needBuyNum;
        }
        else if(showType == 2)
        {
            int buyNum2 = Convert.ToInt32(Data.activity.actMagicGirl.buyList[type.ToString()].ToString());

            // Stays 0 for levels other than 2 and 3, so the loop is skipped and the cost is 0.
            int needBuyNum = 0;
            if (type == 2)
            {
                needBuyNum = num - (int)Data.bag.getItemCount("magical_girl_book_2");
            }
            else if (type == 3)
            {
                needBuyNum = num - (int)Data.bag.getItemCount("magical_girl_book_3");
            }

            long gold = 0;
            for (int i = buyNum2 + 1; i <= buyNum2 + needBuyNum; i++)
            {
                var data = (act_magical_girl_buy)Cache.ActMagicalGirlBuyList[i];
                
                if (type == 2)
                {
                    gold += ResInfo.str2item(data.req_2).num;
                }
                else if (type == 3)
                {
                    gold += ResInfo.str2item(data.req_3).num;
                }
            }
            this.all = gold;
            this.needBuyNum2 = needBuyNum;
        }
        else if(showType == 3)
        {
            // Case 3 prices both shortfalls, level 1 from req_1 and this level from req_2 or
            // req_3, and stores their sum in all.
            int buyNum1 = Convert.ToInt32(Data.activity.actMagicGirl.buyList["1"].ToString());
            int needBuyNum1 = num - Data.activity.actMagicGirl.num;

            long gold1 = 0;
            for (int i = buyNum1 + 1; i <= buyNum1 + needBuyNum1; i++)
            {
                var data = (act_magical_girl_buy)Cache.ActMagicalGirlBuyList[i];
                
                gold1 += ResInfo.str2item(data.req_1).num;
            }

            int buyNum2 = Convert.ToInt32(Data.activity.actMagicGirl.buyList[type.ToString()].ToString());

            int needBuyNum2 = 0;
            if (type == 2)
            {
                needBuyNum2 = num - (int)Data.bag.getItemCount("magical_girl_book_2");
            }
            else if (type == 3)
            {
                needBuyNum2 = num - (int)Data.bag.getItemCount("magical_girl_book_3");
            }

            long gold2 = 0;
            for (int i = buyNum2 + 1; i <= buyNum2 + needBuyNum2; i++)
            {
                var data = (act_magical_girl_buy)Cache.ActMagicalGirlBuyList[i];
                
                if (type == 2)
                {
                    gold2 += ResInfo.str2item(data.req_2).num;
                }
                else if (type == 3)
                {
                    gold2 += ResInfo.str2item(data.req_3).num;
                }
            }

            this.all = gold1 + gold2;

            this.needBuyNum1 = needBuyNum1;
            this.needBuyNum2 = needBuyNum2;
        }
    }

    /// <summary>
    /// Rejects when purchases already made at the level plus buyNum would exceed 100, e.g. 95 + 10
    /// = 105. It tests the full amount the action needs, not the shortfall that CaculateGold
    /// computes.
    /// </summary>
    public bool CheckNumCanBuy(int buyNum,int type)
    {
        int buyNum1 = Convert.ToInt32(Data.activity.actMagicGirl.buyList["1"].ToString());
        int buyNum2 = Convert.ToInt32(Data.activity.actMagicGirl.buyList["2"].ToString());
        int buyNum3 = Convert.ToInt32(Data.activity.actMagicGirl.buyList["3"].ToString());

        if (buyNum1 + buyNum > 100 && type ==1)
        {
            Tip.show(Manager.Language.GetString("MagicGirlItem.Tip.show1"), 20);
            return false;
        }
        else if (buyNum2 + buyNum > 100 && type == 2)
        {
            Tip.show(Manager.Language.GetString("MagicGirlItem.Tip.show2"), 20);
            return false;
        }
        else if (buyNum3 + buyNum > 100 && type == 3)
        {
            Tip.show(Manager.Language.GetString("MagicGirlItem.Tip.show3"), 20);
            return false;
        }
        else
        {
            // Any type outside 1 to 3 always passes.
            return true;
        }
    }
}
