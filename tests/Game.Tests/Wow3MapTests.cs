/*
 * Tests the world war's main city, workshop, forts, troops, exchange and targets, each opened from
 * the world war map. Every test logs in with World plus its own answers through OpenWorldWar,
 * which waits for the city's floor and a tile request. Each test then clicks by scene path and
 * checks labels, tips, dialogs and the exact requests logged. The builders Fort, Troop and Hero
 * assemble repeated answer fragments, and one test gives fortressInfo a list of two answers so the
 * second call sees a changed fort.
 */
using Xunit;
using System.Linq;

/// <summary>The world war's main city (science, missions), fort and map menu, opened from the world war's map.</summary>
public class Wow3MapTests
{
    private const string W = "IndexMain/parent/WorldWarPanel";
    private const string M = "IndexMain/parent/Wow3MainPanel";

    /// <summary>A role at (10, 12) with its city there; the tile (0, 0) asked by the war list is off the map.</summary>
    private const string World = "\"WorldWar.getinfo\": [{\"x\": 10, \"y\": 12, \"city\": 1, \"alliance_id\": \"\", \"license_num\": 8, \"license_buy\": 0, \"license_expire\": 0, " +
        "\"exchange\": 0, \"target_open\": 1, \"list\": {\"1|1\": [\"1,10,12,勇者城,,1\", \"2,11,12,1,0\"]}, \"login\": {\"reward\": []}}], " +
        "\"WorldWar.getChatList\": {\"type\": 1, \"list\": []}, \"WorldWar.tips\": {\"list\": {}, \"count\": 0, \"msg1\": 0, \"msg2\": 0, \"msg3\": 0}, " +
        "\"WorldWar.warlist\": {\"list\": []}, \"WorldWar.getMarkList\": {\"list\": []}";

    private static GameServer OpenWorldWar(string more, string world = World)
    {
        // The comma is always added, so every caller must pass extra answers; each test here does.
        GameServer server = IndexTests.LoginToIndex(20, world + ", " + more);
        Play.Click("IndexMain/parent/IndexPanel/worldWarBtn");
        // Floor objects are named x|y; 10|12 is the role's position from getinfo. On failure the
        // message lists the requests and engine errors.
        Assert.True(Play.Until(() => Play.Find(W + "/WorldWar/floor/10|12") != null), string.Join(",", server.Requests) + string.Join(";", UnityEngine.Engine.Errors));
        Assert.True(Play.Until(() => server.Requests.Exists(r => r.StartsWith("WorldWar.tile")))); // the map's move to the city asks its tile
        return server;
    }

