/*
 * Rebuilds the quest list each time the panel is enabled, from the values of Data.quest.questList
 * sorted with QuestCompare. During the game guide, the first row's claim button is bound to a
 * guide step. That row is remembered so OnDisable can unbind it.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
  
 public class QuestPanel : BaseMonoBehaviour
 {
	public QuestScrollView list;

	private QuestScrollItem guideItem;

	void Awake()
	{
	}

	public void OnEnable()
	{
		if (Socket)
		{
			show ();
		}
	}
	
	public void OnDisable()
	{
		
		if (Socket && guideItem != null)
		{
			main.gameGuide.unbind (guideItem.awardBtn);
			guideItem = null;
		}
	}

	public void Start()
	{
	}
	
	public void addQuestItems()
	{
		list.removeItems();
		Hashtable h = Data.quest.questList;
		ArrayList v = new ArrayList (h.Values);
		v.Sort (new QuestCompare ());
		for (int i = 0; i < v.Count; i++) {

			QuestScrollItem item = list.addItem((QuestData.QuestInfo)v[i]);
            if (main.gameGuide.isGuide && i == 0)
            {
				guideItem = item;
                main.gameGuide.bind(guideItem.awardBtn, 16002);
            }
		}

		
		list.Reposition ();
	}
	
	public void show()
	{
		addQuestItems ();
	}

	internal class QuestCompare:IComparer
	{
		
		public int Compare(object x, object y)
		{
			QuestData.QuestInfo q1 = (QuestData.QuestInfo)x;
			QuestData.QuestInfo q2 = (QuestData.QuestInfo)y;
			int index = q1.info.show_id - q2.info.show_id;
			// Higher state sorts first, and within one state, lower show_id sorts first. Example:
			// state 1 with show_id 5 against state 0 with show_id 3 gives -100000 + 2 = -99998, so
			// the first quest leads. State decides only while show_id gaps stay under 100000.
			return (q2.state - q1.state) * 100000 + index;
		}
	}
 }
