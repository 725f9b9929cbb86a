/*
 * Displays the result of a pillage: it slides a panel in, lists charsList entries with their
 * counts and the reward items with colored names, and offers a button to pillage again at the same
 * level and batch. Awake collects the prebuilt word, item and name slots, and show() fills them
 * from a MagicGirlPanel.FightBackInfo. onClick either hands a repeat to magicGirlItem when a tip
 * is needed, or slides the panel out and then sends the pillage request. Closing also slides out
 * before the panel is deactivated.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using LitJson;
using UnityEngine;

    public class MagicGirlAwardPanel : BaseMonoBehaviour
    {
		public GameObject pillageBtn1;

       public GameObject pillageBtn2;

       public GameObject okBtn;

	   public GameObject black;

	   public Transform itemGrid;

	   public Transform wordGrid;
 
       public Transform names;

       public MagicGirlItem magicGirlItem;

	   public GameObject mBg;

	   List<GameObject> wordItemList;//字的GameObject
    
       List<ItemBox> itemBoxList;

       List<UILabel> namesList;

       MagicGirlPanel.FightBackInfo _info;
		UILabel clickcloseTxt;
		UILabel confirmTxt;
		UILabel tenTxt;
		UILabel onceTxt;
		/// <summary>
		/// Child paths are fixed, so the prefab must keep them.
		/// </summary>
		void InitPanel()
		{
			clickcloseTxt = transform.FindChild("bg/BG/clickcloseTxt").GetComponent<UILabel>();
			confirmTxt = transform.FindChild("bg/okBtn/confirmTxt").GetComponent<UILabel>();
			tenTxt = transform.FindChild("bg/pillageBtn2/tenTxt").GetComponent<UILabel>();
			onceTxt = transform.FindChild("bg/pillageBtn1/onceTxt").GetComponent<UILabel>();             
			InitDefaultUIlabel();
		}
		void InitDefaultUIlabel()
		{
			clickcloseTxt.text = Manager.Language.GetString("MagicGirlAwardPanel.clickcloseTxt", "");
			confirmTxt.text = Manager.Language.GetString("BtnEnsure", "");
			tenTxt.text = Manager.Language.GetString("MagicGirlAwardPanel.tenTxt", "");
			onceTxt.text = Manager.Language.GetString("MagicGirlAwardPanel.onceTxt", "");            
		}

       public void Awake()
       {
		   InitPanel();
           UIEventListener.Get(pillageBtn1).onClick = onClick;
           UIEventListener.Get(pillageBtn2).onClick = onClick;
           UIEventListener.Get(okBtn).onClick = onClick;
           UIEventListener.Get(black).onClick = onClick;

           wordItemList = new List<GameObject>();
		   itemBoxList = new List<ItemBox>();
           namesList = new List<UILabel>();

           // Slots are found by name with a 1-based suffix up to the child count, so a grid with 4
           // children needs ItemBox1 to ItemBox4; the same holds for nameTxt and wordItem. All
           // slots start hidden.
           for (int i = 1; i <= itemGrid.childCount; i++)
           {
               ItemBox box = itemGrid.Find("ItemBox" + i).GetComponent<ItemBox>();
               itemBoxList.Add(box);
               box.gameObject.SetActive(false);
           }

           for (int i = 1; i <= names.childCount; i++)
           {
               UILabel name = names.Find("nameTxt" + i).GetComponent<UILabel>();
               namesList.Add(name);
               name.gameObject.SetActive(false);
           }

           for (int i = 1; i <= wordGrid.childCount; i++)
           {
               GameObject item = wordGrid.Find("wordItem" + i).gameObject;
               wordItemList.Add(item);
               item.SetActive(false);
           }
       }



       /// <summary>
       /// pillageBtn1 repeats a single pillage (batch 0, count 1) and pillageBtn2 a ten-pillage
       /// (batch 1, count 10). When magicGirlItem.needTip is true, the repeat goes through
       /// magicGirlItem: it stops if CheckNumCanBuy fails, otherwise computes gold and opens the
       /// tip with the matching DiamondsTip key. Otherwise the panel slides out first and the
       /// request is sent when the animation ends.
       /// </summary>
       public void onClick(GameObject go)
       {
           if (go == pillageBtn1)
           {
               if (magicGirlItem.needTip(_info.level, 1))
               {
                   if (!magicGirlItem.CheckNumCanBuy(1,_info.level))
                   {
                       return;
                   }
                   magicGirlItem.CaculateGold(_info.level, 1);
                   magicGirlItem.showTip("2", DiamondsTip.WitchPillageBuy1, _info.level);
               }
               else
               {
                   showOutMovie(() =>
                   {
                       JsonData ddata = new JsonData();
                       ddata["level"] = _info.level;
                       ddata["batch"] = 0;
                       Socket.Send(CMD.ActMagicalGirl_pillage, ddata);
                   });
               }
           }
           else if (go == pillageBtn2)
           {
               if (magicGirlItem.needTip(_info.level, 10))
               {
                   if (!magicGirlItem.CheckNumCanBuy(10, _info.level))
                   {
                       return;
                   }
                   magicGirlItem.CaculateGold(_info.level, 10);
                   magicGirlItem.showTip("3", DiamondsTip.WitchPillageBuy2, _info.level);
               }
               else
               {
                   showOutMovie(() =>
                   {
                       JsonData ddata = new JsonData();
                       ddata["level"] = _info.level;
                       ddata["batch"] = 1;
                       Socket.Send(CMD.ActMagicalGirl_pillage, ddata);
                   });
               }
           }
           else if (go == okBtn)
           {
               // okBtn and the black backdrop close the same way, after the slide-out finishes.
               showOutMovie(() =>
               {
                   gameObject.SetActive(false);
               });
           }
           else if (go == black)
           {
               showOutMovie(() =>
               {
                   gameObject.SetActive(false);
               });
           }
       }

       /// <summary>
       /// Every slot is hidden first so entries from an earlier result do not linger.
       /// </summary>
       public void show(MagicGirlPanel.FightBackInfo info)
       {
           gameObject.SetActive(true);
           showInMovie();
           _info = info;

           for (int i = 0; i < wordItemList.Count; i++)
           {
               wordItemList[i].SetActive(false);
           }

           for (int i = 0; i < namesList.Count; i++)
           {
               namesList[i].gameObject.SetActive(false);
           }

           for (int i = 0; i < itemBoxList.Count; i++)
           {
               itemBoxList[i].gameObject.SetActive(false);
           }


           // a walks the word slots in the order the itemList dictionary yields its entries; the
           // key selects the text from charsList and the value is the count, so 3 becomes "X3".
           // itemList must not hold more entries than there are word slots.
           int a = 0;
           foreach (DictionaryEntry de in info.itemList)
           {
               wordItemList[a].SetActive(true);
               UILabel wordTxt = wordItemList[a].transform.Find("wordTxt").GetComponent<UILabel>();
               UILabel countTxt = wordItemList[a].transform.Find("countTxt").GetComponent<UILabel>();
			   wordTxt.text = Data.activity.actMagicGirl.charsList[de.Key.ToString()].ToString();
               countTxt.text = "X" + de.Value;
               a++;
           }
           
           // Item slot i and name label i belong together. Equipment names use quality effect_base
           // + 1 and a "+prams" suffix, so effect_base 2 and prams 5 give a quality-3 name
           // followed by "+5"; other items take their colored name from the item itself.
           for (int i = 0;i < _info.resList.Count; i++)
           {
               itemBoxList[i].gameObject.SetActive(true);
               namesList[i].gameObject.SetActive(true);
               ItemInfo item = ResInfo.str2item(_info.resList[i]);
               itemBoxList[i].show(item, true);
               UILabel name5 = namesList[i];
               if (item.baseInfo.type == ItemInfo.TypeEquip)
               {
                   name5.text = ItemConstants.getColorNameByQuality(item.baseInfo.name, item.baseInfo.effect_base + 1) + "+" + item.prams;
               }
               else
               {
                   name5.text = ItemConstants.getColorNameByQuality(item);
               }
           }

           // Only the button matching the current batch is shown, so a repeat uses the same batch
           // size.
           pillageBtn1.SetActive(_info.batch == 0);
           pillageBtn2.SetActive(_info.batch == 1);
       }

	   /// <summary>
	   /// The TweenPosition on mBg first moves it from 0 to -50 in 0.2 s, then a one-shot handler
	   /// sends it to 700 in 0.3 s, and the callback runs only after that second leg, about 0.5 s
	   /// after the call. onFinished is cleared before each leg so handlers from earlier legs do
	   /// not fire.
	   /// </summary>
	   void showOutMovie(Action callback = null)
	   {
		   mBg.transform.localPosition = new Vector3(0, 0, 0);
		   TweenPosition tp = MovieUtils.getComponent<TweenPosition>(mBg);
		   tp.delay = 0;
		   tp.duration = 0.2f;
		   tp.from = new Vector3(0, 0, 0);
		   tp.to = new Vector3(-50, 0, 0);
		   tp.ResetToBeginning();
		   tp.PlayForward();
		   tp.onFinished.Clear();
		   EventDelegate.Add(tp.onFinished, () =>
		   {
			   tp.delay = 0;
			   tp.duration = 0.3f;
			   tp.from = new Vector3(-50, 0, 0);
			   tp.to = new Vector3(700, 0, 0);
			   tp.ResetToBeginning();
			   tp.PlayForward();
			   tp.onFinished.Clear();
			   if (callback != null)
			   {
				   EventDelegate.Add(tp.onFinished, () =>
				   {
					   callback();
				   }, true);
			   }

		   }, true);
	   }

	   /// <summary>
	   /// Starts mBg off to the left at -700, overshoots to 50 in 0.3 s, then settles back to 0 in
	   /// 0.2 s. Setting localPosition before the tween keeps the first frame at the start point.
	   /// </summary>
	   void showInMovie()
	   {
		   mBg.transform.localPosition = new Vector3(-700, 0, 0);
		   TweenPosition tp = MovieUtils.getComponent<TweenPosition>(mBg);
		   tp.delay = 0;
		   tp.duration = 0.3f;
		   tp.from = new Vector3(-700, 0, 0);
		   tp.to = new Vector3(50, 0, 0);
		   tp.ResetToBeginning();
		   tp.PlayForward();
		   tp.onFinished.Clear();
		   EventDelegate.Add(tp.onFinished, () =>
		   {
			   tp.delay = 0;
			   tp.duration = 0.2f;
			   tp.from = new Vector3(50, 0, 0);
			   tp.to = new Vector3(0, 0, 0);
			   tp.ResetToBeginning();
			   tp.PlayForward();
		   }, true);
	   }
    }
