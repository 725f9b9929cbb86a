/*
 * Holds the language and settings files and the login info, and passes login, payment, exit and
 * analytics reports on to the channel SDK object. login stores the channel and name in loginMsg
 * before it calls back, so SendLogin has to come after a successful login. A failed payment only
 * shows a tip, and a successful one is left to the server to report.
 */
using System;
using System.Collections.Generic;
using LitJson;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// 游戏管理: 语言、游戏设置、登录信息与渠道 SDK
/// </summary>
public class GameManager : UnitySingleton<GameManager> {
    /// <summary>
    /// 性别(统计用)
    /// </summary>
    public enum Gender {
        reyun_m,
        reyun_f,
        reyun_o
    }

    public IniFile Language;
    public IniFile GameSetting;
    public LoginMsg loginMsg;

    /// <summary>
    /// 渠道商品的价格
    /// </summary>
    public JsonData productInfo;

    public void initSDK(Action<bool> callBack) {
        BralezaSDK.instance.init(callBack);
    }

    /// <summary>
    /// 渠道登录, 回调渠道与用户名
    /// </summary>
    public void login(string userName, Action<string, string> callBack) {
        BralezaSDK.instance.login(userName, (channel, name) => {
            // loginMsg is replaced on every successful login callback.
            loginMsg = new LoginMsg() { userName = name, channel = channel };
            callBack(channel, name);
        });
    }

    public void logout() {
        BralezaSDK.instance.logout();
        SceneManager.LoadScene("Login");
    }

    /// <summary>
    /// 渠道支付, 结果由服务器通知
    /// </summary>
    public void pay(float price, string name, string extra, string productId, object info) {
        BralezaSDK.instance.pay(productId, extra, paid => {
            if (!paid) {
                Tip.show(Language.GetString("GameManager.payFail"));
            }
        });
    }

    public void productInfoBack(string json) {
        // Keeps only the "data" node of the reply.
        productInfo = JsonMapper.ToObject(json)["data"];
    }

    public void setExtData(Dictionary<string, string> data) {
        BralezaSDK.instance.report("ExtData", data);
    }

    public void SendClientState(string state) {
        BralezaSDK.instance.report("ClientState." + state);
    }

    public void SendLogin() {
        // Reads loginMsg, which is set only by the login callback above.
        BralezaSDK.instance.report("Login", new Dictionary<string, string> { { "userName", loginMsg.userName } });
    }

    public void Game_Login(string uid, Gender gender, string age, string serverId, int level, string roleName) {
        BralezaSDK.instance.report("GameLogin", new Dictionary<string, string> {
            { "uid", uid }, { "gender", gender.ToString() }, { "age", age }, { "serverId", serverId }, { "level", level.ToString() }, { "roleName", roleName }
        });
    }

    /// <summary>
    /// 确认后退出游戏
    /// </summary>
    public void exit() {
        // Quits through the SDK only when the player confirms. Cancelling does nothing.
        Dialog.show(Language.GetString("DialogDefaultTitle"), Language.GetString("GameManager.exit"), yes => {
            if (yes) {
                BralezaSDK.instance.quitGame();
            }
        });
    }
}
