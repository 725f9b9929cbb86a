/*
 * End-to-end runs of the hero screens against a scripted GameServer. Each test logs in through
 * IndexTests.LoginToIndex with canned replies, taps and drags through Play on object paths, and
 * waits with Play.Until. It then checks label texts, the requests the server recorded and that
 * Engine.Errors stayed empty. Replies are fragments of a JSON object keyed by request name, or by
 * the full request text when only that exact request should match. ToHeros opens the hero panel on
 * its formation page; Drag and Press imitate a finger with the messages the UI listens for.
 */
using UnityEngine;
using Xunit;

/// <summary>The heroes (HerosPanel, its formation, star, exp, advance and gem pages), opened from Index.</summary>
public class HeroTests
{
    /// <summary>
    /// Hero 1 is placed at pos 1 and hero 2 at pos 0, so only hero 2 sits in the formation's list;
    /// the MAX text is replaced by the wanted level cap before use.
    /// </summary>
    private const string Heros = "\"RoleHero.getHeros\": {\"list\": {" +
        "\"1\": {\"pid\": 1, \"sysid\": 101, \"name\": \"艾伦\", \"level\": 12, \"level_max\": MAX, \"exp\": 300, \"quality\": 3, \"hp\": 1200, \"atk\": 150, \"cpi\": 980, \"pos\": 1, \"skill_level\": 1, \"open_skill\": 1}, " +
        "\"2\": {\"pid\": 2, \"sysid\": 102, \"name\": \"莉娜\", \"level\": 8, \"exp\": 100, \"quality\": 2, \"hp\": 900, \"atk\": 120, \"cpi\": 620, \"pos\": 0}}}";

    private const string Panel = "IndexMain/parent/HerosPanel";

    /// <summary>
    /// Waits for the hero data, fixes the formation limit at 5 and opens the heroes, so the online
    /// count reads 1/5 from the one placed hero. levelMax only takes effect when the heros text
    /// holds MAX.
    /// </summary>
    private static GameServer ToHeros(int level, string more, int levelMax = 30, string heros = Heros)
    {
        GameServer server = IndexTests.LoginToIndex(level, heros.Replace("MAX", levelMax.ToString()) + ", " + more);
        Assert.True(Play.Until(() => BaseMonoBehaviour.Data.hero.Init));
        // Set after the data has loaded and before the panel opens, so the panel builds with a
        // limit of 5.
        BaseMonoBehaviour.Data.role.fight_max = 5;
        Play.Click("IndexMain/parent/IndexPanel/heroBtn");
        Assert.True(Play.Until(() => Play.Text(Panel + "/panel1/onlineTxt") == "1/5"));
        return server;
    }

    /// <summary>Drags a hero (its list item or its place) onto a place, as the player's finger does.</summary>
    private static void Drag(string from, string onto)
    {
        Play.Find(from).SendMessage("OnDragStart");
        // The target is the hovered object only while OnDragEnd is sent, and is cleared right
        // after.
        UICamera.hoveredObject = Play.Find(onto);
        Play.Find(from).SendMessage("OnDragEnd");
        UICamera.hoveredObject = null;
        Engine.Frame();
    }

