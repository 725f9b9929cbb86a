/*
 * Fills the city view with wandering avatars. On enable it asks the server for online friends and,
 * the first time only, loads the localized name halves used for random names. The reply creates
 * one CityAvatar per online friend, tops the crowd up to 40 with random-named filler avatars, and
 * starts a one-second timer. Each tick makes one random avatar emote, pace, jump, spin or look
 * around. OnDisable destroys and clears heroList, so every enable rebuilds the crowd from a fresh
 * reply, and btn3 opens the activity panel.
 */
using UnityEngine;
using System;
using System.Collections;
using LitJson;

public class CityPanel : BaseMonoBehaviour
{
    public GameObject heroPrefab;
    public UIButton btn3;
    private const float topY = 65;
    private const float downY = -170;

    /// <summary>
    /// CityAvatar of each spawned avatar in creation order; its count sets each new avatar's grid
    /// slot and depth offset in creatHeros.
    /// </summary>
    private ArrayList heroList;

    /// <summary>
    /// Built once and kept across enables; getRandomName joins one entry from each of the two
    /// lists.
    /// </summary>
    private ArrayList nameFirst;
    private ArrayList nameSecond;

    public void Awake()
    {
        UIEventListener.Get(btn3.gameObject).onClick = onClick;

        heroList = new ArrayList();
    }

    public void OnEnable()
    {
        if (Socket)
        {
            Socket.Send(CMD.Friend_online); Socket.addCallBack(CMD.Friend_online, onOnlineBack);

            if (nameFirst == null)
            {
                nameFirst = new ArrayList();
                nameSecond = new ArrayList();

                // The localized string is a comma-separated list, so "A,B" yields entries A and B.
                string[] cutStr1 = StringUtil.Split(Manager.Language.GetString("CreateRole.nameFirst"), ",");
                int L = cutStr1.Length;  
                for (int i = 0; i < L; i++)  
                {  
                    nameFirst.Add(cutStr1[i]);  
                }

                string[] cutStr2 = StringUtil.Split(Manager.Language.GetString("CreateRole.nameSecond"), ",");
                L = cutStr2.Length;  
                for (int i = 0; i < L; i++)  
                {  
                    nameSecond.Add(cutStr2[i]);  
                }
            }
        }
    }

    public void OnDisable()
    {
        if (Socket)
        {
            Socket.removeCallBack(CMD.Friend_online, onOnlineBack);

            if (heroList == null)
            {
                return;
            }
            // Destroying the avatars here means the next Friend_online reply starts placing from
            // index 0 again.
            for (int i = 0; i < heroList.Count; i++)
            {
                CityAvatar selfHero = (CityAvatar)heroList[i];
                GameObject.Destroy(selfHero.gameObject);
            }

            heroList.Clear();

            // Stops the showRun timer; like the rest of this block it only runs when Socket is
            // set.
            CancelInvoke();
        }
    }

    private string getRandomName()
    {
        // Random.Range with int bounds excludes the upper one, so each index stays within its
        // list; both lists need at least one entry.
        string name = ((string)nameFirst[UnityEngine.Random.Range(0,nameFirst.Count)])+((string)nameSecond[UnityEngine.Random.Range(0,nameSecond.Count)]);
        return name;
    }

    private void onOnlineBack(JsonData msg)
    {
        // Real online friends are placed first, so they take the lowest indices and grid slots.
        Data.firend.initOnline(msg["data"]["online"]);

        int L = Data.firend.onlineList.Count;

        for (int i = 0; i < L; i++)
        {
            FirendData.Online oInfo = (FirendData.Online)Data.firend.onlineList[i];
            creatHeros(oInfo);
        }

        // Tops the crowd up to 40: with 12 friends, 28 filler avatars are added, and with 40 or
        // more, none.
        if (heroList.Count < 40)
        {
            L = 40 - heroList.Count;
            for (int i = 0; i < L; i++)
            {
                FirendData.Online oInfo = new FirendData.Online();

                oInfo.role_name = getRandomName();
                // Random.Range(1, 5) gives head1 through head4.
                oInfo.mod = "head" + UnityEngine.Random.Range(1, 5);
                creatHeros(oInfo);
            }
        }

        
        // Cancelling first keeps a repeated reply from starting a second showRun timer.
        CancelInvoke();
        InvokeRepeating("showRun", 1f, 1f); 
    }

