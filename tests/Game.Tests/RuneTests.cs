/*
 * Drives six game features end to end against canned server answers: runes, a ten-summon,
 * equipment merge, compose guides, stone merge and profile quests. Each test passes a scenario to
 * IndexTests.LoginToIndex; the scenario is a JSON fragment of method names and their answers. The
 * test then taps and waits through Play: Find resolves a slash path and Until runs frames until a
 * condition holds. The checks read label texts, the game's static data, and the server's recorded
 * requests, each a method name followed by compact JSON of its parameters. Engine.Errors must stay
 * empty for a flow to pass.
 */
using UnityEngine;
using Xunit;

/// <summary>The runes (RunePanel: set, enchant, develop, dismantle), opened from the world war's mBtn3.</summary>
public class RuneTests
{
    /// <summary>
    /// Path prefix of the rune panel under the index; every rune path below is built on it, so
    /// moving the panel in the hierarchy changes only this.
    /// </summary>
    private const string R = "IndexMain/parent/RunePanel";

    /// <summary>The world war's map (as WorldWarTests answers it) and 艾伦 in the formation.</summary>
    private const string Scenario = "\"WorldWar.getinfo\": [{\"x\": 10, \"y\": 12, \"city\": 1, \"alliance_id\": \"\", \"license_num\": 8, \"license_buy\": 0, " +
        "\"license_expire\": 0, \"exchange\": 0, \"target_open\": 1, \"list\": {\"1|1\": [\"1,10,12,勇者城,,1\"]}, \"login\": {\"reward\": []}}, {\"error\": \"WorldWar.Busy\"}], " +
        "\"WorldWar.getChatList\": {\"type\": 1, \"list\": []}, \"WorldWar.tips\": {\"list\": {}, \"count\": 0, \"msg1\": 0, \"msg2\": 0, \"msg3\": 0}, " +
        "\"WorldWar.warlist\": {\"list\": []}, \"WorldWar.getMarkList\": {\"list\": []}, \"WorldWar.tile\": {\"error\": \"WorldWar.Busy\"}, " +
        "\"RoleHero.getHeros\": {\"list\": {\"1\": {\"pid\": 1, \"sysid\": 101, \"name\": \"艾伦\", \"level\": 12, \"quality\": 3, \"cpi\": 980, \"pos\": 1}}}, ";

    /// <summary>The runes: 烈焰之符 1 set on 艾伦's first place, a second 烈焰之符 and a 寒冰之符 free.</summary>
    private const string Runes = "\"WorldWar.getRuneList\": {\"list\": [{\"id\": 1, \"sysid\": 1001, \"upgrade\": 0, \"enchant\": 1, \"heroid\": 1, " +
        "\"pro_ex\": {\"1\": {\"prop\": \"hp\", \"value\": 50, \"quality\": 3}}}, {\"id\": 2, \"sysid\": 1001, \"upgrade\": 0, \"enchant\": 0, \"heroid\": 0}, " +
        "{\"id\": 3, \"sysid\": 1002, \"upgrade\": 0, \"enchant\": 0, \"heroid\": 0}]}, \"WorldWar.getHeroRune\": {\"list\": {\"1\": {\"slot\": {\"1\": 1}}}}";

    /// <summary>
    /// Opens the rune panel for a test: Scenario supplies the world war map and the hero, while
    /// runes adds the rune answers and any action answers. Each Assert.True fails the test at the
    /// first step whose condition Play.Until never sees met.
    /// </summary>
    private static GameServer OpenRunes(string runes)
    {
        // Scenario ends with ", ", so runes must begin with an entry and carry no leading comma;
        // Runes ends without one, so callers put ", " before their extra entries.
        GameServer server = IndexTests.LoginToIndex(20, Scenario + runes);
        // Hero data must be loaded before the world war button is tapped.
        Assert.True(Play.Until(() => BaseMonoBehaviour.Data.hero.Init));
        BaseMonoBehaviour.Data.role.fight_max = 5;
        Play.Click("IndexMain/parent/IndexPanel/worldWarBtn");
        Assert.True(Play.Until(() => Play.Find("IndexMain/parent/WorldWarPanel/bottomMenu/Grid/mBtn3") != null));
        Play.Click("IndexMain/parent/WorldWarPanel/bottomMenu/Grid/mBtn3");
        // This waits only for the request to be sent; the frames of the Wait below let its answer
        // reach the panel before the test reads it.
        Assert.True(Play.Until(() => server.Requests.Contains("WorldWar.getHeroRune")));
        Play.Wait(0.2f);
        return server;
    }