    [Fact]
    public void J15J17TheFormationShowsTheHeroesAPickedOnesCardAndAHeroDraggedOntoAnOpenPlaceGoesInButNotOntoALockedOne()
    {
        // The sethero reply moves hero 2 to pos 2, which is what the formation shows after the
        // second drag.
        GameServer server = ToHeros(12, "\"RoleTeam.sethero\": {\"data\": {\"combo\": []}, \"change\": {\"hero\": {\"2\": " +
            "{\"pid\": 2, \"sysid\": 102, \"name\": \"莉娜\", \"level\": 8, \"quality\": 2, \"cpi\": 620, \"pos\": 2}}}}, \"Comment.getCount\": {\"count\": 3}");
        string formation = Panel + "/panel1";
        // Quality 3 is shown in [00C0FF] and quality 2 in [00FF00]; the header adds the level.
        Assert.Equal("[00C0FF]艾伦[-]", Play.Text(formation + "/bg/FormationItem1/heroNameTxt"));
        Assert.Equal("[00C0FF]艾伦[-]  Lv.12", Play.Text(formation + "/heroNameTxt"));
        Assert.Equal("[00FF00]莉娜[-]", Play.Text(formation + "/scroll/grid/heroItem(Clone)/heroNameTxt"));
        Assert.Equal("未开启", Play.Text(formation + "/bg/FormationItem6/heroNameTxt"));

        // The sixth place is locked, so a drop there sends nothing. A drop on place 2 sends pos 2
        // with pid 2, fills that place, raises the count to 2/5 and takes the hero out of the
        // list.
        Drag(formation + "/scroll/grid/heroItem(Clone)", formation + "/bg/FormationItem6/con");
        Assert.DoesNotContain(server.Requests, r => r.StartsWith("RoleTeam"));
        Drag(formation + "/scroll/grid/heroItem(Clone)", formation + "/bg/FormationItem2/con");
        Assert.True(Play.Until(() => Play.Text(formation + "/onlineTxt") == "2/5"));
        Assert.Equal("[00FF00]莉娜[-]", Play.Text(formation + "/bg/FormationItem2/heroNameTxt"));
        Assert.Null(Play.Find(formation + "/scroll/grid/heroItem(Clone)"));
        Assert.Equal(new[] { "RoleTeam.sethero {\"pos\":2,\"pid\":2}" }, server.Requests.FindAll(r => r.StartsWith("RoleTeam")));

        // another page, then the formation's tab again
        Play.Click(Panel + "/btn4");
        Play.Click(Panel + "/btn1");
        // Coming back to the formation tab leaves no page 4 behind.
        Assert.Null(Play.Find(Panel + "/panel4"));
        // Picking place 1 and then info opens the card of hero 1, with its skill at skill_level 1.
        Play.Click(formation + "/bg/FormationItem1/con");
        Play.Click(formation + "/infoBtn");
        Assert.Equal("[00C0FF]艾伦[-]", Play.Text("IndexMain/parent/CardPanel/heroNameTxt"));
        Assert.Equal("[f5d174]王国斩 Lv.1[-]", Play.Text("IndexMain/parent/CardPanel/sroll/grid/skillItem(Clone)/skillTxt"));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void J16TheStarAdvanceAndExpPagesAndARowsExpCardsSendTheirRequestsAndShowTheirResults()
    {
        // The addexp reply is keyed by its full arguments, so it answers only the exp card
        // request, with exp 800 and cpi 1000.
        GameServer server = ToHeros(12, "\"RoleItem.list\": {\"list\": [{\"id\": 3, \"sysid\": \"4101\", \"num\": 1}, {\"id\": 4, \"sysid\": \"food_1\", \"num\": 10}, {\"id\": 5, \"sysid\": \"exp_hero_card_1\", \"num\": 1}]}, " +
            "\"RoleHero.addexp {\\\"pid\\\":1,\\\"sysid\\\":\\\"exp_hero_card_1\\\",\\\"num\\\":1}\": {\"data\": {}, \"change\": {\"bag\": {\"list\": []}, \"hero\": {\"1\": " +
            "{\"pid\": 1, \"sysid\": 101, \"name\": \"艾伦\", \"level\": 12, \"exp\": 800, \"quality\": 3, \"cpi\": 1000, \"pos\": 1}}}}, " +
            "\"RoleWake.getinfo\": {\"1\": {\"level\": 0, \"skill_level\": 1, \"stones\": {\"s1\": \"1001\", \"s2\": \"1001\", \"s3\": \"1001\", \"s4\": \"1001\", \"s5\": \"1001\"}}}, " +
            "\"RoleWake.start\": {\"data\": {\"pid\": 1, \"level\": 1, \"skill_level\": 1, \"stones\": {}}, \"change\": {\"hero\": {\"1\": " +
            "{\"pid\": 1, \"sysid\": 101, \"name\": \"艾伦\", \"level\": 12, \"level_max\": 30, \"quality\": 3, \"atk\": 165, \"pos\": 1, \"skill_level\": 1, \"open_skill\": 1, \"wake_level\": 1, \"star_step\": 1}}}}");
        // The star page's button sends RoleWake.start, and its reply brings the success view with
        // the skill.
        Play.Click(Panel + "/btn3");
        Assert.True(Play.Until(() => Play.Find(Panel + "/panel3/starBtn") != null));
        Play.Click(Panel + "/panel3/starBtn");
        Assert.True(Play.Until(() => Play.Text(Panel + "/panel3/success/skillNameTxt") == "[00C0FF]王国斩[-]"));
        Assert.Equal("对前排敌人造成 340 点伤害", Play.Text(Panel + "/panel3/success/skillTxt"));

        Play.Click(Panel + "/btn4");
        // The upgrade panel exists only after a row's upBtn is tapped; it asks for one card, of
        // which the bag holds one.
        Assert.Null(Play.Find(Panel + "/panel4/upgradePanel"));
        Play.Click(Panel + "/panel4/list/grid/heroObject(Clone)/upBtn");
        Assert.Equal("需要[E040FF]骑士艾伦卡[-]( 1 / 1 )", Play.Text(Panel + "/panel4/upgradePanel/needTxt"));
        Play.Click(Panel + "/panel4/upgradePanel/upBtn");

        Play.Click(Panel + "/btn2");
        Assert.Equal("[00C0FF]艾伦[-] Lv.13", Play.Text(Panel + "/panel2/heroNameTxt2"));
        // Holding the food button for 0.2 s sends one addexp with num 6, and the count drops from
        // 10 to 4.
        Press(Panel + "/panel2/foodBtn1", 0.2f);
        Assert.True(Play.Until(() => server.Requests.Exists(r => r.StartsWith("RoleHero.addexp"))));
        Assert.Equal("拥有 4", Play.Text(Panel + "/panel2/foodBtn1/hasTxt"));

        Play.Click(Panel + "/btn4");
        // The exp panel's book uses the exp card. Its keyed reply empties the bag and sets cpi
        // 1000 and exp 800, shown as a bar filled 800 / 1500.
        Play.Click(Panel + "/panel4/list/grid/heroObject(Clone)/expBtn");
        Assert.Equal("[00C0FF]艾伦[-]", Play.Text(Panel + "/panel4/expPanel/nameTxt"));
        Play.Click(Panel + "/panel4/expPanel/book1/btn1");
        Assert.True(Play.Until(() => Play.Text(Panel + "/panel4/expPanel/cpiTxt") == "战力 1000"));
        Assert.Equal("拥有：0", Play.Text(Panel + "/panel4/expPanel/book1/countTxt"));
        Assert.Equal(800 / 1500f, Play.Find(Panel + "/panel4/expPanel/line").GetComponent<UISprite>().fillAmount);
        // Requests in order: wake, upgrade, food exp, card exp.
        Assert.Equal(new[] { "RoleWake.start {\"pid\":1}", "RoleUpgrade.start {\"pid\":1}", "RoleHero.addexp {\"pid\":1,\"sysid\":\"food_1\",\"num\":6}",
            "RoleHero.addexp {\"pid\":1,\"sysid\":\"exp_hero_card_1\",\"num\":1}" },
            server.Requests.FindAll(r => r.StartsWith("RoleWake.start") || r.StartsWith("RoleUpgrade") || r.StartsWith("RoleHero.addexp")));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void J16AHeroAtItsLevelCapTakesNoExp()
    {
        // A cap of 12 equals the hero's level 12, so the exp page shows the full-level text and
        // holding food sends nothing.
        GameServer server = ToHeros(12, "\"RoleItem.list\": {\"list\": [{\"id\": 4, \"sysid\": \"food_1\", \"num\": 10}]}", 12);
        Play.Click(Panel + "/btn2");
        Assert.Equal("已满级", Play.Text(Panel + "/panel2/heroNameTxt2"));
        Press(Panel + "/panel2/foodBtn1", 0.2f);
        // An extra wait gives a late request time to show up before checking that none was sent.
        Play.Wait(0.2f);
        Assert.Equal("拥有 10", Play.Text(Panel + "/panel2/foodBtn1/hasTxt"));
        Assert.DoesNotContain(server.Requests, r => r.StartsWith("RoleHero.addexp"));
        Assert.Empty(Engine.Errors);
    }

    /// <summary>A finger held on a button for a while, then lifted.</summary>
    private static void Press(string path, float seconds)
    {
        // OnPress true and then false, with the wait between, imitates holding the finger; one
        // frame follows the release.
        Play.Find(path).SendMessage("OnPress", true);
        Play.Wait(seconds);
        Play.Find(path).SendMessage("OnPress", false);
        Engine.Frame();
    }

    [Fact]
    public void J15AnotherPlayerLookedAtFromTheChatShowsHisHeroes()
    {
        // The chat log holds one message from uid 20001, and Role.info answers for that uid with
        // one placed hero out of open 5.
        GameServer server = IndexTests.LoginToIndex(12, "\"Chat.logs\": {\"list1\": [{\"type\": 1, \"uid\": \"20001\", \"name\": \"路人甲\", \"msg\": \"大家好\"}]}, " +
            "\"Role.info\": {\"uid\": \"20001\", \"role_name\": \"路人甲\", \"open\": 5, \"level\": 15, \"quality\": 3, \"cpi\": 3200, \"league_id\": 0, " +
            "\"heros\": [{\"pid\": 7, \"sysid\": 101, \"name\": \"艾伦\", \"level\": 15, \"quality\": 3, \"cpi\": 1600, \"pos\": 1}], \"equip\": [], \"combat_logs\": []}");
        Play.Click("IndexMain/parent/IndexPanel/chatBtn");
        Assert.True(Play.Until(() => Play.Find("IndexMain/chatPanel/list1/grid/leftObject(Clone)") != null));
        Play.Wait(0.5f);
        // Tapping the message row opens its menu, whose look button requests Role.info for the
        // sender.
        Play.Click("IndexMain/chatPanel/list1/grid/leftObject(Clone)");
        Play.Click("IndexMain/chatPanel/menu/lookBtn");
        Assert.True(Play.Until(() => Play.Text("IndexMain/parent/PlayerInfoPanel/nameTxt") == "[00C0FF]路人甲[-]"));
        // The other player's one hero at pos 1 against open 5 gives 1/5.
        Assert.Equal("1/5", Play.Text("IndexMain/parent/PlayerInfoPanel/onlineTxt"));
        Assert.Equal("距下一级还需 13600 经验", Play.Text("IndexMain/parent/PlayerInfoPanel/expTxt"));
        Assert.Equal("[00C0FF]艾伦[-]", Play.Text("IndexMain/parent/PlayerInfoPanel/bg/formation/HeroInfoItem1/heroNameTxt"));
        Assert.Contains("Role.info {\"uid\":\"20001\"}", server.Requests);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void J21FiveHeroCardsOfAStarMergeFromTheEquipmentsMergeButtonAndTheHeroGotShows()
    {
        string cards = "";
        // Five bag entries of card 4102 with ids 1 to 5, joined by ", " with none before the
        // first.
        for (int i = 1; i <= 5; i++) cards += (i > 1 ? ", " : "") + "{\"id\": " + i + ", \"sysid\": \"4102\", \"num\": 1}";
        GameServer server = IndexTests.LoginToIndex(12, "\"RoleItem.list\": {\"data\": {\"list\": [" + cards + "]}, \"change\": {\"role\": {\"server_day\": 9}}}, \"RoleMerge.hero\": {\"heroid\": \"4101\", \"soul\": 10}, " +
            "\"RoleTeam.getinfo\": {\"list\": [{\"type\": 1, \"equip\": {}, \"effect\": {}, \"cpi\": 980}]}");
        Play.Click("IndexMain/parent/IndexPanel/equipBtn");
        // Waits for the equipment data's team list before going to the merge screen.
        Assert.True(Play.Until(() => BaseMonoBehaviour.Data.equip.teamList != null));
        Play.Click("IndexMain/parent/EquipPanel/mergyBtn");
        Play.Click("IndexMain/parent/MergyPanel/heroToggle");
        Play.Click("IndexMain/parent/MergyPanel/herosPanel/autoBtn");
        // The auto button picks all five cards of the star, shown as 5/5, and the merge sends
        // their bag ids joined by commas.
        Assert.Equal("一星:[00ff00]5/5[-]", Play.Text("IndexMain/parent/MergyPanel/herosPanel/quickPanel/countTxt1"));
        Play.Click("IndexMain/parent/MergyPanel/herosPanel/quickPanel/btn1");
        // The reply's heroid 4101 and soul 10 are what the result shows.
        Assert.True(Play.Until(() => Play.Text("IndexMain/parent/MergyPanel/herosPanel/itemNameTxt") == "[E040FF]骑士艾伦卡[-]"));
        Assert.Equal("x10", Play.Text("IndexMain/parent/MergyPanel/herosPanel/getItem2/countTxt"));
        Assert.Contains("RoleMerge.hero {\"data\":\"1,2,3,4,5\"}", server.Requests);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void J16TheGemPageShowsAHerosOwnWeaponAndSendsItsLevelUp()
    {
        // A custom heros text with one hero 3 at gem_level 0 replaces the default. It holds no
        // MAX, so the cap of 30 is unused, and Gem.up's change raises gem_level to 1.
        GameServer server = ToHeros(20, "\"RoleItem.list\": {\"list\": [{\"id\": 1, \"sysid\": \"1001\", \"num\": 5}]}, \"Gem.up\": {\"data\": {}, \"change\": {\"hero\": {\"3\": {\"pid\": 3, \"sysid\": 103, \"name\": \"亚瑟\", \"level\": 10, \"quality\": 5, \"pos\": 1, \"gem_level\": 1, \"gem_cpi\": 50}}}}", 30,
            "\"RoleHero.getHeros\": {\"list\": {\"3\": {\"pid\": 3, \"sysid\": 103, \"name\": \"亚瑟\", \"level\": 10, \"quality\": 5, \"cpi\": 1300, " +
            "\"pos\": 1, \"gem_level\": 0, \"gem_wake\": 0}}}");
        const string Gem = Panel + "/panel5/downBg/formationObj";
        Play.Click(Panel + "/btn5");
        Assert.Equal("[FF9900]圣剑[-]", Play.Text(Gem + "/treasureSp/nameTxt"));
        // The bag holds 5 of item 1001 against the 2 the level-up needs, hence the green 5/2.
        Assert.Equal("[00ff00]5/2[-]", Play.Text(Gem + "/levelUp/lItemBox1/countTxt"));
        Play.Click(Gem + "/levelUp/upBtn");
        Assert.True(Play.Until(() => Play.Text(Gem + "/treasureSp/levelTxt") == "Lv.1"));
        // At the new level the level-up part is gone.
        Assert.Null(Play.Find(Gem + "/levelUp"));
        Assert.Contains("Gem.up {\"pid\":3}", server.Requests);
        Assert.Empty(Engine.Errors);
    }

    /// <summary>
    /// Wake info for hero 1 with stones in s1 to s3 and s4, s5 empty.
    /// </summary>
    private const string Stones = "\"RoleWake.getinfo\": {\"1\": {\"level\": 0, \"skill_level\": 1, \"stones\": {\"s1\": \"stone_1\", \"s2\": \"stone_1\", \"s3\": \"stone_1\", \"s4\": \"\", \"s5\": \"\"}}}, ";

    [Fact]
    public void J16AStoneIsSetFromTheBagAMissingOneIsMergedAndTheWakePanelWakesAHero()
    {
        // The bag has 4 of stone_1. RoleWake.set fills s4, RoleWake.merge adds one stone_2, and
        // RoleWake.start gives the hero a wake_id.
        GameServer server = ToHeros(12, Stones + "\"RoleItem.list\": {\"list\": [{\"id\": 5, \"sysid\": \"stone_1\", \"num\": 4}]}, " +
            "\"RoleWake.set\": {\"pid\": 1, \"level\": 0, \"skill_level\": 1, \"stones\": {\"s1\": \"stone_1\", \"s2\": \"stone_1\", \"s3\": \"stone_1\", \"s4\": \"stone_1\"}}, " +
            "\"RoleWake.merge\": {\"data\": {}, \"change\": {\"bag\": {\"list\": [{\"id\": 6, \"sysid\": \"stone_2\", \"num\": 1}]}}}, " +
            "\"RoleWake.start\": {\"data\": {}, \"change\": {\"hero\": {\"1\": {\"pid\": 1, \"sysid\": 101, \"name\": \"艾伦\", \"level\": 12, \"quality\": 3, \"pos\": 1, \"wake_id\": 1}}}}");
        const string Stone = Panel + "/panel3";
        Play.Click(Panel + "/btn3");
        Assert.True(Play.Until(() => Play.Find(Stone + "/hbg/bgDown/state14") != null));
        // Tapping state14 opens the stone panel with 4 owned against 1 needed. Awaking sends set
        // with pos 4, after which state04 shows a box.
        Play.Click(Stone + "/hbg/bgDown/state14");
        Assert.Equal("[00ff00]4/1[-]", Play.Text(Stone + "/wakePanel/countTxt"));
        Assert.Equal("攻击 [00ff00]+10[-]", Play.Text(Stone + "/wakePanel/bg/Grid/txt1"));
        Play.Click(Stone + "/wakePanel/awakeBtn");
        Assert.True(Play.Until(() => Play.Find(Stone + "/hbg/bgDown/state04/box") != null));

        // state05 opens the stone merge needing 3 of stone_1; with 4 owned the count is green and
        // the gold cost is shown.
        Play.Click(Stone + "/hbg/bgDown/state05");
        Assert.Equal("[00ff00]4 / 3[-]", Play.Text(Stone + "/mergyPanel/downCountTxt1"));
        Assert.Equal("消耗金币 1000", Play.Text(Stone + "/mergyPanel/costTxt"));
        Play.Click(Stone + "/mergyPanel/okBtn");
        Assert.True(Play.Until(() => Play.Find(Stone + "/hbg/bgDown/state15") != null));

        Play.Click(Panel + "/btn4");
        Transform grid = Play.Find(Panel + "/panel4/list/grid").transform; // 艾伦's row
        // The row is found by its name label rather than by its position in the grid.
        for (int i = 0; i < grid.childCount; i++)
            if (grid.GetChild(i).Find("nameTxt").GetComponent<UILabel>().text.Contains("艾伦")) grid.GetChild(i).Find("awakeBtn").gameObject.SendMessage("OnClick");
        Assert.Equal("[00C0FF]王国斩[-]", Play.Text(Panel + "/panel4/wakePanel/skillTxt"));
        Play.Click(Panel + "/panel4/wakePanel/awakeBtn");
        Assert.True(Play.Until(() => Play.Find(Panel + "/panel4/wakePanel/winStar") != null));
        // Requests in order: set at pos 4, merge for stone_2, start.
        Assert.Equal(new[] { "RoleWake.set {\"pid\":1,\"pos\":4}", "RoleWake.merge {\"id\":\"stone_2\"}", "RoleWake.start {\"pid\":1}" },
            server.Requests.FindAll(r => r.StartsWith("RoleWake.set") || r.StartsWith("RoleWake.merge") || r.StartsWith("RoleWake.start")));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void J16WithTooFewStonesTheMergeIsDisabledAndItsSourceTipsWhereItDrops()
    {
        // Only 2 of stone_1 against 3 needed, so the count is white and the merge button is
        // disabled.
        GameServer server = ToHeros(12, Stones + "\"RoleItem.list\": {\"list\": [{\"id\": 5, \"sysid\": \"stone_1\", \"num\": 2}]}");
        const string Stone = Panel + "/panel3";
        Play.Click(Panel + "/btn3");
        Assert.True(Play.Until(() => Play.Find(Stone + "/hbg/bgDown/state05") != null));
        Play.Click(Stone + "/hbg/bgDown/state05");
        Assert.Equal("[ffffff]2 / 3[-]", Play.Text(Stone + "/mergyPanel/downCountTxt1"));
        Assert.False(Play.Find(Stone + "/mergyPanel/okBtn").GetComponent<UIButton>().isEnabled);
        // The source button only shows a tip about where the stone drops; no merge is sent.
        Play.Click(Stone + "/mergyPanel/getBtn");
        Assert.Equal("探索到第 3 层后可获取", Play.Text("TipsManager/Tip(Clone)"));
        Assert.DoesNotContain(server.Requests, r => r.StartsWith("RoleWake.merge"));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void J15AHerosStoryOpensFromTheListAndIsClaimedAndTheShareShowsTheRoleAndItsBestHero()
    {
        // Replacing the closing }}} of the default heros, which appears only at its end, appends
        // hero 4 at pos 4 with master 1.
        GameServer server = IndexTests.LoginToIndex(12, "\"RoleScout.getHeroNews\": {\"list\": [103]}, \"RoleScout.getHeroReward\": {\"uid\": 103}, " +
            Heros.Replace("MAX", "30").Replace("}}}", "}, \"4\": {\"pid\": 4, \"sysid\": 101, \"name\": \"勇者小明\", \"mod\": \"hero101\", \"quality\": 3, \"cpi\": 900, \"master\": 1, \"pos\": 4}}}"));
        // This test does not go through ToHeros, so it waits for the hero data itself.
        Assert.True(Play.Until(() => BaseMonoBehaviour.Data.hero.Init));
        Play.Click("IndexMain/parent/IndexPanel/heroStoryBtn");
        const string Story = "IndexMain/parent/HeroStoryPanel";
        Assert.True(Play.Until(() => Play.Text(Story + "/list/grid/itemObject(Clone)/titleTxt") == "[FF9900]亚瑟[-]的故事"));
        // Opening the story for uid 103 shows its details; claiming sends id 103 and removes the
        // item from the list.
        Play.Click(Story + "/list/grid/itemObject(Clone)/openBtn");
        Assert.Equal("武器: 圣剑", Play.Text(Story + "/panel/txt5"));
        Assert.Equal("x1", Play.Text(Story + "/panel/item1/countTxt"));
        Play.Click(Story + "/panel/okBtn");
        Assert.True(Play.Until(() => Play.Find(Story + "/list/grid/itemObject(Clone)") == null));
        Assert.Contains("RoleScout.getHeroReward {\"id\":103}", server.Requests);

        Play.Click("IndexMain/parent/IndexPanel/heroShareBtn");
        const string Share = "IndexMain/parent/HeroSharePanel";
        // The best model is hero 1, the highest cpi here (980 against 900 and 620). Place 4 holds
        // hero 4, and the empty place 2 shows its empty text.
        Assert.Equal("[00C0FF]艾伦[-]", Play.Text(Share + "/bestModel/heroNameTxt"));
        Assert.Equal("[00C0FF]勇者小明[-]", Play.Text(Share + "/items-/FormationItem4/heroNameTxt"));
        Assert.Equal("空", Play.Text(Share + "/items-/FormationItem2/heroNameTxt"));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void J15AHeroPickedInTheFormationIsFiredAndLeavesTheListButOneDroppedOnTheFireSignOnlyTips()
    {
        GameServer server = ToHeros(12, "\"RoleHero.getSellRes\": {\"res\": \"3:4102:1;3:1001:2\"}, \"RoleHero.sell\": {\"data\": {}, \"change\": {\"hero_del\": [2]}}");
        string formation = Panel + "/panel1";
        // A drop on the fire sign only tips that a hero must be tapped first; no sell request
        // follows.
        Drag(formation + "/scroll/grid/heroItem(Clone)", formation + "/fireOut");
        Assert.Equal("请点击英雄后遣散", Play.Text("TipsManager/Tip(Clone)"));
        Assert.DoesNotContain(server.Requests, r => r.Contains("Sell") || r.StartsWith("RoleHero.sell"));

        Play.Click(formation + "/scroll/grid/heroItem(Clone)/con");
        Play.Click(formation + "/sayBtn");
        // sayBtn asks RoleHero.getSellRes for hero 2; the wait ends once getTxt no longer reads
        // 返还.
        Assert.True(Play.Until(() => Play.Text(formation + "/fireOutPanel/getTxt") is string t && t != "返还"));
        Assert.Equal("确定遣散[00FF00]莉娜[-]?", Play.Text(formation + "/fireOutPanel/title"));
        // The return text starts with the first entry of the res, a card counted 1.
        Assert.StartsWith("[00C0FF]精灵莉娜卡[-] X 1", Play.Text(formation + "/fireOutPanel/getTxt"));
        // Confirming sends sell with master 0, and the hero_del reply removes hero 2 from the data
        // and from the list.
        Play.Click(formation + "/fireOutPanel/okBtn");
        Assert.True(Play.Until(() => Play.Find(formation + "/scroll/grid/heroItem(Clone)") == null));
        Assert.Null(BaseMonoBehaviour.Data.hero.getHeroInfo(2));
        Assert.Equal(new[] { "RoleHero.getSellRes {\"pid\":2}", "RoleHero.sell {\"pid\":2,\"master\":0}" }, server.Requests.FindAll(r => r.Contains("Sell") || r.StartsWith("RoleHero.sell")));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void J18AnEquipmentIsExchangedForSoulsAndSixOfAKindMergeIntoANewOneButFewerLeaveTheMergeOff()
    {
        string bag = "";
        // Six bag entries of equipment 2001 at level 1, ids 21 to 26.
        for (int i = 1; i <= 6; i++) bag += (i > 1 ? ", " : "") + "{\"id\": " + (20 + i) + ", \"sysid\": \"2001\", \"num\": 1, \"level\": 1}";
        // One offer whose STATUS is 0 in the info reply and 1 in the exchange reply.
        string offer = "\"flush_num\": 1, \"list\": [{\"price\": 300, \"status\": STATUS, \"item\": {\"id\": 11, \"sysid\": \"2001\", \"num\": 1, \"level\": 2, \"cpi\": 60}}]";
        GameServer server = IndexTests.LoginToIndex(12, "\"RoleItem.list\": {\"list\": [" + bag + "]}, " +
            "\"RoleTeam.getinfo\": {\"list\": [{\"type\": 1, \"equip\": {}, \"effect\": {}, \"cpi\": 980}]}, \"RoleMerge.info\": {" + offer.Replace("STATUS", "0") + "}, " +
            "\"RoleMerge.exchange\": {\"data\": {" + offer.Replace("STATUS", "1") + "}, \"change\": {\"role\": {\"merge_point\": 200}}}, \"RoleMerge.equip\": {\"list\": \"3:2001:1:3;3:1001:10\"}");
        const string Exchange = "IndexMain/parent/EquipExchangePanel";
        Play.Click("IndexMain/parent/IndexPanel/equipExchangeBtn");
        Assert.True(Play.Until(() => Play.Text(Exchange + "/item1/nameTxt") == "[FFFFFF]铁剑[-]+2"));
        // The info reply's flush_num is 1, and the text reads 2/3 free refreshes.
        Assert.Equal("免费刷新 2/3", Play.Text(Exchange + "/countTxt"));
        Play.Click(Exchange + "/item1/changeBtn");
        Assert.Equal("花费 300 灵魂兑换 [FFFFFF]铁剑[-]?", Play.Text("DialogManager/context"));
        Play.Click("DialogManager/okBtn");
        // After confirming the 300 soul price, the offer loses its button and shows its exchanged
        // status. The soul count takes merge_point 200 from the change.
        Assert.True(Play.Until(() => Play.Find(Exchange + "/item1/changeBtn") == null));
        Assert.Equal("已兑换", Play.Text(Exchange + "/item1/statusTxt"));
        Assert.Equal("200", Play.Text(Exchange + "/soulTxt"));
        Play.Click(Exchange + "/returnBtn");

        Play.Click("IndexMain/parent/IndexPanel/equipBtn");
        Assert.True(Play.Until(() => BaseMonoBehaviour.Data.equip.teamList != null));
        Play.Click("IndexMain/parent/EquipPanel/mergyBtn");
        // The merge sends all six bag ids and shows the reply's items: the equipment at level 3
        // and a second item.
        Play.Click("IndexMain/parent/MergyPanel/equipPanel/okBtn");
        Assert.True(Play.Until(() => Play.Text("IndexMain/parent/MergyPanel/equipPanel/getText1") == "[FFFFFF]铁剑[-]+3"));
        Assert.Equal("[00FF00]体力药水[-]", Play.Text("IndexMain/parent/MergyPanel/equipPanel/getText2"));
        // The RoleMerge.e prefix catches both the exchange and the equip requests.
        Assert.Equal(new[] { "RoleMerge.exchange {\"id\":1}", "RoleMerge.equip {\"data\":\"21,22,23,24,25,26\"}" }, server.Requests.FindAll(r => r.StartsWith("RoleMerge.e")));

        // The substring past the first "}, " drops the first entry, leaving ids 22 to 26. After
        // the merge page is tapped again, its button, with five of six, is disabled.
        BaseMonoBehaviour.Data.bag.initData(LitJson.JsonMapper.ToObject("{\"list\": [" + bag.Substring(bag.IndexOf("}, ") + 3) + "]}")); // five left
        Play.Click("IndexMain/parent/MergyPanel/equipPanel/effectBlack");
        Assert.False(Play.Find("IndexMain/parent/MergyPanel/equipPanel/okBtn").GetComponent<UIButton>().isEnabled);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void J15TheFormationsMajorButtonShowsTheWeaponTypesAndAnotherIsMadeTheMain()
    {
        // Five weapon types, with type 1 as the master; setWeaponType answers master 2.
        GameServer server = ToHeros(12, "\"RoleTeam.getWeaponTypes\": {\"master\": 1, \"list\": [{\"type\": 1, \"level\": 1, \"cpi\": 120}, {\"type\": 2, \"level\": 1, \"cpi\": 80}, " +
            "{\"type\": 3, \"level\": 1, \"cpi\": 60}, {\"type\": 4, \"level\": 1, \"cpi\": 0}, {\"type\": 5, \"level\": 1, \"cpi\": 0}]}, \"RoleTeam.setWeaponType\": {\"master\": 2}");
        const string Major = "IndexMain/parent/HeroMajorPanel1";
        Play.Click(Panel + "/panel1/majorBtn");
        Assert.True(Play.Until(() => Play.Text(Major + "/majorLevelTxt") == "战士专精 Lv.1"));
        Assert.Equal("战士: 代表英雄 [E040FF]艾伦[-], 站位 前排", Play.Text(Major + "/introDesc1Txt"));
        Assert.Equal("升级需要 经验书 x2 (拥有 [FF0000]0[-])", Play.Text(Major + "/majorNeedTxt"));
        Assert.False(Play.Find(Major + "/okBtn").GetComponent<UIButton>().isEnabled); // the main one already
        // Choosing the second type and confirming sends type 2 and shows a tip.
        Play.Click(Major + "/equip2");
        Play.Click(Major + "/okBtn");
        Assert.True(Play.Until(() => Play.Text("TipsManager/Tip(Clone)") == "主修职业已更换"));
        Assert.Contains("RoleTeam.setWeaponType {\"type\":2}", server.Requests);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void J18TheComposeShowsItsMaterialsAndLuckAndComposesAnEquipment()
    {
        // composeInfo's 1_1 entry carries value 30, shown as luck 30/100, and the compose reply's
        // value 40 becomes 40/100.
        GameServer server = IndexTests.LoginToIndex(12, "\"RoleItem.list\": {\"list\": [{\"id\": 2, \"sysid\": \"2001\", \"num\": 1}, {\"id\": 3, \"sysid\": \"1001\", \"num\": 2}, " +
            "{\"id\": 4, \"sysid\": \"1002\", \"num\": 1}, {\"id\": 5, \"sysid\": \"stone_1\", \"num\": 1}]}, " +
            "\"RoleMerge.composeInfo\": {\"logs\": [], \"show\": {\"1_1\": {\"key\": 4, \"value\": 30}, \"1_2\": {\"key\": 4, \"value\": 0}, \"1_3\": {\"key\": 4, \"value\": 0}}}, " +
            "\"RoleMerge.compose\": {\"type\": 1, \"level\": 1, \"show\": 4, \"value\": 40, \"item\": {\"id\": 27, \"sysid\": \"2001\", \"num\": 1, \"level\": 2, \"cpi\": 70}}");
        const string Compose = "IndexMain/parent/NewEquipMergePanel";
        Play.Click("IndexMain/parent/IndexPanel/equipComposeBtn");
        Assert.True(Play.Until(() => Play.Text(Compose + "/progressTxt") == "[FF9900]幸运值 30/100[-]"));
        // The bag's two of 1001 and one stone_1 meet the needs, shown as 2/2 and 1/1.
        Assert.Equal("[00FF00]2/2", Play.Text(Compose + "/composeItem2/itemBox/countTxt"));
        Assert.Equal("[00FF00]1/1", Play.Text(Compose + "/stoneTxt"));
        Play.Click(Compose + "/composeBtn");
        Assert.True(Play.Until(() => Play.Text(Compose + "/awardPanel/itemName") == "[FFFFFF]铁剑[-] + 2"));
        Assert.Equal("[FF9900]幸运值 40/100[-]", Play.Text(Compose + "/progressTxt"));
        // The trailing space in the prefix leaves out composeInfo, so only the compose request is
        // counted.
        Assert.Equal(new[] { "RoleMerge.compose {\"type\":1,\"level\":1,\"luckly\":1}" }, server.Requests.FindAll(r => r.StartsWith("RoleMerge.compose ")));
        Assert.Empty(Engine.Errors);
    }
}