    [Fact]
    public void J40TheTroopSciencePopupUpgradesAndItsMissionIsSpedUpWhileALockedScienceShowsItsCondition()
    {
        // Tech 4 is at level 1. upgradeTech answers with an expire value, and speedTech's answer
        // pushes WorldWar.techdone, raising tech 4 to level 2.
        GameServer server = OpenWorldWar("\"WorldWar.tile\": {\"error\": \"WorldWar.Busy\"}, \"WorldWar.tech\": {\"list\": [{\"id\": 4, \"level\": 1, \"expire\": 0}]}, " +
            "\"WorldWar.troop\": {\"rnum\": 0, \"rmax\": 100, \"rexpire\": 0, \"bonus\": 0, \"list\": [], \"heros\": {}, \"fortress\": []}, " +
            "\"WorldWar.upgradeTech\": {\"id\": 4, \"level\": 1, \"expire\": 1765000600}, \"WorldWar.speedTech\": {\"data\": {}, \"push\": {\"WorldWar.techdone\": {\"id\": 4, \"level\": 2}}}");
        Play.Click(W + "/bottomMenu/Grid/mBtn1");
        // Waits on the client data model rather than the UI: the science list must hold id 4
        // before its item is clicked.
        Assert.True(Play.Until(() => BaseMonoBehaviour.Data.worldWar.scienceList?.ContainsKey(4) == true));
        Play.Click(M + "/sciencePanel/item4567");
        // Level 1 is shown over 10.
        Assert.True(Play.Until(() => Play.Text(M + "/popupPanel/levelTxt") == "1/10"));
        Assert.Equal("5%", Play.Text(M + "/popupPanel/effecTxt1/numTxt"));
        Play.Click(M + "/popupPanel/tabBtn2");
        // The second tab shows a locked science's condition and has no ok button.
        Assert.Equal("需要 步兵训练 达到 2 级", Play.Text(M + "/popupPanel/conditionTxt"));
        Assert.Null(Play.Find(M + "/popupPanel/okBtn"));
        Play.Click(M + "/popupPanel/tabBtn1");
        Play.Click(M + "/popupPanel/okBtn");
        // Upgrading adds a mission row, and the request carries only the tech id.
        Assert.True(Play.Until(() => Play.Find(M + "/missionPanel/item1") != null));
        Assert.Contains("WorldWar.upgradeTech {\"id\":4}", server.Requests);
        Play.Click(M + "/missionPanel/item1/accBtn1");
        // The speed-up asks for diamonds through DiamondsDialog before its request.
        Play.Click("DiamondsDialog/okBtn");
        // After the pushed techdone, the mission list is empty and shows its none text.
        Assert.True(Play.Until(() => Play.Find(M + "/missionPanel/noneTxt") != null));
        Assert.Contains("WorldWar.speedTech {\"id\":4}", server.Requests);
        Assert.Empty(UnityEngine.Engine.Errors);
    }
    [Fact]
    public void J40TheWorkshopShowsItsSlotsMakesARuneAndSpeedsUpAndPicksTheRuneMade()
    {
        // A workshop of 4 slots with only slot 1 busy. makeRune answers for slot 2, speedRune
        // marks slot 1 done, and pickRune returns slot 1.
        GameServer server = OpenWorldWar("\"WorldWar.tile\": {\"error\": \"WorldWar.Busy\"}, \"WorldWar.tech\": {\"list\": []}, " +
            "\"WorldWar.workshop\": {\"max\": 4, \"list\": [{\"slot\": 1, \"expire\": 1765000600, \"done\": 0, \"type\": 1}]}, \"WorldWar.makeRune\": {\"slot\": 2, \"type\": 1, \"expire\": 1765003600}, " +
            "\"WorldWar.speedRune\": {\"slot\": 1, \"done\": 1, \"expire\": 0}, \"WorldWar.pickRune\": {\"slot\": 1}");
        const string S = "IndexMain/parent/Wow3WorkshopPanel";
        Play.Click(W + "/bottomMenu/Grid/mBtn4");
        Assert.True(Play.Until(() => Play.Text(S + "/item1/stateTxt") == "制作中"));
        // Slot 2 is absent from the workshop list and so shows as idle.
        Assert.Equal("空闲", Play.Text(S + "/item2/stateTxt"));
        Play.Click(S + "/item2/addBtn");
        Play.Click(S + "/item2/wow3WorkshopFormula/btnMake");
        // The make request carries the slot and the rune type picked in the formula.
        Assert.True(Play.Until(() => server.Requests.Contains("WorldWar.makeRune {\"slot\":2,\"type\":1}")));
        Play.Click(S + "/item1/accelerateBtn");
        // The speed-up cost is shown before any request.
        Assert.Equal("花费 10 钻石立即完成制作, 确定吗?", Play.Text("DiamondsDialog/context"));
        Play.Click("DiamondsDialog/okBtn");
        // makeEnd appears on slot 1 once the speedRune answer sets done to 1.
        Assert.True(Play.Until(() => Play.Find(S + "/item1/makeEnd") != null));
        Play.Click(S + "/item1/makeEnd");
        Assert.True(Play.Until(() => server.Requests.Contains("WorldWar.pickRune {\"slot\":1}")));
        // speedRune was sent with gold 1 after the diamond dialog was confirmed.
        Assert.Contains("WorldWar.speedRune {\"slot\":1,\"gold\":1}", server.Requests);
        Assert.Empty(UnityEngine.Engine.Errors);
    }
    [Fact]
    public void J41AnOwnTilesMenuBuildsAFortressWhoseBuildWithTooFewLicencesOnlyTips()
    {
        // The tile at (11, 12) belongs to uid 10001 with build 0 and fortress_id 0. Other tile
        // requests get the error answer.
        GameServer server = OpenWorldWar("\"WorldWar.tile\": {\"error\": \"WorldWar.Busy\"}, \"WorldWar.tile {\\\"x\\\":11,\\\"y\\\":12}\": {\"type\": 2, \"x\": 11, \"y\": 12, \"uid\": \"10001\", \"role_name\": \"勇者小明\", " +
            "\"alliance\": \"\", \"alliance_id\": \"\", \"build\": 0, \"giveup\": 0, \"grow\": 0, \"fortress_id\": 0, \"city\": 1, \"id\": 2, \"name\": \"铁矿\", \"step\": 0, \"total\": 0, " +
            "\"durable\": 100, \"durable_max\": 100, \"protect\": 0, \"revive_expire\": 0, \"guard_list\": []}");
        const string F = W + "/WorldWar/floor/11|12";
        Play.Click(F);
        Assert.True(Play.Until(() => Play.Text(F + "/menu/mBtn4/btnTxt4") == "建造"));
        Play.Click(F + "/menu/mBtn4");
        Assert.Equal("建造要塞", Play.Text(W + "/WorldWar/fortressPanel/title/TitleTxt"));
        // The licence line shows the 10 needed over the role's 8 from World, with the 8 in red.
        Assert.Equal("10/[FF0000]8[-]", Play.Text(W + "/WorldWar/fortressPanel/buildPanel/bg/licence/licenceMsgTxt"));
        // Requests are counted before the click, so only the ones after it are checked.
        int sent = server.Requests.Count;
        Play.Click(W + "/WorldWar/fortressPanel/buildPanel/buildBtn");
        Assert.True(Play.Until(() => System.Array.Exists(TipsManager.Instance.GetComponentsInChildren<UILabel>(), l => l.text == "资源或令牌不足")));
        Play.Wait(0.5f);
        // After the build click only WorldWar.income requests may appear, so no fortress request
        // is sent without enough licences.
        Assert.All(server.Requests.GetRange(sent, server.Requests.Count - sent), r => Assert.StartsWith("WorldWar.income", r));
        Assert.Empty(UnityEngine.Engine.Errors);
    }