    [Fact]
    public void J20TheRunesOfAHeroAreListedAndAFreeOneIsSetOnAnEmptyPlace()
    {
        // The setRune answer places rune id 3, the free one of sysid 1002, on place 2 of hero 1.
        GameServer server = OpenRunes(Runes + ", \"WorldWar.setRune\": {\"type\": 1, \"heroid\": 1, \"pos\": 2, \"id\": 3, \"oldheroid\": 0, \"oldpos\": 0, \"oldid\": 0}");
        Assert.Equal("镶嵌", Play.Text(R + "/btn1/Animation/highLight/Label"));
        // The first figure is rune 1's enchant of 1; the second figure is not in the scenario.
        Assert.Equal("1/2", Play.Text(R + "/panel1/runes/rune1/FuMo/FuMoValue"));
        // No atk property appears in the scenario; this bonus comes from the set rune's sysid 1001
        // at upgrade 0.
        Assert.Equal("+10%", Play.Text(R + "/panel1/proAddTran/atk/atk/UpValue"));
        // The 50 is rune 1's single pro_ex entry, an hp value.
        Assert.Equal("附魔 +50", Play.Text(R + "/panel1/proAddTran/hp/hp/EcmValue"));
        // Place 2 is empty, since the getHeroRune answer's slot map holds only place 1.
        Play.Click(R + "/panel1/addRune2");
        // The list puts rune 3 first and the already set rune 1 last, as item2; the color markup
        // and the "+0", from upgrade 0, are part of the label text.
        Assert.Equal("[00FF00]寒冰之符[-]+0", Play.Text(R + "/panel1/runeListPanel/list/item0/runeNameTxt"));
        Assert.Equal("[00C0FF]艾伦[-] 镶嵌中", Play.Text(R + "/panel1/runeListPanel/list/item2/heroBg/runeHeroNameTxt"));
        Play.Click(R + "/panel1/runeListPanel/list/item0/btnEqu");
        // Rune 3's enchant of 0 showing on place 2 means the setRune answer has been applied.
        Assert.True(Play.Until(() => Play.Text(R + "/panel1/runes/rune2/FuMo/FuMoValue") == "0/1"));
        // Only type, heroid, pos and id are sent; the answer's old fields are not echoed back.
        Assert.Contains("WorldWar.setRune {\"type\":1,\"heroid\":1,\"pos\":2,\"id\":3}", server.Requests);
        Assert.Empty(UnityEngine.Engine.Errors);
    }

