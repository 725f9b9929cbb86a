/*
 * Renders one chat message row. show fills the avatar, the decorated sender name, the zone and
 * king badges, the league position and the message text. A click on the row opens the shared
 * ChatMenu for messages from other players. Messages whose uid is "sys" are drawn as system
 * notices with a fixed avatar, highlighted background and localized sender name.
 */
using UnityEngine;
using LitJson;

public class ChatScrollItem : BaseMonoBehaviour
{
    public ChatData.Msg _info;
    public GameObject emotion;
    public GameObject redBg;
    public UISprite posBg;
    public UISprite headSign;
    public UISprite kingSign;
    public BaseAvatar avatar;
    public UILabel nameTxt;
    public UILabel msgTxt;
    public UILabel posTxt;
    public UILabel headTxt;

    /// <summary>
    /// Set by show; onClick relies on show having run first.
    /// </summary>
    private ChatMenu _menu;

    public void Awake()
    {
        UIEventListener.Get(gameObject).onClick = onClick;
        headSign.gameObject.SetActive(false);
        kingSign.gameObject.SetActive(false);
    }

      /// <summary>
      /// 鼠标按压事件
      /// </summary>
      void OnClick()
      {
          // Prints any URL under the last touch position in the message text.
          if (msgTxt != null)
          {
              string url = msgTxt.GetUrlAtPosition(UICamera.lastWorldPosition);
              if (!string.IsNullOrEmpty(url))
              {
                  print(url);
              }
          }
      }


      void onClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        if (go == gameObject)
        {
            // Own messages open no menu.
            if (_info.uid == Data.role.uid) { return;}
            _menu.show(this);
        }
    }

    public void show(ChatData.Msg info, bool self, ChatMenu menu)
    {
        _info = info;
        _menu = menu;
        msgTxt.maxWidth = 435;
        msgTxt.color = Color.white;
        // Player text is escaped so it cannot inject NGUI markup; system messages keep theirs.
        // Either way the body is wrapped in a fixed colour tag.
        string msgBody = info.uid != "sys" ? NGUITools.EscapeSymbols(info.msg) : info.msg;
        msgTxt.text = "[383838]" + msgBody + "[-]";
        // Zone 0 hides both the badge and its number.
        headSign.gameObject.SetActive(info.zone != 0);
        headSign.spriteName = getIconStr(info.zone);
        headTxt.text = "" + info.zone;
        headTxt.gameObject.SetActive(info.zone != 0);
        kingSign.gameObject.SetActive(info.king == 1);

        if (info.uid != "sys")
        {
            avatar.show(info.mod);

            string name;

            if (!string.IsNullOrEmpty(info.short_name))
            {
                // Sets the message's own alias to empty when null, so the concatenation below
                // never holds null.
                if (string.IsNullOrEmpty(info.alias))
                    info.alias = string.Empty;
                if (!string.IsNullOrEmpty(info.uname))
                {
                    // Builds alias, then the short name in brackets, then uname between stars,
                    // then the name, all coloured by quality.
                    name = HeroConstants.getHeroName(info.alias + "[" + info.short_name + "]☆" + info.uname + "☆" + info.name, info.quality);
                }
                else
                {
                    name = HeroConstants.getHeroName(info.alias + "[" + info.short_name + "]" + info.name, info.quality);
                }
            }
            else
            {
                if (!string.IsNullOrEmpty(info.uname))
                {
                    name = HeroConstants.getHeroName("☆" + info.uname + "☆" + info.name, info.quality);
                }
                else
                {
                    name = HeroConstants.getHeroName(info.name, info.quality);
                }
            }

            //私聊时改变获取的信息
            if (info.type == 3)
            {
                // Private rows replace that name. If the local player is the recipient, the
                // sender's name plus a localized suffix is shown; otherwise the recipient's name
                // inside a localized format.
                if (info.touid == Data.role.uid)
                {
                    if (!string.IsNullOrEmpty(info.short_name))
                    {
                        name = HeroConstants.getHeroName("[" + info.short_name + "]" + info.name, info.quality);
                    }
                    else
                    {
                        name = HeroConstants.getHeroName(info.name, info.quality);
                    }
                    name += Manager.Language.GetString("ChatScrollItem.nameTxt.1");
                }
                else
                {
                    if (!string.IsNullOrEmpty(info.short_name))
                    {
                        //玩家信息
                        name = HeroConstants.getHeroName("[" + info.short_name + "]" + info.toname, info.toquality);
                    }
                    else
                    {
                        name = HeroConstants.getHeroName(info.toname, info.toquality);
                    }
                    name = string.Format(Manager.Language.GetString("ChatScrollItem.nameTxt.2"), name);
                }
            }
            nameTxt.text = name;
            // Position 0 hides the badge. Otherwise the sprite is "<position>icon" and the name
            // colour uses quality 8 - position, so position 1 gives quality 7.
            posBg.spriteName = info.position + "icon";
            posBg.gameObject.SetActive(info.position != 0);
            if (info.position != 0)
            {
                league_position pos = (league_position)Cache.LeaguePositionList["" + info.position];
                posTxt.text = HeroConstants.getHeroName(pos.name, 8 - info.position);
            }
            // The highlighted background marks the local player's own messages.
            redBg.gameObject.SetActive(self);
        }
        else
        {
            avatar.show("saber");
            msgTxt.color = Color.white;
            // System rows always show the background, tinted yellow.
            redBg.gameObject.SetActive(true);
            UISprite redBgSprite = redBg.GetComponent<UISprite>();
            redBgSprite.color = Color.yellow;
            nameTxt.text = ItemConstants.getColorNameByQuality(Manager.Language.GetString("ChatScrollItem.nameTxt.3"), 7); ;
            posBg.gameObject.SetActive(false);
        }
    }

    private string getIconStr(int value)
    {
        // Maps a zone to a badge: 10 gives icon1 and 9 gives icon2, 7–8 give icon3, and 4–6 give
        // icon4. Anything else, such as 3 or 11, gives icon5.
        if (value == 10)
        {
            return "icon1";
        }
        else if (value == 9)
        {
            return "icon2";
        }
        else if (value >= 7 && value <= 8)
        {
            return "icon3";
        }
        else if (value >= 4 && value <= 6)
        {
            return "icon4";
        }
        return "icon5";
    }

}