    [Fact]
    public void J41AnOwnTilesFortressIsBuiltWithAName()
    {
        GameServer server = OpenWorldWar("\"WorldWar.tile\": {\"error\": \"WorldWar.Busy\"}, \"WorldWar.tile {\\\"x\\\":12,\\\"y\\\":13}\": {\"type\": 2, \"x\": 12, \"y\": 13, \"uid\": \"10001\", \"role_name\": \"勇者小明\", " +
            "\"city\": 1, \"id\": 2, \"durable\": 100, \"durable_max\": 100, \"guard_list\": []}, \"WorldWar.fortress\": {\"x\": 12, \"y\": 13, \"expire\": 1765003600}", World.Replace("\"license_num\": 8", "\"license_num\": 12"));
        const string F = W + "/WorldWar/floor/12|13", B = W + "/WorldWar/fortressPanel/buildPanel/Wow3BuildOkPanel";
        Play.Click(F);
        Assert.True(Play.Until(() => Play.Text(F + "/menu/mBtn4/btnTxt4") == "建造"));
        Play.Click(F + "/menu/mBtn4");
        Play.Click(W + "/WorldWar/fortressPanel/buildPanel/buildBtn");
        // The confirm text holds the tile's level and its coordinates (12, 13).
        Assert.Equal("确定在此建造要塞吗?荒地 \n[ffff00]Lv1[-][00ff00](12,13)[-]", Play.Text(B + "/tipTxt"));
        Play.Type(B + "/Input", "南要塞");
        Play.Click(B + "/okBtn");
        // A cancelPrefab clone appears on the tile once the build is accepted.
        Assert.True(Play.Until(() => Play.Find(F + "/cancelPrefab(Clone)") != null));
        // The fortress request carries the site and the typed name.
        Assert.Contains("WorldWar.fortress {\"x\":12,\"y\":13,\"name\":\"南要塞\"}", server.Requests);
        Assert.Empty(UnityEngine.Engine.Errors);
    }