    [Fact]
    public void J20ARuneIsEnchantedDevelopedWithASameOneAndAFreeOneDismantledOnceConfirmed()
    {
        // Shared pro_ex prefix, left open: the enchant answer adds an atk entry under "2" before
        // closing it, and the upgrade answer closes it at once. Enchant thus returns two
        // properties at enchant 2, and upgrade returns one at upgrade 1.
        string pro = "\"pro_ex\": {\"1\": {\"prop\": \"hp\", \"value\": 50, \"quality\": 3}";
        // resolveRes gives the dismantle preview, one reward of 15 in colon-separated fields;
        // resolveRune answers with id 3.
        GameServer server = OpenRunes(Runes + ", \"WorldWar.enchantRune\": {\"id\": 1, \"sysid\": 1001, \"upgrade\": 0, \"enchant\": 2, \"heroid\": 1, " + pro +
            ", \"2\": {\"prop\": \"atk\", \"value\": 30, \"quality\": 2}}}, \"WorldWar.upgradeRune\": {\"id\": 1, \"sysid\": 1001, \"upgrade\": 1, \"enchant\": 1, \"heroid\": 1, " + pro + "}}, " +
            "\"WorldWar.resolveRes\": {\"res\": \"3:enchant_stone:15\"}, \"WorldWar.resolveRune\": {\"id\": 3}");
        // Tab 2 is the enchant page; its cost figure is not from the scenario.
        Play.Click(R + "/btn2");
        Assert.Equal("20", Play.Text(R + "/panel2/list/item0/cost/constTxt"));
        Play.Click(R + "/panel2/list/item0/btnEcm");
        // The second property row appears only once the enchant answer, with its atk entry under
        // key 2, has been applied.
        Assert.True(Play.Until(() => Play.Text(R + "/panel2/list/item0/secondProList/item2/Key") == "攻击"));

        // Tab 3 develops a rune by spending another of the same kind; the scenario has exactly one
        // such rune, id 2 of sysid 1001.
        Play.Click(R + "/btn3");
        Assert.Equal("1/[64FF45]1[-]", Play.Text(R + "/panel3/list/item0/constTxt"));
        Play.Click(R + "/panel3/list/item0/btnOpt");
        Play.Wait(0.1f);
        // With no material chosen, the confirm button stays disabled.
        Assert.False(Play.Find(R + "/panel3/selPanel/btnOk").GetComponent<UIButton>().isEnabled);
        // The chosen material is rune 2, as the upgrade request's data of "2" at the end shows.
        Play.Click(R + "/panel3/selPanel/list/item0");
        Play.Click(R + "/panel3/selPanel/btnOk");
        // The "+1" comes from the upgrade answer's upgrade of 1.
        Assert.True(Play.Until(() => Play.Text(R + "/panel3/list/item0/runeUpValue") == "+1"));
        Assert.Equal("全属性 +10%", Play.Text(R + "/panel3/list/item0/currentEffTxt"));

        // Tab 4 dismantles runes.
        Play.Click(R + "/btn4");
        // With nothing chosen, the dismantle button opens no confirm dialog, so the dialog label
        // is not found.
        Play.Click(R + "/panel4/btnDec");
        Assert.Null(Play.Find("DialogManager/context"));
        // item1 here is rune 3, the id the resolveRune request later carries; choosing it asks for
        // the preview that fills the stone count.
        Play.Click(R + "/panel4/list/item1");
        Assert.True(Play.Until(() => Play.Text(R + "/panel4/enchant_stoneTxt") == "15"));
        Play.Click(R + "/panel4/btnDec");
        // The dialog shows the number of chosen runes and the 15 from the resolveRes answer.
        Assert.Equal("分解 1 个符文, 可得附魔石 15, 确定吗?", Play.Text("DialogManager/context"));
        Play.Click("DialogManager/okBtn");
        // The id goes as the string "3", unlike the numeric ids of the other rune requests; the
        // match is on exact text, so the quoting matters.
        Assert.True(Play.Until(() => server.Requests.Contains("WorldWar.resolveRune {\"id\":\"3\"}")));
        // Exactly one enchant request and one develop request are expected, in that order; the
        // develop request names its material rune in data.
        Assert.Equal(new[] { "WorldWar.enchantRune {\"id\":1}", "WorldWar.upgradeRune {\"id\":1,\"data\":\"2\"}" },
            server.Requests.FindAll(q => q.StartsWith("WorldWar.enchantRune") || q.StartsWith("WorldWar.upgradeRune")));
        Assert.Empty(UnityEngine.Engine.Errors);
    }

    [Fact]
    public void J20WithoutRunesAPlaceOffersTheWorkshopAndSetsNothing()
    {
        // An empty rune list and no filled places, so no rune can be offered.
        GameServer server = OpenRunes("\"WorldWar.getRuneList\": {\"list\": []}, \"WorldWar.getHeroRune\": {\"list\": {}}");
        Play.Click(R + "/panel1/addRune1");
        // With no runes, a place opens a dialog pointing to the workshop instead of a list.
        Assert.Equal("你还没有符文, 去工坊制作吧", Play.Text("DialogManager/context"));
        Play.Click("DialogManager/cancelBtn");
        // Frames after cancel give any request the dialog might send a chance to be recorded
        // before the check below.
        Play.Wait(0.2f);
        Assert.DoesNotContain(server.Requests, q => q.StartsWith("WorldWar.setRune"));
        Assert.Empty(UnityEngine.Engine.Errors);
    }
}

