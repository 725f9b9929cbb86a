/*
 * Panel with four fixed server entries. Awake connects each entry to a click handler that only
 * plays the click sound. show() stores the channel and user names, activates the panel and hides
 * debugObj.
 */
using System.Net.Sockets;
using UnityEngine;

public class BgServerListPanel : BaseMonoBehaviour
    {
        public GameObject BgserverItem1;
        public GameObject BgserverItem2;
        public GameObject BgserverItem3;
        public GameObject BgserverItem4;

        public LoginMain loginMain;

        private string _channelName;
        private string _userNameStr;

        private string channelName;
        private string userNameStr;
        public GameObject debugObj;
        private ServerInfo bginfo;
        public ServerSelectPanel serverSelect;
        public UILabel tipTxt;

        // Use this for initialization
        void Awake()
        {
     

            UIEventListener.Get(BgserverItem1).onClick = onClick;
            UIEventListener.Get(BgserverItem2).onClick = onClick;
            UIEventListener.Get(BgserverItem3).onClick = onClick;
            UIEventListener.Get(BgserverItem4).onClick = onClick;


        }

        private void onClick(GameObject go)
        {
            SoundUtils.PlaySFX(SoundUtils.effect.click);
        }


        public void show(string _channelName, string _userNameStr)
        {
            // The parameters shadow the underscore-prefixed fields, so the values go into
            // channelName and userNameStr; _channelName and _userNameStr stay untouched.
            channelName = _channelName;
            userNameStr = _userNameStr;
            this.gameObject.SetActive(true);
            debugObj.SetActive(false);
        }


    }