    /// <summary>The fort (its tile's fBtn): a troop recalled; then, upgrading, sped up, and its empty place marching a troop there, whose siege the server then shows.</summary>
    [Fact]
    public void J41AFortsTroopIsRecalledItsUpgradeSpedUpAndATroopMarchesToItsEmptyPlace()
    {
        // fortressInfo is answered twice, first with buildup 0 and then with an upgrade end, so
        // the second opening of the fort shows an upgrade. Retreat, speedFortress, troop, evaluate
        // and attack answers cover the rest of the walk, and the attack answer pushes
        // WorldWar.attackCity.
        GameServer server = OpenWorldWar("\"WorldWar.tile\": {\"error\": \"WorldWar.Busy\"}, \"WorldWar.tile {\\\"x\\\":12,\\\"y\\\":14}\": {\"type\": 7, \"x\": 12, \"y\": 14, \"uid\": \"10001\", \"role_name\": \"勇者小明\", " +
            "\"fortress_id\": 3, \"city\": 1, \"id\": 3, \"name\": \"北要塞\", \"durable\": 80, \"durable_max\": 100, \"guard_list\": []}, \"WorldWar.fortressInfo\": [" + Fort(0) + ", " + Fort(1765003600) + "], " +
            "\"WorldWar.retreat\": {\"troop\": 2}, \"WorldWar.speedFortress\": {}, " + Troop("{}") + ", \"WorldWar.conscriptinfo\": {\"troopid\": 1, \"heros\": {}}, \"WorldWar.evaluate\": {\"val\": 120, \"total\": 300, \"team_num\": 1}, " +
            "\"WorldWar.attack\": {\"data\": {\"taskid\": 9}, \"push\": {\"WorldWar.attackCity\": {\"type\": 1}}}");
        const string T = W + "/WorldWar/floor/12|14", F = "IndexMain/parent/Wow3FortPanel/bottom/Scroll View-/Grid2", B = "IndexMain/parent/Wow3BattlePanel";
        Play.Click(T);
        Assert.True(Play.Until(() => Play.Find(T + "/menu/fBtn") != null));
        Play.Click(T + "/menu/fBtn");
        // 200/500 is the num over max of troop 2 in Fort.
        Assert.True(Play.Until(() => Play.Text(F + "/Wow3BattleItem1/numTxt") == "200/500"));
        // The fort's second place holds no troop and shows as buildable.
        Assert.Equal("可建造", Play.Text(F + "/Wow3BattleItem2/blackTxt"));
        Play.Click(F + "/Wow3BattleItem1/backBtn");
        Play.Click("DialogManager/okBtn");
        // Recalling closes the fort panel's grid.
        Assert.True(Play.Until(() => Play.Find(F) == null));
        Assert.Contains("WorldWar.retreat {\"troop\":2}", server.Requests);
        Play.Click(T);
        Assert.True(Play.Until(() => Play.Find(T + "/menu/fBtn") != null));
        Play.Click(T + "/menu/fBtn");
        Assert.True(Play.Until(() => Play.Find(F + "/Wow3BattleItem2/black") != null));
        // Reopened, the fort carries the upgrade end from the second fortressInfo answer, so the
        // quick button offers a speed-up.
        Play.Click("IndexMain/parent/Wow3FortPanel/bottom/quickBtn");
        Assert.Equal("花费 30 钻石立即完成要塞升级, 确定吗?", Play.Text("DiamondsDialog/context"));
        Play.Click("DiamondsDialog/okBtn");
        // The speed-up request names the fort by its coordinates.
        Assert.True(Play.Until(() => server.Requests.Contains("WorldWar.speedFortress {\"x\":12,\"y\":14}")));
        // Clicking the empty place starts picking a troop to station there.
        Play.Click(F + "/Wow3BattleItem2/black");
        Assert.True(Play.Until(() => Play.Text(B + "/bottom/tipTxt") == "选择驻扎要塞的部队"));
        Play.Click(B + "/itemScrollView/grid/itemObject(Clone)");
        // This text is built from the evaluate answer: total 300 as enemy strength and team_num 1
        // as the troop count, with a green assessment.
        Assert.True(Play.Until(() => Play.Text(B + "/ensurePanel/tip1/tipTxt") == "敌方兵力 300, 部队 1 支, 评估: [00ff00]优势[-]"));
        Play.Click(B + "/ensurePanel/gotoBtn");
        // The siege1 sprite follows the pushed attackCity with type 1.
        Assert.True(Play.Until(() => Play.Find("IndexMain/parent/Wow3SiegeAnimationPanel/siege")?.GetComponent<UISprite>().spriteName == "siege1"));
        // Stationing goes out as an attack with type 10.
        Assert.Contains("WorldWar.attack {\"x\":12,\"y\":14,\"type\":10,\"troop\":1}", server.Requests);
        Assert.Empty(UnityEngine.Engine.Errors);
    }

