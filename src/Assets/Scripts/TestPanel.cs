/*
 * Runs a looping attack demo on four avatars. Awake stores each avatar under a key from 1 to 4,
 * with its starting local position. Each click on the test button starts avatar1 attacking a
 * random other avatar; it then returns to its slot and repeats. OnEnable also prints one lookup in
 * a map byte grid loaded from local storage.
 */
using UnityEngine;
using System;
using System.Collections;

public class TestPanel : BaseMonoBehaviour {

	public GameObject testBtn;
	public SuperAvatar avatar1,avatar2,avatar3,avatar4;
	/// <summary>
	/// Both tables use keys 1 to 4. The positions are taken once in Awake, so later movement does
	/// not change them.
	/// </summary>
	Hashtable posList;
	Hashtable avatarList;
	const float gapW = 48f;
	const float gapH = 48f;
	byte[] mapBytes;
	public void Awake(){
		Time.timeScale = 1;
		UIEventListener.Get(testBtn).onClick = onClick;
			mapBytes = Res.LoadMapFromLocal()	;
		posList = new Hashtable ();
		avatarList = new Hashtable ();
		SuperAvatar[] avatars = {avatar1, avatar2, avatar3, avatar4};
		for (int i = 0; i < avatars.Length; i++) {
			avatarList [i + 1] = avatars [i];
			posList [i + 1] = avatars [i].transform.localPosition;
		}
	}

	int[] titleArr = null;
	public void OnEnable(){
		getCountStr(29);
		searchMap (510, 508);
	}

	/// <summary>
	/// Finds which group the 1-based count falls in by adding up the titleArr sizes, which total
	/// 60. It returns the group's letter, starting at 'a', followed by the 0-based offset inside
	/// the group. For example, 29 passes 10, 18 and 26 and stops at 34 with i=3, giving 'd' and
	/// 29-26-1=2, so "d2". Counts above 60 fall through to "a0".
	/// </summary>
	string getCountStr(int count){
		if (titleArr == null) {
			titleArr = new int[9];
			titleArr [0] = 10;
			titleArr [1] = 8;
			titleArr [2] = 8;
			titleArr [3] = 8;
			titleArr [4] = 5;
			titleArr [5] = 5;
			titleArr [6] = 5;
			titleArr [7] = 8;
			titleArr [8] = 3;
		}

		int rect = 0;
		for (int i = 0; i < titleArr.Length; i++) {
			rect += titleArr [i];
			if (count <= rect) {
				char temp = Convert.ToChar (97+i);
				string str = temp + (count - (rect-titleArr [i])-1).ToString();
				print ("count->" + count + "  rStr->" + str);
				return str;
			}
		}

		return ("a"+0);
	}

	/// <summary>
	/// Reads a 1000 by 1000 grid stored row by row on posX, so (510, 508) reads index 510508.
	/// Coordinates outside 0..999 return 10 without touching the array.
	/// </summary>
	int searchMap(int posX,int posY){
		if (posX < 0 || posY < 0 || posX >= 1000 || posY >= 1000) {
			return 10;
		}

		byte info= mapBytes [posX * 1000 + posY];
		print (info);

		return info;
	}


	void onClick(GameObject go){
		SoundUtils.PlaySFX (SoundUtils.effect.click);
		if (go == testBtn) {
			testAttack (avatar1);
		} 
	}

	void testAttack(SuperAvatar hero){
		// Integer Random.Range excludes the upper bound, so the target is avatar 2, 3 or 4, never
		// the attacker in slot 1.
		int count = UnityEngine.Random.Range (2, 5);
		// Each step starts in the previous step's completion callback. After jumping home and
		// waiting 0.5s the method calls itself, so once started the loop never ends.
		hero.showMoveTo (getFontPos (getPos (1), getPos (count)), ()=>{
			hero.showHeadAttack (()=>{
				SuperAvatar attacked = (SuperAvatar)avatarList[count];
				attacked.UnderAttack();
				hero.showJumpTo(getPos(1),()=>{
					MovieUtils.delayCall(this.gameObject,0.5f, ()=>{
						testAttack(hero);
					});
				});
			});
		},3f);
	}

	/// <summary>
	/// Returns the point gapW short of pos on the side facing from, at the same y. For example,
	/// from x=0 and pos x=200 give x=152.
	/// </summary>
	Vector3 getFontPos(Vector3 from,Vector3 pos){
		Vector3 result;
		if (from.x > pos.x) {
			result = new Vector3 (pos.x+gapW, pos.y);
		} else {
			result = new Vector3 (pos.x-gapW, pos.y);
		}

		return result;
	}

	Vector3 getPos(int count){
		return (Vector3)posList [count];
	}
}
