/*
 * Opens each social feature from the index and plays it against canned answers: mail, a hero
 * card's board and skills, share, chat, friends, friend fight, head picture and knights. Each test
 * logs in through IndexTests.LoginToIndex with a scenario, taps and types through Play, and checks
 * labels, tip labels under TipsManager and the requests the server recorded, in order. Play.Find
 * follows the last active child of each name, so paths through repeated itemObject(Clone) rows
 * reach the last row; tests that need the first row take it by index. server.Push sends a message
 * the game did not ask for.
 */
using Xunit;

/// <summary>Mail, board, share, chat, friends, friend fight and head picture, each opened from Index.</summary>
public class SocialTests
{
    /// <summary>
    /// One unread mail whose attachment, in type:sysid:count fields, shows as a count of 5.
    /// </summary>
    private const string Mail = "{\"id\": 1, \"title\": \"欢迎\", \"content\": \"送你体力药水\", \"time\": 1765000000, \"attachment\": \"3:1001:5\", \"state\": 0}";
    /// <summary>
    /// The single friend; a list of one shows as 1 of 50.
    /// </summary>
    private const string Friend = "{\"uid\": \"20001\", \"role_name\": \"路人甲\", \"mod\": \"head2\", \"cpi\": 3200, \"online\": 1, \"quality\": 3}";

    [Fact]
    public void J7MailListsOpensAndTheListFollowsTheServersDeletes()
    {
        // The fetch answer carries a pushed RoleEmail.delete of id 1, so the list empties only
        // through that push.
        GameServer server = IndexTests.LoginToIndex(5, "\"RoleEmail.getlist\": {\"list\": [" + Mail + "]}, " +
            "\"RoleEmail.fetch\": {\"data\": {}, \"push\": {\"RoleEmail.delete\": {\"delete\": [1]}}}");
        Play.Click("IndexMain/parent/IndexPanel/emailBtn");
        // The count follows the getlist answer's one mail.
        Assert.True(Play.Until(() => Play.Text("IndexMain/parent/EmailPanel/countTxt") == "邮件: 1"));
        // Opening the mail sends RoleEmail.read for it.
        Play.Click("IndexMain/parent/EmailPanel/list/grid/itemObject(Clone)/openBtn");
        Assert.Equal("送你体力药水", Play.Text("IndexMain/parent/EmailPanel/detailPanel/scrollView1/contentTxt"));
        Assert.Equal("x5", Play.Text("IndexMain/parent/EmailPanel/detailPanel/item1/countTxt"));
        // The ok button sends the fetch.
        Play.Click("IndexMain/parent/EmailPanel/detailPanel/okBtn");
        Assert.True(Play.Until(() => Play.Find("IndexMain/parent/EmailPanel/list/grid/itemObject(Clone)") == null));
        // Tapped with the list already empty; the batch request is still expected.
        Play.Click("IndexMain/parent/EmailPanel/onceBtn");
        Play.Wait(0.2f);
        // getlist comes first, then read on open, fetch on ok and batch on the once button.
        Assert.Equal(new[] { "RoleEmail.getlist", "RoleEmail.read {\"id\":1}", "RoleEmail.fetch {\"id\":1}", "RoleEmail.batch" }, server.Requests.FindAll(r => r.StartsWith("RoleEmail")));
        Assert.Empty(UnityEngine.Engine.Errors);
    }

    [Fact]
    public void J8TheBoardOfAHeroCardListsItsCommentsAndPostsATypedOneButNotAnEmptyOne()
    {
        // The bag holds card 4101; getTops gives one comment and getNews gives none.
        GameServer server = IndexTests.LoginToIndex(12, "\"RoleItem.list\": {\"list\": [{\"id\": 3, \"sysid\": \"4101\", \"num\": 1}]}, \"Comment.getCount\": {\"count\": 3}, " +
            "\"Comment.getTops\": {\"can\": 1, \"list\": [{\"id\": 11, \"uid\": \"20001\", \"role_name\": \"路人甲\", \"msg\": \"很帅\", \"like\": 5}]}, \"Comment.getNews\": {\"can\": 1, \"list\": []}");
        Play.Click("IndexMain/parent/IndexPanel/bagBtn");
        Assert.True(Play.Until(() => Play.Text("IndexMain/parent/Bag/detail/nameTxt") == "[E040FF]骑士艾伦卡[-]"));
        // The card panel's say button opens the board.
        Play.Click("IndexMain/parent/Bag/detail/detailBtn");
        Play.Click("IndexMain/parent/CardPanel/sayBtn");
        Assert.True(Play.Until(() => Play.Text("IndexMain/parent/BBSPanel/list2/item0/msgTxt") == "很帅"));
        // This second comment is not in the scenario.
        Assert.Equal("前期最好用的骑士!", Play.Text("IndexMain/parent/BBSPanel/list2/item1/msgTxt"));
        // Sending with the input still empty must not post; the single send asserted below proves
        // it.
        Play.Click("IndexMain/parent/BBSPanel/sendBtn");
        Play.Type("IndexMain/parent/BBSPanel/inputTxt", "艾伦真强");
        Play.Click("IndexMain/parent/BBSPanel/sendBtn");
        // After a post, the board asks for new comments of hero 101, the hero that the card's
        // requests name.
        Assert.True(Play.Until(() => server.Requests.Contains("Comment.getNews {\"heroid\":101}")));
        Assert.Single(server.Requests.FindAll(r => r.StartsWith("Comment.send")));
        Assert.Contains("Comment.send {\"heroid\":101,\"msg\":\"艾伦真强\"}", server.Requests);
        Assert.Empty(UnityEngine.Engine.Errors);
    }