    /// <summary>The fort at (12, 14): its troop 2, and its upgrade ending at buildup (0: none).</summary>
    private static string Fort(int buildup) => "{\"id\": 3, \"name\": \"北要塞\", \"level\": 2, \"x\": 12, \"y\": 14, \"bonus\": 0, \"buildup\": " + buildup + ", " +
        "\"troop\": [{\"id\": 2, \"power\": 900, \"speed\": 10, \"num\": 200, \"max\": 500, \"place\": 3, \"posmax\": 3, \"heros\": []}]}";

    /// <summary>A troop of the main city (5 places) whose hero, with the given stamina and recruiting, stands in place 1.</summary>
    private static string Troop(string heros) => "\"WorldWar.troop\": {\"rnum\": 50, \"rmax\": 100, \"rexpire\": 0, \"bonus\": 0, \"list\": [{\"id\": 1, \"power\": 1200, \"speed\": 10, \"leader\": 1, " +
        "\"num\": 300, \"max\": 500, \"state\": 0, \"place\": 0, \"posmax\": 5, \"heros\": []}], \"heros\": " + heros + ", \"fortress\": []}, " +
        "\"RoleHero.getHeros\": {\"list\": {\"1\": {\"pid\": 1, \"sysid\": 101, \"name\": \"艾伦\", \"quality\": 3}}}";
    /// <summary>
    /// Hero 1 of troop 1 stands at position 1 with 100 of 200 soldiers; the stamina and conscript
    /// values vary per test.
    /// </summary>
    private static string Hero(int stamina, int conscript = 50) => "{\"1\": {\"num\": 100, \"max\": 200, \"conscript\": " + conscript + ", \"expire\": 1765000300, \"troopid\": 1, \"stamina\": " + stamina + ", \"level\": 12, \"pos\": 1}}";

    [Fact]
    public void J41ATroopWhoseHeroLacksStaminaDoesNotMarch()
    {
        // Hero(5) gives the hero stamina 5, which this test expects to be too low to march.
        GameServer server = OpenWorldWar("\"WorldWar.tile\": {\"error\": \"WorldWar.Busy\"}, \"WorldWar.tile {\\\"x\\\":11,\\\"y\\\":12}\": {\"type\": 2, \"x\": 11, \"y\": 12, \"uid\": \"20001\", " +
            "\"role_name\": \"路人甲\", \"city\": 1, \"id\": 1, \"durable\": 80, \"durable_max\": 100, \"guard_list\": []}, " + Troop(Hero(5)) + ", \"WorldWar.conscriptinfo\": {\"troopid\": 1, \"heros\": {\"1\": 1}}");
        const string B = "IndexMain/parent/Wow3BattlePanel";
        Play.Click(W + "/WorldWar/floor/11|12");
        Assert.True(Play.Until(() => Play.Find(W + "/WorldWar/floor/11|12/menu/mBtn5") != null));
        Play.Click(W + "/WorldWar/floor/11|12/menu/mBtn5");
        Assert.True(Play.Until(() => Play.Find(B + "/itemScrollView/grid/itemObject(Clone)") != null));
        Play.Click(B + "/itemScrollView/grid/itemObject(Clone)");
        Assert.True(Play.Until(() => Play.Text(B + "/ensurePanel/titleTxt") == "攻城确认"));
        Play.Click(B + "/ensurePanel/gotoBtn");
        Assert.True(Play.Until(() => System.Array.Exists(TipsManager.Instance.GetComponentsInChildren<UILabel>(), l => l.text == "英雄体力不足")));
        Play.Wait(0.5f);
        // The march is refused in the client, so no attack request is logged.
        Assert.DoesNotContain(server.Requests, r => r.StartsWith("WorldWar.attack"));
        Assert.Empty(UnityEngine.Engine.Errors);
    }

