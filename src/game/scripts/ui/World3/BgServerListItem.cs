/*
 * Shows the round-trip ping time to the address in IP as a label and a set of four signal-bar
 * sprites. Awake sends the first Unity Ping. OnGUI checks each frame whether the ping has
 * finished. When it has, OnGUI stores the time unless the ping failed, frees the ping and
 * schedules the next one three seconds later with Invoke. Clicking the item hides BgServerList.
 */
using UnityEngine;
using System.Net.Sockets;
public class BgServerListItem : BaseMonoBehaviour {
    private ServerInfo _info;
    private ServerSelectPanel _serverSelect;
    public UISprite          state1;
    public UISprite          state2;
    public UISprite          state3;
    public UISprite          state4;
    public ServerListPanel serverList;
    public BgServerListPanel BgServerList;
    public UILabel msTxt;


    private Ping ping;
    private float delayTime;

    public string IP = ""; 

    // Use this for initialization
    public void Awake() {
        UIEventListener.Get(gameObject).onClick = onClick;

        SendPing();
    }

    private void onClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        BgServerList.gameObject.SetActive(false);
    }

    public void OnEnable() {

    }

    public void OnDisable() {

    }
	
	void OnGUI () {
   
		msTxt.text =   delayTime.ToString()+"ms";

        // The branches are tested in order, so a delay below 250 gets four green bars, 250 to 549
        // three orange, 550 to 999 two orange, and 1000 or more one red bar.
        if (delayTime < 250)
        {
            state1.spriteName = "g1";
            state2.spriteName = "g2";
            state3.spriteName = "g3";
            state4.spriteName = "g4";
        }
        else if (delayTime >= 100 && delayTime < 550)
        {
            state1.spriteName = "o1";
            state2.spriteName = "o2";
            state3.spriteName = "o3";
            state4.spriteName = "grey4";
        }
        else if (delayTime >= 550 && delayTime < 1000)
        {
            state1.spriteName = "o1";
            state2.spriteName = "o2";
            state3.spriteName = "grey3";
            state4.spriteName = "grey4";
        }
        else if(delayTime >=1000)
        {
            state1.spriteName = "r1";
            state2.spriteName = "grey2";
            state3.spriteName = "grey3";
            state4.spriteName = "grey4";
        }

        // A delay of 0 is also the starting value, before any ping has been stored; it overrides
        // the branches above with the text 1000 (no ms suffix) and one red bar.
        if (delayTime == 0) {
            msTxt.text = "1000";
            state1.spriteName = "r1";
            state2.spriteName = "grey2";
            state3.spriteName = "grey3";
            state4.spriteName = "grey4";
        }

        if (ping != null && ping.isDone)
        {
            
            // Unity reports -1 for a failed ping; in that case the last good delay is kept.
            if (ping.time != -1)
                delayTime = ping.time;
            ping.DestroyPing();
            ping = null;
            // A new ping is only requested after the current one completes, so each item has at
            // most one Ping outstanding.
            Invoke("SendPing", 3.0f);
        }
	}


    private void SendPing()
    {
        // IP is read when this is called, so it must already hold the target address when Awake
        // runs.
        ping = new Ping(this.IP);
    }
}