    [Fact]
    public void J22AHeroCardShowsItsSkillWithTheFormulaWorkedOutAndItsCombination()
    {
        // No board answers except the count, because this test reads only the card.
        IndexTests.LoginToIndex(12, "\"RoleItem.list\": {\"list\": [{\"id\": 3, \"sysid\": \"4101\", \"num\": 1}]}, \"Comment.getCount\": {\"count\": 3}");
        Play.Click("IndexMain/parent/IndexPanel/bagBtn");
        Assert.True(Play.Until(() => Play.Text("IndexMain/parent/Bag/detail/nameTxt") == "[E040FF]骑士艾伦卡[-]"));
        Play.Click("IndexMain/parent/Bag/detail/detailBtn");
        Assert.True(Play.Until(() => Play.Text("IndexMain/parent/CardPanel/countTxt") == "评论 5"));
        // The damage figure is not in the scenario; the card's skill formula works it out.
        Assert.Equal("[e5e5e5]对前排敌人造成 310 点伤害[-]", Play.Text("IndexMain/parent/CardPanel/sroll/grid/skillItem(Clone)/skillDescTxt"));
        // The combination's effect line.
        Assert.Equal("攻击+5%", Play.Text("IndexMain/parent/CardPanel/comboScrollView/grid/itemObject(Clone)/effectTxt1"));
        Assert.Empty(UnityEngine.Engine.Errors);
    }

    [Fact]
    public void J9AShareRewardOpensLuckySharePanelWhichTheServersRewardCloses()
    {
        // One share task with a reward of 10 of item 1001 and no image.
        GameServer server = IndexTests.LoginToIndex(5, "\"ActShare.getinfo\": {\"image\": \"\", \"list\": [{\"id\": 1, \"name\": \"分享五星英雄\", \"res\": \"3:1001:10\", \"num\": \"1\", \"max\": \"1\", \"state\": 1, \"desc_1\": \"获得五星英雄后分享\"}]}");
        Play.Click("IndexMain/parent/IndexPanel/shareBtn");
        Assert.True(Play.Until(() => Play.Text("IndexMain/parent/SharePanel/list/grid/itemObject(Clone)/titleTxt") == "分享五星英雄"));
        Play.Click("IndexMain/parent/SharePanel/list/grid/itemObject(Clone)/getBtn");
        // The reward's count field.
        Assert.Equal("10", Play.Text("IndexMain/parent/LuckySharePanel/descTxt3/numTxt"));
        // Applying without a chosen picture only shows a tip.
        Play.Click("IndexMain/parent/LuckySharePanel/appBtn");
        Assert.Contains(TipsManager.Instance.GetComponentsInChildren<UILabel>(), l => l.text == "请先选择分享的图片");
        // The reward arrives unasked, and the panel closes on it.
        server.Push("ActShare.reward", "{\"id\": 1}");
        Assert.True(Play.Until(() => Play.Find("IndexMain/parent/LuckySharePanel") == null));
        Assert.Empty(UnityEngine.Engine.Errors);
    }