    /// <summary>The main city's troop (as the prefab holds it: four troop rows, the speed-up's five hero rows pointing at their panels) speeds up its recruiting hero.</summary>
    [Fact]
    public void J41ATroopsRecruitingIsSpedUp()
    {
        // Hero(100) with conscript 50. The speed answer lifts hero 1 to 150 soldiers with
        // conscript 0.
        GameServer server = OpenWorldWar("\"WorldWar.tile\": {\"error\": \"WorldWar.Busy\"}, \"WorldWar.tech\": {\"list\": []}, " + Troop(Hero(100)) + ", " +
            "\"WorldWar.conscriptinfo\": {\"troopid\": 1, \"rnum\": 50, \"rmax\": 100, \"heros\": {\"1\": 1}}, \"WorldWar.speed\": {\"troopid\": 1, \"reserve\": 1, \"rnum\": 0, \"rmax\": 100, " +
            "\"rexpire\": 0, \"list\": [{\"heroid\": 1, \"num\": 150, \"conscript\": 0, \"expire\": 0}]}");
        const string A = M + "/armyPanel";
        Play.Click(W + "/bottomMenu/Grid/mBtn1");
        // 300/500 is troop 1's num over max from Troop.
        Assert.True(Play.Until(() => Play.Text(M + "/sciencePanel/downGrid/mainItem1/numTxt") == "300/500"));
        Play.Click(M + "/sciencePanel/downGrid/mainItem1");
        // 100/200 is the hero's num over max from Hero.
        Assert.True(Play.Until(() => Play.Text(A + "/upGrid/upItem1/numTxt") == "100/200"));
        Play.Click(A + "/accBtn");
        Assert.Equal("[00C0FF]艾伦[-]", Play.Text(A + "/recruitAccPanel/Grid/item1/infobg/FormationItem/heroNameTxt"));
        Play.Click(A + "/recruitAccPanel/accBtn");
        // The hero row takes num 150 from the speed answer.
        Assert.True(Play.Until(() => Play.Text(A + "/upGrid/upItem1/numTxt") == "150/200"));
        // Only the prefix is pinned, so the count after hero id 1 is left open.
        Assert.Contains(server.Requests, r => r.StartsWith("WorldWar.speed {\"troopid\":1,\"list\":\"1:"));
        Assert.Empty(UnityEngine.Engine.Errors);
    }