/// <summary>Recruiting ten times (J19): CallPanel's coin ten-summon shows each hero got, the rare one in SuperLight.</summary>
public class RecruitTenTests
{
    [Fact]
    public void J19ATenSummonShowsEachHeroGotAndTheRareOneInSuperLight()
    {
        // The start answer maps each of the pool's three hero ids to 1 or 0; all three are still
        // expected in the grid, and the third label, for id 103, matches SuperLight's name.
        GameServer server = IndexTests.LoginToIndex(12, "\"Tavern.getinfo\": {\"freenum_1\": 0, \"freenum_2\": 0, \"expire\": 1765040000, \"all_num\": 40, \"list\": [101, 102, 103]}, " +
            "\"Tavern.start\": {\"type\": 1, \"batch\": 1, \"freenum\": 0, \"num\": 10, \"list\": {\"101\": 1, \"102\": 1, \"103\": 0}}");
        const string S = "IndexMain/parent/CallPanel/showPanel";
        Play.Click("IndexMain/parent/IndexPanel/callBtn");
        Assert.True(Play.Until(() => server.Requests.Contains("Tavern.getinfo")));
        // Lets the getinfo answer reach CallPanel before the coin button is tapped.
        Play.Wait(0.2f);
        Play.Click("IndexMain/parent/CallPanel/coinBtn2");
        // SuperLight's hero name is the first sign that the start answer has been shown.
        Assert.True(Play.Until(() => Play.Text(S + "/superLight/hero/heroName") == "[FF9900]亚瑟[-]"));
        // GetComponentsInChildren returns the grid's labels in hierarchy order, one per hero of
        // the answer, following its ids 101, 102, 103.
        Assert.Equal(new[] { "[E040FF]艾伦[-]", "[00C0FF]莉娜[-]", "[FF9900]亚瑟[-]" },
            System.Array.ConvertAll(Play.Find(S + "/grid").GetComponentsInChildren<UILabel>(), l => l.text));
        // Only type and batch are sent, and only once.
        Assert.Equal(new[] { "Tavern.start {\"type\":1,\"batch\":1}" }, server.Requests.FindAll(r => r.StartsWith("Tavern.start")));
        Assert.Empty(UnityEngine.Engine.Errors);
    }
}

/// <summary>Merging equipment (J21): the merge's equipment page picks six of a kind from the bag and shows what the merge gave.</summary>
public class MergeEquipTests
{
    [Fact]
    public void J21SixEquipmentsOfAKindMergeAndTheEquipmentGotShows()
    {
        // Builds six bag entries, ids 1 to 6, all of sysid 2001 with one each; the separator goes
        // before every entry but the first, so the list stays valid.
        string bag = "";
        for (int i = 1; i <= 6; i++) bag += (i > 1 ? ", " : "") + "{\"id\": " + i + ", \"sysid\": \"2001\", \"num\": 1}";
        // The merge answer lists two rewards split by ';', each as type, sysid and count; the page
        // shows the 2001 equipment in getItem1 and item 1001 in getText2.
        GameServer server = IndexTests.LoginToIndex(12, "\"RoleItem.list\": {\"list\": [" + bag + "]}, \"RoleMerge.equip\": {\"list\": \"3:2001:1;3:1001:5\"}, " +
            "\"RoleTeam.getinfo\": {\"list\": [{\"type\": 1, \"equip\": {}, \"effect\": {}, \"cpi\": 980}]}");
        const string M = "IndexMain/parent/MergyPanel/equipPanel";
        // The bag must hold all six before the merge page opens, or the page would have fewer to
        // pick.
        Assert.True(Play.Until(() => BaseMonoBehaviour.Data.bag.getItemCount("2001") == 6));
        Play.Click("IndexMain/parent/IndexPanel/equipBtn");
        // Team data must be present before the merge button is tapped.
        Assert.True(Play.Until(() => BaseMonoBehaviour.Data.equip.teamList != null));
        Play.Click("IndexMain/parent/EquipPanel/mergyBtn");
        // A box in the sixth slot means all six pieces were picked.
        Assert.True(Play.Until(() => Play.Find(M + "/Grid/ItemBox6/box") != null));
        Play.Click(M + "/okBtn");
        Assert.True(Play.Until(() => Play.Text(M + "/getText2") == "[00FF00]体力药水[-]"));
        Assert.Equal("equip2001", Play.Find(M + "/getItem1/icon").GetComponent<UISprite>().spriteName);
        // The picked bag ids go comma-joined in one data string, in bag order.
        Assert.Equal(new[] { "RoleMerge.equip {\"data\":\"1,2,3,4,5,6\"}" }, server.Requests.FindAll(r => r.StartsWith("RoleMerge.equip")));
        Assert.Empty(UnityEngine.Engine.Errors);
    }
}