    private void showRun()
    {
        // Any avatar may be picked; one already showing a talk bubble is left alone for this tick.
        int index = UnityEngine.Random.Range(0, heroList.Count);

        CityAvatar tempS = (CityAvatar)heroList[index];

        if (tempS.talkBg.gameObject.activeSelf) {
            return;
        }

        // num runs 0 to 99: 81 to 99 emote, 61 to 80 pace, 41 to 60 jump, 11 to 40 spin, 1 to 10
        // look around, and 0 does nothing.
        int num = UnityEngine.Random.Range(0, 100);

        if (num > 80)
        {
            tempS.showRandomEmotion();
        }
        else if (num > 60)
        {
            float moveLen = UnityEngine.Random.Range(-150, 150);
            tempS.lookLeftAndRight(null, 2, 0.7f);
            // The return leg is computed from the position reached after the first move, so the
            // avatar ends back at its starting x.
            tempS.showMoveTo(new Vector2(tempS.transform.localPosition.x + moveLen, tempS.transform.localPosition.y), delegate
            {
                tempS.showMoveTo(new Vector2(tempS.transform.localPosition.x - moveLen, tempS.transform.localPosition.y), null, 0.5f);
            }, 0.5f);
        }    
        else if (num > 40)
        {
            tempS.showJump(new Vector2(0, 0), new Vector2(0, 0));
        }
        else if (num > 10)
        {
            tempS.showRound(360f);
            
        }
        else if (num > 0)
        {
            tempS.lookLeftAndRight(null, 2, 0.7f);
        } 
    }

    private void creatHeros(FirendData.Online oInfo)
    {
        GameObject heroTemp = NGUITools.AddChild(this.gameObject, heroPrefab);

        // Read before the avatar is added, so the first avatar gets index 0.
        int index = heroList.Count;

        // For index 7 the column is 7 % 6 = 1 and the row is 7 / 5 - 1 = 0, giving x = 90 + ranX -
        // 220 and y = ranY; index 0 sits on row -1, at y = 23.5 + ranY.
        int row = index % 6;
        int line = index / 5 - 1;

        float widthW = 235;
        float heightH = 90;

        // 235 / 10 = 23.5 units between rows.
        float randomHeight = widthW / 10;

        if (heroTemp != null)
        {
            heroTemp.SetActive(true);

            float ranX = UnityEngine.Random.Range(-50, 50);
            float ranY = UnityEngine.Random.Range(-10, 10);

            heroTemp.transform.localPosition = new Vector3(row * heightH + ranX - 220, line * -randomHeight + ranY);

            CityAvatar sacc = heroTemp.GetComponent<CityAvatar>();

            if (sacc)
            {
                // Depths grow with index so later avatars draw over earlier ones, and the talk
                // text is pushed above its bubble.
                sacc.model.depth += index;
                sacc.shadow.depth += index;
                sacc.talkBg.depth += (index+5);
                sacc.talkTxt.depth = sacc.talkBg.depth + index + 5;
                sacc.nameTxt.depth += index;
                sacc.show(oInfo.mod);
                sacc.changeState = BaseAvatar.Action.stand;
                sacc.changeDirect = (BaseAvatar.Direct)(UnityEngine.Random.Range(100, 0) >= 50 ? 1 : 0);

                // A non-empty short_name is shown in brackets before the role name.
                if (oInfo.short_name != null && oInfo.short_name != "")
                {
                    sacc.nameTxt.text = "["+oInfo.short_name+"]" + oInfo.role_name;
                }
                else
                {
                    sacc.nameTxt.text = oInfo.role_name;
                }

                // Only prefabs carrying a CityAvatar join heroList, and only those are picked by
                // showRun or destroyed in OnDisable.
                heroList.Add(sacc);

                // Avatars with a non-empty main value may open with a talk bubble built from it.
                if (oInfo.main != null && oInfo.main != "")
                {
                    if (UnityEngine.Random.Range(100, 0) >= 80)
                    {
                        sacc.showTalkMsg(string.Format(Manager.Language.GetString("CityPanel.temp"), oInfo.main));
                    }
                }
            }
        }
    }

    private void onClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        // btn3 is the only button wired to this handler.
        if (go == btn3.gameObject)
        {
            main.showActivityPanel(true);
        }
    }
}