    /// <summary>The main city's troop recruits (its recruit panel as the prefab holds it: pointing at the army panel and its tip, no fort; each hero row's slider
    /// with its thumb): nothing picked only tips; the slider moved to the full recruits the hero's missing 100.</summary>
    [Fact]
    public void J41ATroopRecruitsWhatItsSliderPicksButNothingWithoutIt()
    {
        // Hero(100, 0) gives a hero with nothing conscripted. The income answer supplies wood and
        // food, and the conscript answer records 100 recruited.
        GameServer server = OpenWorldWar("\"WorldWar.tile\": {\"error\": \"WorldWar.Busy\"}, \"WorldWar.tech\": {\"list\": []}, " + Troop(Hero(100, 0)) + ", " +
            "\"WorldWar.conscriptinfo\": {\"troopid\": 1, \"rnum\": 50, \"rmax\": 100, \"heros\": {\"1\": 1}}, \"WorldWar.income\": {\"data\": {}, \"change\": {\"role\": {\"wood\": 5000, \"food\": 5000}}}, " +
            "\"WorldWar.conscript\": {\"troopid\": 1, \"reserve\": 0, \"list\": [{\"heroid\": 1, \"num\": 100, \"conscript\": 100, \"expire\": 1765000600}]}");
        const string R = M + "/armyPanel/Wow3RecruitPanel";
        Play.Click(W + "/bottomMenu/Grid/mBtn1");
        Assert.True(Play.Until(() => Play.Text(M + "/sciencePanel/downGrid/mainItem1/numTxt") == "300/500"));
        Play.Click(M + "/sciencePanel/downGrid/mainItem1");
        Assert.True(Play.Until(() => Play.Text(M + "/armyPanel/upGrid/upItem1/numTxt") == "100/200"));
        Play.Click(M + "/armyPanel/recruitBtn");
        Assert.Equal("兵力: 100/200", Play.Text(R + "/Grid/item1/infobg/num1Txt"));
        Play.Click(R + "/recruitBtn");
        // With nothing picked, the recruit button only tips. The request check keeps a trailing
        // space so conscriptinfo requests do not count.
        Assert.True(Play.Until(() => System.Array.Exists(TipsManager.Instance.GetComponentsInChildren<UILabel>(), l => l.text == "预备兵不足")));
        Assert.DoesNotContain(server.Requests, r => r.StartsWith("WorldWar.conscript "));
        // Setting the slider to its full value picks the hero's missing 100, which is max 200 less
        // num 100.
        Play.Find(R + "/Grid/item1/infobg/sliderBack/blue").GetComponent<UISlider>().value = 1;
        Assert.Equal("征兵: 100", Play.Text(R + "/Grid/item1/infobg/num2Txt"));
        Play.Click(R + "/recruitBtn");
        Assert.True(Play.Until(() => Play.Find(R) == null));
        // The list field packs hero id and count as 1:100.
        Assert.Contains("WorldWar.conscript {\"troopid\":1,\"list\":\"1:100\",\"reserve\":0}", server.Requests);
        Assert.Empty(UnityEngine.Engine.Errors);
    }

    /// <summary>The policy opens on the exchange once traded (exchange 1): a resource for itself or none only tips; a moved slider trades.</summary>
    [Fact]
    public void J39TheExchangeTradesWoodForStoneButNotForItselfOrNothing()
    {
        // The income answer gives wood at 100 per hour and role stocks of 5000 wood and 1000
        // stone. Setting exchange to 1 makes the policy open on the exchange.
        GameServer server = OpenWorldWar("\"WorldWar.tile\": {\"error\": \"WorldWar.Busy\"}, \"WorldWar.income\": {\"data\": {\"res\": \"1:wood:100\", \"res_max\": 10000, \"rune_max\": 1000}, " +
            "\"change\": {\"role\": {\"wood\": 5000, \"rock\": 1000}}}", World.Replace("\"exchange\": 0", "\"exchange\": 1"));
        const string E = W + "/Wow3PolicyPanel/exchangePanel";
        Play.Click(W + "/bottomMenu/openBtn");
        Play.Click(W + "/bottomMenu/Grid2/mBtn7");
        // The rate +100/h comes from res 1:wood:100.
        Assert.True(Play.Until(() => Play.Text(E + "/resList/res1/wood/woodTxt1") == "+100/h"));
        Assert.Equal("5000", Play.Text(E + "/up/woodFTxt"));
        // Picking wood as the target while wood is the source only tips.
        Play.Click(E + "/up/woodTTxt");
        Assert.True(Play.Until(() => System.Array.Exists(TipsManager.Instance.GetComponentsInChildren<UILabel>(), l => l.text == "该资源尚未解锁")));
        Play.Click(E + "/okBtn1");
        // With the slider still at zero, the trade only tips and no exchange request goes out.
        Assert.True(Play.Until(() => System.Array.Exists(TipsManager.Instance.GetComponentsInChildren<UILabel>(), l => l.text == "请先选择兑换数量")));
        Assert.DoesNotContain(server.Requests, r => r.StartsWith("WorldWar.exchange"));
        // Half of the 5000 wood is 2500, and the confirm text trades it one for one into 2500
        // stone.
        Play.Find(E + "/up/sliderBack1").GetComponent<UISlider>().value = 0.5f;
        Play.Click(E + "/okBtn1");
        Assert.Equal("确定用 2500 木材 兑换 2500 石料 吗?", Play.Text("DialogManager/context"));
        Play.Click("DialogManager/okBtn");
        // The exchange request names the source, the target and the number.
        Assert.True(Play.Until(() => server.Requests.Contains("WorldWar.exchange {\"source\":\"wood\",\"target\":\"rock\",\"num\":2500}")));
        Assert.Empty(UnityEngine.Engine.Errors);
    }