/// <summary>The compose's guides (J21): a material's add button lists where it comes from, the exchange button the stones to exchange.</summary>
public class ComposeGuideTests
{
    [Fact]
    public void J21TheComposeGuidesListTheMaterialsSourcesAndExchangeAStoneButNotWithTooFewMaterials()
    {
        // The bag holds 5 of item 1001; the composeexchange answer carries a bag change that adds
        // one stone_1.
        GameServer server = IndexTests.LoginToIndex(12, "\"RoleItem.list\": {\"list\": [{\"id\": 3, \"sysid\": \"1001\", \"num\": 5}]}, " +
            "\"RoleMerge.composeInfo\": {\"logs\": [], \"show\": {\"1_1\": {\"key\": 4, \"value\": 30}, \"1_2\": {\"key\": 4, \"value\": 0}, \"1_3\": {\"key\": 4, \"value\": 0}}}, " +
            "\"RoleMerge.composebuynum\": {\"num\": 1}, \"RoleMerge.composeexchange\": {\"data\": {\"id\": 1}, \"change\": {\"bag\": {\"list\": [{\"id\": 5, \"sysid\": \"stone_1\", \"num\": 1}]}}}");
        const string C = "IndexMain/parent/NewEquipMergePanel";
        Play.Click("IndexMain/parent/IndexPanel/equipComposeBtn");
        // The ?. keeps the condition false, rather than throwing, while the panel does not exist
        // yet.
        Assert.True(Play.Until(() => Play.Find(C)?.GetComponent<NewEquipMergePanel>().guideInfo != null));
        Play.Click(C + "/addBtn4");
        // The grid is taken once; the Until below reads its children again every frame.
        Transform guides = Play.Find("IndexMain/parent/MergyGuidePanel/scrollView/grid").transform;
        Assert.Equal("冒险关卡", guides.GetChild(0).Find("titleTxt").GetComponent<UILabel>().text);
        // The remaining count fills in only after the composebuynum answer, which is requested
        // with id 2.
        Assert.True(Play.Until(() => guides.GetChild(1).Find("limitTxt").GetComponent<UILabel>().text == "剩余4次"));
        Assert.Contains("RoleMerge.composebuynum {\"id\":2}", server.Requests);
        Play.Click("IndexMain/parent/MergyGuidePanel/closeBtn");
        Play.Click(C + "/exchangeBtn");
        Transform stones = Play.Find(C + "/stoneGuidePanel/scroll/grid").transform;
        Assert.Equal("[00FF00]体力药水[-](5/5)", stones.GetChild(0).Find("needTxt").GetComponent<UILabel>().text);
        Assert.False(stones.GetChild(1).Find("exchangeBtn").GetComponent<UIButton>().isEnabled); // 5 of 50
        // Rows share names, and Play.Find keeps the last active child of a given name, so the
        // first row is reached by index and messaged directly; no frame runs until the Until
        // below.
        stones.GetChild(0).Find("exchangeBtn").gameObject.SendMessage("OnClick");
        // The stone count updates from the exchange answer's bag change.
        Assert.True(Play.Until(() => Play.Text(C + "/stoneTxt") == "[00FF00]1/1"));
        // Only the enabled first row sent an exchange.
        Assert.Equal(new[] { "RoleMerge.composeexchange {\"id\":1}" }, server.Requests.FindAll(r => r.StartsWith("RoleMerge.composeexchange")));
        Assert.Empty(Engine.Errors);
    }
}