    [Fact]
    public void J10ChatShowsEachChannelSendsAndShowsTheServersMessageAndItsMenuAsksForAFriend()
    {
        // One logged message per channel, in list1 and list2; the send answer pushes a type 1
        // message back.
        GameServer server = IndexTests.LoginToIndex(5, "\"Chat.logs\": {\"list1\": [{\"type\": 1, \"uid\": \"20001\", \"name\": \"路人甲\", \"msg\": \"大家好\"}], \"list2\": [{\"type\": 2, \"uid\": \"20002\", \"name\": \"路人乙\", \"msg\": \"集合\"}]}, " +
            "\"Chat.send\": {\"data\": {}, \"push\": {\"Chat.msg\": {\"type\": 1, \"uid\": \"10001\", \"name\": \"勇者小明\", \"msg\": \"组队吗\"}}}");
        // Written into the role data directly before the chat opens.
        UnitySingleton<DataManager>.Instance.role.league_id = 1;
        Play.Click("IndexMain/parent/IndexPanel/chatBtn");
        Assert.True(Play.Until(() => Play.Find("IndexMain/chatPanel/list1/grid/leftObject(Clone)") != null));
        Play.Wait(0.5f);
        // After half a second of frames, neither the menu nor the edit panel may have opened by
        // itself.
        Assert.True(Play.Find("IndexMain/chatPanel/menu") == null && Play.Find("IndexMain/chatPanel/editPanel") == null);
        // Tapping the message opens its menu; friendBtn then asks to add its sender, uid 20001.
        Play.Click("IndexMain/chatPanel/list1/grid/leftObject(Clone)");
        Play.Click("IndexMain/chatPanel/menu/friendBtn");
        Play.Click("IndexMain/chatPanel/familyBtn");
        // The family channel shows list2's log with color markup around the text.
        Assert.Equal("[383838]集合[-]", Play.Text("IndexMain/chatPanel/list2/grid/leftObject(Clone)/msgTxt"));
        Play.Click("IndexMain/chatPanel/knightBtn");
        // Without knights, the channel gives a tip instead of a log.
        Assert.True(Play.Until(() => System.Array.Exists(TipsManager.Instance.GetComponentsInChildren<UILabel>(), l => l.text == "你还没有加入骑士团")));
        Play.Click("IndexMain/chatPanel/worldBtn");
        Play.Type("IndexMain/chatPanel/inputTxt", "组队吗");
        Play.Click("IndexMain/chatPanel/sendBtn");
        // The pushed message is the last row of list1, the row that Find reaches.
        Assert.True(Play.Until(() => Play.Text("IndexMain/chatPanel/list1/grid/leftObject(Clone)/msgTxt") == "[383838]组队吗[-]"));
        // The filter takes in requests with "type":4 but none is expected, so any such send fails
        // the test.
        Assert.Equal(new[] { "Friend.addFriend {\"uid\":\"20001\"}", "Chat.send {\"type\":1,\"msg\":\"组队吗\"}" },
            server.Requests.FindAll(r => r.StartsWith("Chat.send") || r.StartsWith("Friend.") || r.Contains("\"type\":4")));
        Assert.Empty(UnityEngine.Engine.Errors);
    }