    /// <summary>The targets: one in progress shows its way there; the city rank its two rows with their rewards; the login rewards (the prefab's seven day rows): day 2, reached, is claimed and goes last.</summary>
    [Fact]
    public void J39J42ATargetInProgressAndTheCityRanksShowAndALoginRewardReachedIsClaimed()
    {
        // Seven login reward rows, where day d pays d times 1000 coin. Day 1 has state 2, day 2
        // has state 1, and the rest have 0.
        string days = string.Join(", ", System.Linq.Enumerable.Range(1, 7).Select(d => "{\"id\": " + d + ", \"res\": \"1:coin:" + d * 1000 + "\", \"state\": " + (d == 1 ? 2 : d == 2 ? 1 : 0) + "}"));
        // loginReward answers day 2 with state 2, the target list holds one target at 1 of 2, and
        // the city rank holds two unions.
        GameServer server = OpenWorldWar("\"WorldWar.tile\": {\"error\": \"WorldWar.Busy\"}, \"WorldWar.loginReward\": {\"id\": 2, \"res\": \"1:coin:2000\", \"state\": 2}, " +
            "\"WorldWar.getTargetList\": {\"type\": 1, \"start\": \"2026-12-01\", \"end\": \"2026-12-20\", \"close\": \"2026-12-21\", \"list\": [{\"id\": 2, \"desc\": \"步兵训练 研究到 2 级\", " +
            "\"res\": \"1:coin:2000\", \"num\": 1, \"max\": 2, \"state\": 0}]}, \"WorldWar.cityRankEvent\": {\"end_time\": \"2026-12-20 20:00\", \"close_time\": \"2026-12-21 20:00\", " +
            "\"rank\": [{\"name\": \"晨星盟\", \"score\": 1200}, {\"name\": \"铁血联盟\", \"score\": 800}]}",
            World.Replace("\"login\": {\"reward\": []}", "\"login\": {\"open\": 1, \"end_time\": \"2026-12-20\", \"days\": 2, \"reward\": [" + days + "]}"));
        const string L = "IndexMain/parent/Wow3TargetPanel/loginRewardPanel";
        const string T = "IndexMain/parent/Wow3TargetPanel";
        Play.Click(W + "/targetBtn");
        // The count shows num 1 over max 2 in white.
        Assert.True(Play.Until(() => Play.Text(T + "/wonderPanel/list/item0/countTxt") == "[ffffff]1 / 2[-]"));
        Assert.NotNull(Play.Find(T + "/wonderPanel/list/item0/goBtn"));
        Play.Click(T + "/menuBg/Scroll View/btnGrid/tabBtn5");
        Assert.True(Play.Until(() => Play.Text(T + "/cityRankPanel/Scroll View/Sprite (1)/rank2Obj/rewardNum") == "x300"));
        Assert.Equal("晨星盟", Play.Text(T + "/cityRankPanel/Scroll View/Sprite/rank1Obj/unionName"));
        Play.Click(T + "/menuBg/Scroll View/btnGrid/tabBtn4");
        // The first row shows day 2 because the claimed day 1 has moved to the last row, where its
        // get text is checked.
        Assert.True(Play.Until(() => Play.Text(L + "/grid/item1/titleTxt") == "目标 2"));
        Assert.Equal("已领取", Play.Text(L + "/grid/item7/getTxt"));
        Play.Click(L + "/grid/item1/getBtn");
        // After the claim, day 2 moves to the end too and the first row shows day 3.
        Assert.True(Play.Until(() => Play.Text(L + "/grid/item1/titleTxt") == "目标 3"));
        // The claim is sent by day number.
        Assert.Contains("WorldWar.loginReward {\"day\":2}", server.Requests);
        Assert.Empty(UnityEngine.Engine.Errors);
    }
}
