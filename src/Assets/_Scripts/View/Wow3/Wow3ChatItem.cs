/*
 * One row in the world-war chat list. show stores the message and menu, then takes one of two
 * paths. A system row gets a fixed avatar, a yellow background and a localized name. A player row
 * gets a name line built from server, city, alliance and role, plus an optional rank badge.
 * Clicking the row opens the shared menu for other players' messages; a link in the text either
 * asks the chat panel to show a position or requests a battle report.
 */
using com.belvaza;
using LitJson;
using System;
using Valbero.Modules.Sockets;
using UnityEngine;

using Translate;
using static WorldWarChatData;
using static Tips;
public class Wow3ChatItem : BaseMonoBehaviour
{
    public GameObject emotion;
     
    public GameObject redBg;
    public UISprite posBg;

    public BaseAvatar avatar;
    public UILabel nameTxt;
    public UILabel msgTxt;
    public UILabel posTxt;
    public UILabel headTxt;
    public WorldWarChatMsg _info;
    Wow3ChatMenuPanel _menu;
    public Wow3ChatPanel wow3ChatPanel;


    public void Awake()
    {
        UIEventListener.Get(gameObject).onClick = onClick;
    }

    private void OnClick()
    {
        if (msgTxt != null)
        {

            string url = msgTxt.GetUrlAtPosition(UICamera.lastWorldPosition);
            // A link containing a comma is treated as a position and takes priority over the colon
            // case. Otherwise "x:42" splits on colons and 42 is sent as the report id.
            if (!string.IsNullOrEmpty(url) && url.Contains(","))
            {
                wow3ChatPanel.showPos(url);
            }
            else if (!string.IsNullOrEmpty(url) && url.Contains(":"))
            {
                //拆分
                string[] temp = url.Split(new char[] { ':' });
                JsonData js = new JsonData();
                js["id"] = Convert.ToInt32(temp[1]);
                Socket.Send(CMD.WorldWar_viewReport, js);

            }
        }
    }

    private void onClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
         
       
        // _menu is only set by show, and the player's own messages open no menu.
        if (go == gameObject && _info.uid!=Data.role.uid)
        {
            _menu.show(this);
        }
    }
    public void show(WorldWarChatMsg info, bool self,Wow3ChatMenuPanel menu)
    {
        _info = info;
        _menu = menu;
        msgTxt.maxWidth = 435;
        msgTxt.color = Color.white;
        msgTxt.text = "[383838]" + info.text + "[-]";

        if(info.uid!="sys")
        {
        avatar.show(info.mod);
	    string str = string.Empty;
        // Example: server s1, a city found in the cache as X and an empty alliance give s1.[X][the
        // Wow3Chat.zaiye text], followed by the coloured role name.
        str += !string.IsNullOrEmpty(info.server) ? info.server + "." : string.Empty;
        if (!string.IsNullOrEmpty(info.city.ToString()))
        {
            wow_city_map cityInfo = (wow_city_map)Cache.WowCityMapList[info.city];
            if (cityInfo == null)
            {
                str += "[city]";
            }
            else
            {
                str = str + "[" + cityInfo.name + "]";
            }
        }

        str = string.IsNullOrEmpty(info.alliance) ? str + "[" + Manager.Language.GetString("Wow3Chat.zaiye") + "]" : str + "[" + info.alliance + "]";


        str = str + "[EEC855]" + info.role_name + "[-]";
        nameTxt.text = str;

        posBg.gameObject.SetActive(info.pos != 0);
        posTxt.gameObject.SetActive(info.pos != 0);
        if (info.pos != 0)
        {

            // Ranks 1 to 3 have their own badge sprite and colour, while any higher rank reuses
            // the rank-2 sprite and gets a fourth colour. The rank name always comes from the
            // power cache keyed by rank.
            posBg.spriteName = info.pos <= 3 ? info.pos + "icon" : "2icon";
            wow_alliance_power powerInfo = (wow_alliance_power)Cache.WowAlliancePowerList[info.pos];
                posTxt.text = string.Format("[{0}]{1}[-]",info.pos==1?"F13B59FF":info.pos==2?"CC7A51FF":info.pos==3?"5CD4E9FF":"DC00FFFF",powerInfo.name);
        }

        redBg.gameObject.SetActive(self);
        }
        else
        {
            avatar.show("saber");
            msgTxt.color = Color.white;
            
            redBg.gameObject.SetActive(true);
            UISprite sp = redBg.GetComponent<UISprite>();
            sp.color = Color.yellow;
            nameTxt.text = ItemConstants.getColorNameByQuality(Manager.Language.GetString("ChatScrollItem.nameTxt.3"), 7);
            posBg.gameObject.SetActive(false);
        }
    }
 
}