    [Fact]
    public void J11FriendsAreListedAddedByNameAgreedDeletedUnblackedAndGifted()
    {
        // Friend.agree's answer is an array holding the list of agreed friends; the pending notify
        // is uid 20003.
        GameServer server = IndexTests.LoginToIndex(5, "\"Friend.getinfo\": {\"friend\": [" + Friend + "], \"black\": [{\"uid\": \"20009\", \"role_name\": \"捣蛋鬼\"}], " +
            "\"notify\": {\"20003\": {\"uid\": \"20003\", \"role_name\": \"路人丙\"}}, \"bless_in\": [], \"bless_out\": []}, " +
            "\"Friend.agree\": [[{\"uid\": \"20003\", \"role_name\": \"路人丙\", \"quality\": 2}]], \"Friend.delFriend\": {\"uid\": \"20001\"}, \"Friend.bless\": {\"list\": [], \"num\": 1}, \"Friend.delBlack\": {\"uid\": \"20009\"}");
        const string F = "IndexMain/parent/FirendPanel";
        Play.Click("IndexMain/parent/IndexPanel/friendBtn");
        // On failure, the message lists the requests, the errors and the count label.
        Assert.True(Play.Until(() => Play.Text(F + "/countTxt") == "好友: 1/50"), string.Join(",", server.Requests) + string.Join(";", UnityEngine.Engine.Errors) + Play.Text(F + "/countTxt"));
        // Each sub-panel starts hidden.
        Assert.All(new[] { "/firendAddPanel", "/firendAgreePanel", "/firendDelPanel", "/firendBlackPanel" }, p => Assert.Null(Play.Find(F + p)));
        Play.Click(F + "/firendBtn");
        Play.Click(F + "/addBtn");
        // An empty search only shows a tip and sends nothing.
        Play.Click(F + "/firendAddPanel/searchBtn");
        Assert.Contains(TipsManager.Instance.GetComponentsInChildren<UILabel>(), l => l.text == "请输入角色名");
        Play.Type(F + "/firendAddPanel/inputTxt", "路人丁");
        Play.Click(F + "/firendAddPanel/searchBtn");
        Play.Click(F + "/firendAddPanel/closeBtn");
        Play.Click(F + "/inviteBtn");
        // Agreeing adds the notified player, so the count goes to 2.
        Play.Click(F + "/firendAgreePanel/okBtn");
        Assert.True(Play.Until(() => Play.Text(F + "/countTxt") == "好友: 2/50"));
        // The last row is the newly agreed friend, uid 20003, whom the bless targets.
        Play.Click(F + "/list/grid/itemObject(Clone)/blessBtn");
        Play.Click(F + "/firendAgreePanel/closeBtn");
        Play.Click(F + "/delBtn");
        // The delete list's last row is again uid 20003.
        Play.Click(F + "/firendDelPanel/list/grid/itemObject(Clone)/delBtn");
        Play.Click(F + "/blackBtn");
        // The black list's single row, uid 20009.
        Play.Click(F + "/firendBlackPanel/list/grid/itemObject(Clone)/delBtn");
        Assert.True(Play.Until(() => server.Requests.Contains("Friend.delBlack {\"uid\":\"20009\"}")));
        // recommend comes between getinfo and the search, without parameters; agree is also sent
        // without parameters.
        Assert.Equal(new[] { "Friend.getinfo", "Friend.recommend", "Friend.addFriendByName {\"role_name\":\"路人丁\"}", "Friend.agree",
            "Friend.bless {\"uid\":\"20003\",\"type\":1}", "Friend.delFriend {\"uid\":\"20003\"}", "Friend.delBlack {\"uid\":\"20009\"}" }, server.Requests.FindAll(r => r.StartsWith("Friend.")));
        Assert.Empty(UnityEngine.Engine.Errors);
    }

    [Fact]
    public void J12AFriendFightIsSentAndItsResultShownAndADefeatedOpponentCannotBeFoughtAgain()
    {
        string players = "";
        // Six opponents, ids 30001 to 30006, each with a DIEDn placeholder in its died field.
        for (int i = 1; i <= 6; i++) players += (i > 1 ? ", " : "") + "{\"id\": \"3000" + i + "\", \"name\": \"对手" + i + "\", \"level\": 10, \"cpi\": 2000, \"died\": DIED" + i + "}";
        // WIN stands for both win_num and fight_num.
        string info = "{\"win_num\": WIN, \"fight_num\": WIN, \"inspire\": 0, \"reward\": {}, \"list\": [" + players + "]}";
        // before has no wins and opponent 1 alive; after has one win and opponent 1 marked with
        // died 1.
        string before = info.Replace("WIN", "0").Replace("DIED1", "0"), after = info.Replace("WIN", "1").Replace("DIED1", "1");
        // Opponents 2 to 6 stay at 0 in both answers.
        for (int i = 2; i <= 6; i++) { before = before.Replace("DIED" + i, "0"); after = after.Replace("DIED" + i, "0"); }
        // The two getinfo answers, before and after, match the two getinfo requests asserted at
        // the end.
        GameServer server = IndexTests.LoginToIndex(5, "\"FriendWar.getinfo\": [" + before + ", " + after + "], \"FriendWar.fight\": {\"succ\": 1}");
        const string F = "IndexMain/parent/FriendFightPanel/bg";
        Play.Click("IndexMain/parent/IndexPanel/friendFightBtn");
        Assert.True(Play.Until(() => Play.Text(F + "/PlayerGrid/playerItem1/nameTxt") == "[FFFFFF]对手1[-]"));
        Assert.Null(Play.Find(F + "/WinGrid/WinItem1/sign"));
        Assert.Null(Play.Find(F + "/PlayerGrid/playerItem2/loseSign"));
        Play.Click(F + "/PlayerGrid/playerItem1");
        // The win sign comes from the after answer.
        Assert.True(Play.Until(() => Play.Find(F + "/WinGrid/WinItem1/sign") != null));
        Assert.NotNull(Play.Find(F + "/CountGrid/numItem1/gray"));
        // A second tap on the beaten opponent must send no fight; the single fight below proves
        // it.
        Play.Click(F + "/PlayerGrid/playerItem1");
        Play.Wait(0.2f);
        // index 0 is the first opponent.
        Assert.Equal(new[] { "FriendWar.getinfo", "FriendWar.fight {\"index\":0,\"auto\":0}", "FriendWar.getinfo" }, server.Requests.FindAll(r => r.StartsWith("FriendWar.")));
        Assert.Empty(UnityEngine.Engine.Errors);
    }