/// <summary>The stone merge (J21, MergyStonePanel from IndexPanel's mergyStoneBtn): three awakening stones merge into the next one.</summary>
public class StoneMergeTests
{
    [Fact]
    public void J21ThreeStonesMergeIntoTheNextAndFewerLeaveTheMergeOff()
    {
        // The bag starts with 4 of wake_stone_1; the gem answer's bag change leaves 1 of it and
        // adds 1 of wake_stone_2, so 4 - 3 = 1.
        GameServer server = IndexTests.LoginToIndex(12, "\"RoleItem.list\": {\"list\": [{\"id\": 30, \"sysid\": \"wake_stone_1\", \"num\": 4}]}, " +
            "\"RoleMerge.gem\": {\"data\": {}, \"change\": {\"bag\": {\"list\": [{\"id\": 30, \"sysid\": \"wake_stone_1\", \"num\": 1}, {\"id\": 31, \"sysid\": \"wake_stone_2\", \"num\": 1}]}}}");
        const string S = "IndexMain/parent/MergyStonePanel";
        Assert.True(Play.Until(() => BaseMonoBehaviour.Data.bag.getItemCount("wake_stone_1") == 4));
        Play.Click("IndexMain/parent/IndexPanel/mergyStoneBtn");
        // With no stone chosen, merging is off.
        Assert.False(Play.Find(S + "/okBtn").GetComponent<UIButton>().isEnabled);
        Play.Click(S + "/select_1");
        // The select list has one row, for the only stone kind in the bag.
        Play.Click(S + "/selectPanel/scroll/grid/itemObject(Clone)");
        Play.Click(S + "/selectPanel/okBtn");
        // The success rate is not in the scenario.
        Assert.Equal("成功率: 60%", Play.Text(S + "/percentTxt"));
        // The count is the bag's 4.
        Assert.Equal("4", Play.Text(S + "/countTxt"));
        Play.Click(S + "/okBtn");
        // The count drops to 1 once the gem answer's bag change is applied.
        Assert.True(Play.Until(() => Play.Text(S + "/countTxt") == "1"));
        Assert.False(Play.Find(S + "/okBtn").GetComponent<UIButton>().isEnabled); // one stone left
        // itemid carries the sysid string, and num the number of merges asked for.
        Assert.Equal(new[] { "RoleMerge.gem {\"itemid\":\"wake_stone_1\",\"type\":0,\"num\":1}" }, server.Requests.FindAll(r => r.StartsWith("RoleMerge.gem")));
        Assert.Empty(Engine.Errors);
    }
}

/// <summary>The profile's quest list (J23, ProfilePanel from IndexPanel's profileBtn): the server's quests, a done one claimed.</summary>
public class ProfileTests
{
    [Fact]
    public void J23TheProfileListsTheQuestsAndAClaimedOneGivesWayToTheNext()
    {
        // Quest 1 is complete at 5 of 5 with state 1; the done answer names quest 3 next, at 5 of
        // 10 with state 0.
        GameServer server = IndexTests.LoginToIndex(5, "\"Quest.getinfo\": {\"list\": {\"1\": {\"num\": 5, \"max\": 5, \"state\": 1}}}, " +
            "\"Quest.done\": {\"id\": 1, \"nextid\": 3, \"num\": 5, \"max\": 10, \"state\": 0}");
        Play.Click("IndexMain/parent/IndexPanel/profileBtn");
        const string Q = "IndexMain/parent/ProfilePanel/list/grid/itemObject(Clone)";
        // The bracketed figures are quest 1's num and max.
        Assert.True(Play.Until(() => Play.Text(Q + "/questTxt") == "角色达到 5 级 (5/5)"));
        Play.Click(Q + "/awardBtn");
        Transform grid = Play.Find("IndexMain/parent/ProfilePanel/list/grid").transform;
        // The next quest is expected as the grid's last child, read afresh each frame.
        Assert.True(Play.Until(() => grid.GetChild(grid.childCount - 1).Find("titleTxt").GetComponent<UILabel>().text == "小有名气"));
        // getinfo is sent without parameters, and done with the claimed id.
        Assert.Equal(new[] { "Quest.getinfo", "Quest.done {\"id\":1}" }, server.Requests.FindAll(r => r.StartsWith("Quest.")));
        Assert.Empty(Engine.Errors);
    }
}
