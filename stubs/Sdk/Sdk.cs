// Stand-in for the platform SDKs (BralezaSDK, HoolaiSDK): the channel's sign-in, billing and app services are
// not rebuilt. Init succeeds, login signs in the name typed, pay answers unpaid, quitting ends the player.
using System;
using System.Collections.Generic;
using UnityEngine;

public class BralezaSDK
{
    public static readonly BralezaSDK instance = new BralezaSDK();

    /// <summary>Signed in to the channel.</summary>
    public static bool isLogin;

    /// <summary>What a payment answers: unpaid. Only a test's own call sets it otherwise.</summary>
    public static bool paid;

    public void init(Action<bool> callback) { callback(true); }

    public string getChannel() { return "standin"; }

    public void login(string userName, Action<string, string> callback)
    {
        isLogin = true;
        callback(getChannel(), userName);
    }

    public void logout() { isLogin = false; }

    public void pay(string productId, string extra, Action<bool> callback) { callback(paid); }

    public void shortTermPay(string extra) { Debug.Log("shortTermPay " + extra + ": unpaid"); }

    public void quitGame() { Application.Quit(); }

    /// <summary>What the game reports to the channel (client states, logins, role info): logged only.</summary>
    public void report(string eventName, IDictionary<string, string> data = null)
    {
        Debug.Log("SDK report " + eventName + (data == null ? "" : " " + string.Join(",", data)));
    }
}

public class HoolaiSDK
{
    /// <summary>Signed in to the Hoolai account; the stand-in signs in through BralezaSDK only.</summary>
    public static bool isLogin { get { return BralezaSDK.isLogin; } }
}