    [Fact]
    public void J13AChosenHeadPictureIsSentAndTheRoleShowsItAndTheDefaultOneIsSentAsNone()
    {
        // Two getmod answers: the first with no custom head, the second with 102 after the change;
        // setmod's answer sets the role's mod to hero102.
        GameServer server = IndexTests.LoginToIndex(5, "\"Role.getmod\": [{\"list\": [101, 102], \"exlist\": [], \"custom\": 0}, {\"list\": [101, 102], \"exlist\": [], \"custom\": 102}], " +
            "\"Role.setmod\": {\"data\": {}, \"change\": {\"role\": {\"mod\": \"hero102\"}}}");
        const string H = "IndexMain/parent/HeadPicturePanel";
        Play.Click("IndexMain/parent/IndexPanel/headIcon");
        Assert.True(Play.Until(() => Play.Find(H + "/scrollView/grid/itemObject(Clone)") != null));
        // Find reaches the last row, for hero 102.
        Assert.Null(Play.Find(H + "/scrollView/grid/itemObject(Clone)/defaultSign")); // the second's; the first is the default
        Play.Click(H + "/scrollView/grid/itemObject(Clone)");
        Play.Click(H + "/okBtn");
        // The icon sprite follows the setmod answer's role change, and the panel closes.
        Assert.True(Play.Until(() => Play.Find("IndexMain/parent/IndexPanel/headIcon").GetComponent<UISprite>().spriteName == "hero102" && Play.Find(H) == null));
        Play.Click("IndexMain/parent/IndexPanel/headIcon");
        // The second getmod answer's custom 102 marks the last row as chosen.
        Assert.True(Play.Until(() => Play.Find(H + "/scrollView/grid/itemObject(Clone)/selectSign") != null));
        // The first row, the default, is taken by index, since Find reaches only the last.
        Play.Find(H + "/scrollView/grid").transform.GetChild(0).gameObject.SendMessage("OnClick");
        Play.Click(H + "/okBtn");
        Assert.True(Play.Until(() => server.Requests.FindAll(r => r.StartsWith("Role.setmod")).Count == 2));
        // Choosing the default sends heroid 0.
        Assert.Equal(new[] { "Role.setmod {\"heroid\":102}", "Role.setmod {\"heroid\":0}" }, server.Requests.FindAll(r => r.StartsWith("Role.setmod")));
        Assert.Empty(UnityEngine.Engine.Errors);
    }

    [Fact]
    public void J30TheKnightsShowTheirOrderAndLeavingIsSentOnlyWhenConfirmed()
    {
        // The union answer gives a member count of 2 of 20 and the owner's name.
        GameServer server = IndexTests.LoginToIndex(12, "\"Union.getinfo\": {\"id\": \"u1\", \"name\": \"晨星骑士团\", \"short_name\": \"晨星\", \"level\": 3, \"exp\": 120, \"next_exp\": 500, " +
            "\"num\": 2, \"max\": 20, \"owner\": \"10001\", \"owner_name\": \"勇者小明\", \"notice\": \"集合\", \"check\": 0, \"lands\": {}}");
        const string K = "IndexMain/parent/KnightPanel";
        Play.Click("IndexMain/parent/IndexPanel/knightBtn");
        Assert.True(Play.Until(() => Play.Text(K + "/knightNameTxt") == "骑士团: 晨星骑士团"));
        // Members show as num/max in brackets.
        Assert.Equal("(2/20)", Play.Text(K + "/memberNumTxt"));
        Assert.Equal("团长: 勇者小明", Play.Text(K + "/LeaderNameTxt"));
        // Leaving first asks for confirmation.
        Play.Click(K + "/exitKnightBtn");
        Assert.Equal("退出后 24 小时内不能加入其他骑士团, 确定退出?", Play.Text("DialogManager/context"));
        // Cancelling must send nothing.
        Play.Click("DialogManager/cancelBtn");
        Play.Click(K + "/exitKnightBtn");
        Play.Click("DialogManager/okBtn");
        // A tip confirms the leave after the quit answer.
        Assert.True(Play.Until(() => System.Array.Exists(TipsManager.Instance.GetComponentsInChildren<UILabel>(), l => l.text == "已退出骑士团")));
        // Exactly one Union.quit, with no parameters, comes from the confirmed tap only.
        Assert.Single(server.Requests.FindAll(r => r == "Union.quit"));
        Assert.Empty(UnityEngine.Engine.Errors);
    }
}
