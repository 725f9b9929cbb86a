/// <summary>
/// Maps readable member names to command identifier strings, one public string field per command,
/// grouped by #region. Every value except Change has the form Module.action, where the part before
/// the dot names a module and the part after it an action. Region labels and module prefixes don't
/// always agree, and a few field names differ from their own values, so the string itself is what
/// counts. Nothing here sends, parses or compares commands; other code reads a field from an
/// instance and uses its text. Because the fields are neither const nor static, reading one needs a
/// CommandName instance, none can serve as a switch case label, and each instance's values can be
/// reassigned on their own without touching another instance.
/// </summary>
public class CommandName
{
	/// <summary>
	/// Change is the only value with no dot, so it has no module part: "Change".Split('.') gives a
	/// single element, where "Role.info".Split('.') gives two. Any code that expects a
	/// Module.action shape gets one part here.
	/// </summary>
	public string Change = "Change";
	/// <summary>
	/// All values from here to Role_version share the Role. prefix. Role_kick, much further down,
	/// carries the same prefix but sits in a region of its own, so a search by region alone misses
	/// it.
	/// </summary>
	public string Role_register = "Role.register";//账号注册
	/// <summary>
	/// Role_logins and Role_loginr differ only in their last letter, s against r. A one-character
	/// change to either value turns it into the other command or into a string no other field
	/// holds.
	/// </summary>
	public string Role_logins = "Role.logins";//重连账户
	public string Role_loginr = "Role.loginr";//登录
	/// <summary>
	/// Role_info and Role_getInfo have matching existing comments but different values, Role.info
	/// and Role.getInfo. They are two separate commands, not aliases.
	/// </summary>
	public string Role_info = "Role.info";//角色信息
	public string Role_sign = "Role.sign";//签名
	/// <summary>
	/// This action is getInfo with a capital I, while most groups write getinfo. String == and
	/// Equals are ordinal and case-sensitive by default, so "Role.getinfo" would not equal this
	/// value.
	/// </summary>
	public string Role_getInfo = "Role.getInfo";//角色信息
	/// <summary>
	/// Daily_init is the only value with the Daily. prefix. It sits among the Role fields without a
	/// region of its own.
	/// </summary>
	public string Daily_init = "Daily.init";
	public string Role_getUid = "Role.getUid";//uid格式化同步
	public string Role_firstCombat = "Role.firstCombat";
	public string Role_quick = "Role.quick";//快速开始
	public string Role_getmod = "Role.getmod";//查询屏蔽词
	public string Role_setmod = "Role.setmod";//添加屏蔽词
	public string Role_warn = "Role.warn";
	public string Role_rename = "Role.rename";//改名
	public string Role_yombo = "Role.yombo";
	/// <summary>
	/// Notice_getinfo is the only value with the Notice. prefix, and like Daily_init it has no
	/// region of its own.
	/// </summary>
	public string Notice_getinfo = "Notice.getinfo";//公告
	public string Role_version = "Role.version";//版本号
	#region Bag
	/// <summary>
	/// The Bag region's values use the RoleItem. prefix; the word Bag appears in no string.
	/// </summary>
	public string RoleItem_list = "RoleItem.list";//获取背包
	public string RoleItem_use = "RoleItem.use";//使用道具
	public string RoleItem_sell = "RoleItem.sell";//出售道具
	public string RoleItem_merge = "RoleItem.merge";//合并
	/// <summary>
	/// mergex adds a trailing x to merge's action, and the two are distinct strings. The same
	/// suffix pattern recurs in Friend.agreex, WorldWar.fortressx, WorldWar.applyx and
	/// WorldWar.agreex.
	/// </summary>
	public string RoleItem_mergex = "RoleItem.mergex";
	public string RoleItem_lock = "RoleItem.lock";//道具加锁
	#endregion
	#region RoleScout
	/// <summary>
	/// RoleScout. values are split across two regions: these six and three more under the Scout
	/// label further down. A change to the prefix touches all nine.
	/// </summary>
	public string RoleScout_getinfo = "RoleScout.getinfo";//用户寻访信息
	public string RoleScout_search = "RoleScout.search";//寻访
	public string RoleScout_save = "RoleScout.save";//优化预留
	public string RoleScout_cancel = "RoleScout.cancel";//优化预留
	public string RoleScout_sign = "RoleScout.sign";
	public string RoleScout_buyPlace = "RoleScout.buyPlace";//购买寻访位置
	#endregion
	#region Tavern
	public string Tavern_getinfo = "Tavern.getinfo";//酒馆初始化
	public string Tavern_start = "Tavern.start";//酒馆> 开始酒馆
	public string Tavern_exchange = "Tavern.exchange";
	public string Tavern_gift = "Tavern.gift";
	public string Tavern_getlog = "Tavern.getlog";
	#endregion
	#region hero
	/// <summary>
	/// The hero region's values use the RoleHero. prefix.
	/// </summary>
	public string RoleHero_getHeros = "RoleHero.getHeros";//列表获取
	public string RoleHero_sell = "RoleHero.sell";//卖英雄
	public string RoleHero_getSellRes = "RoleHero.getSellRes";//取回卖英雄的资源
	/// <summary>
	/// RoleHero_fighting and RoleHero_sleep share an existing comment but hold different actions,
	/// fighting and sleep. Each is its own command string.
	/// </summary>
	public string RoleHero_fighting = "RoleHero.fighting";//出战/休息
	public string RoleHero_sleep = "RoleHero.sleep";//出战/休息
	public string RoleHero_order = "RoleHero.order";//调整出战位置
	public string RoleHero_addexp = "RoleHero.addexp";//英雄吃道具
	public string RoleHero_change = "RoleHero.change";//英雄转换通用
	public string RoleHero_jobs = "RoleHero.jobs";//英雄委派列表
	public string RoleHero_unlock = "RoleHero.unlock";//英雄下一阶技能解锁
	#endregion
	#region RoleWake
	/// <summary>
	/// RoleWake pairs set with auto and setSkill with autoSkill. All four are separate strings, and
	/// the Skill ones carry a capital S.
	/// </summary>
	public string RoleWake_getinfo = "RoleWake.getinfo";//觉醒全部信息
	public string RoleWake_start = "RoleWake.start";//觉醒英雄升一颗心
	public string RoleWake_set = "RoleWake.set";//英雄设置心
	public string RoleWake_auto = "RoleWake.auto";//英雄自动设置心
	public string RoleWake_upSkill = "RoleWake.upSkill";//技能提升
	public string RoleWake_setSkill = "RoleWake.setSkill";
	public string RoleWake_autoSkill = "RoleWake.autoSkill";//技能自动设置
	public string RoleWake_merge = "RoleWake.merge";//自动合成
	#endregion
	#region Roleupgrade
	/// <summary>
	/// The field is named Roleupgrade, but its value starts RoleUpgrade. with a capital U, as does
	/// Roleupgrade_start. For example, "Roleupgrade.getinfo" == Roleupgrade_getinfo is false, so
	/// only the value as written matches.
	/// </summary>
	public string Roleupgrade_getinfo = "RoleUpgrade.getinfo";//1.0 升星升级 获取英雄升阶的信息
	public string Roleupgrade_start = "RoleUpgrade.start";//1.0 升星升级 英雄升阶/升品
	/// <summary>
	/// Gem_wake and Gem_up sit in the Roleupgrade region, but their values start with Gem., a
	/// module separate from RoleUpgrade.
	/// </summary>
	public string Gem_wake = "Gem.wake";//宝物升品
	public string Gem_up = "Gem.up";//宝物升阶
	#endregion
	#region RoleTeam
	public string RoleTeam_getinfo = "RoleTeam.getinfo";//装备 英雄 初始化
	/// <summary>
	/// The trailing 2 in takeon2 and takeoff2 is part of the action string. Dropping it gives
	/// RoleTeam.takeon, which no field in this class holds.
	/// </summary>
	public string RoleTeam_takeon2 = "RoleTeam.takeon2";//装备穿戴
	public string RoleTeam_takeoff2 = "RoleTeam.takeoff2";//装备卸下
	public string RoleTeam_getWeaponTypes = "RoleTeam.getWeaponTypes";//武器类型初始化
	public string RoleTeam_upWeaponType = "RoleTeam.upWeaponType";//武器类型提升
	public string RoleTeam_setWeaponType = "RoleTeam.setWeaponType";//武器类型设置
	public string RoleTeam_getCombo = "RoleTeam.getCombo";//组合列表
	/// <summary>
	/// RoleTeam_sethero and WorldWar_sethero share the action sethero, and only the prefix tells
	/// them apart. Comparing just the text after the dot would treat them as one.
	/// </summary>
	public string RoleTeam_sethero = "RoleTeam.sethero";
	#endregion
	#region RoleMerge
	/// <summary>
	/// RoleMerge holds 20 values in one region. Several differ only by a suffix, such as compose,
	/// composeInfo, composeexchange, composebuynum and composebuy. Only composeInfo uses a capital
	/// letter after compose.
	/// </summary>
	public string RoleMerge_equip = "RoleMerge.equip";//兑换装备/宝物
	public string RoleMerge_hero = "RoleMerge.hero";//兑换英雄
	public string RoleMerge_gem = "RoleMerge.gem";//兑换宝物
	public string RoleMerge_info = "RoleMerge.info";//物品拆分相关属性获取
	public string RoleMerge_flush = "RoleMerge.flush";//自动刷新物品拆分
	public string RoleMerge_exchange = "RoleMerge.exchange";//物品兑换
	public string RoleMerge_heroInfo = "RoleMerge.heroInfo";//英雄拆分统计可兑换数量
	public string RoleMerge_heroFlush = "RoleMerge.heroFlush";//英雄拆分刷新
	public string RoleMerge_exchangeHero = "RoleMerge.exchangeHero";//英雄松香 龙魂兑换
	public string RoleMerge_exchangeNegotiate = "RoleMerge.exchangeNegotiate";//情定古尔顿拆分兑换
	public string RoleMerge_addNegotiate = "RoleMerge.addNegotiate";//情定古尔顿扩充槽 加
	public string RoleMerge_delNegotiate = "RoleMerge.delNegotiate";//情定古尔顿扩充槽 减
	public string RoleMerge_buyRoom = "RoleMerge.buyRoom";//情定古尔顿购买格子
	public string RoleMerge_composeInfo = "RoleMerge.composeInfo";//合成器相关属性获取
	/// <summary>
	/// compose and decompose are separate actions. A substring test for "compose" matches both of
	/// them and the other compose-prefixed actions in this group as well.
	/// </summary>
	public string RoleMerge_compose = "RoleMerge.compose";//合成器合成操作
	public string RoleMerge_decompose = "RoleMerge.decompose";//合成器拆解操作
	public string RoleMerge_composeexchange = "RoleMerge.composeexchange";//合成器兑换
	public string RoleMerge_composebuynum = "RoleMerge.composebuynum";//合成器上限购买
	public string RoleMerge_composebuy = "RoleMerge.composebuy";//松香兑换
	public string RoleMerge_integrate = "RoleMerge.integrate";//点化兑换
	#endregion
	#region RoleExplore
	public string RoleExplore_getinfo = "RoleExplore.getinfo";//进入秘境
	public string RoleExplore_start = "RoleExplore.start";//开始挖矿
	public string RoleExplore_event = "RoleExplore.event";//处理活动 按自由交换状态
	public string RoleExplore_box = "RoleExplore.box";//打开宝箱
	public string RoleExplore_eat = "RoleExplore.eat";//食取测试
	public string RoleExplore_update = "RoleExplore.update";//监测
	public string RoleExplore_balance = "RoleExplore.balance";
	public string RoleExplore_getlist = "RoleExplore.getlist";
	#endregion
	#region battle
	/// <summary>
	/// The battle region holds a single value with the Combat. prefix. Test_Combat near the end is
	/// Test.Combat, a different module that writes Combat as the action with a capital C.
	/// </summary>
	public string Combat_complete = "Combat.complete";//战斗结算
	#endregion
	#region FriendWar
	/// <summary>
	/// FriendWar. and Friend. are separate prefixes. FriendWar_fight here and Friend_fight further
	/// down hold the distinct strings FriendWar.fight and Friend.fight.
	/// </summary>
	public string FriendWar_getinfo = "FriendWar.getinfo";//获取
	public string FriendWar_refresh = "FriendWar.refresh";//换一批
	public string FriendWar_fight = "FriendWar.fight";//决斗
	public string FriendWar_reward = "FriendWar.reward";//宝箱领取
	public string FriendWar_exchange = "FriendWar.exchange";//兑换
	public string FriendWar_inspire = "FriendWar.inspire";
	#endregion
	#region Rich
	public string Rich_getinfo = "Rich.getinfo";//大富翁初始化
	public string Rich_enter = "Rich.enter";//大富翁进入
	public string Rich_back = "Rich.back";//退出
	public string Rich_play = "Rich.play";//骰子点击
	public string Rich_autoplay = "Rich.autoplay";//自动走起
	public string Rich_event = "Rich.event";//大富翁事件
	public string Rich_reset = "Rich.reset";//大富翁遗忘
	public string Rich_sweep = "Rich.sweep";//大富翁扫一层
	#endregion
	#region Chat
	public string Chat_send = "Chat.send";//发送聊天
	public string Chat_msg = "Chat.msg";//离线聊天获取
	public string Chat_logs = "Chat.logs";
	/// <summary>
	/// Chat_redpacket, Chat_getredpacket and Chat_recvredpacket carry the same existing comment yet
	/// hold three different actions. None of them is an alias of another.
	/// </summary>
	public string Chat_redpacket = "Chat.redpacket";//领取红包
	public string Chat_getredpacket = "Chat.getredpacket";//领取红包
	public string Chat_sendredpacket = "Chat.sendredpacket";//发送红包
	public string Chat_recvredpacket = "Chat.recvredpacket";//领取红包
	public string Chat_all = "Chat.all";//世界聊天记录
	#endregion
	#region msgBox
	/// <summary>
	/// The msgBox region's values begin MsgBox. with a capital M and B, unlike the region label.
	/// MsgBox_message and MsgBox_private share a comment but differ in action.
	/// </summary>
	public string MsgBox_message = "MsgBox.message";//私聊获取
	public string MsgBox_private = "MsgBox.private";//私聊获取
	#endregion
	#region FunningNews
	/// <summary>
	/// The FunningNews region's values use the Comment. prefix, not the region label.
	/// </summary>
	public string Comment_getNews = "Comment.getNews";//获取留言新闻
	public string Comment_getCount = "Comment.getCount";//话题在线数量
	public string Comment_getTops = "Comment.getTops";//话题前8名评论信息
	public string Comment_send = "Comment.send";//发送留言
	public string Comment_like = "Comment.like";//留言点赞
	#endregion
	#region Email
	/// <summary>
	/// The Email region's values use the RoleEmail. prefix.
	/// </summary>
	public string RoleEmail_getlist = "RoleEmail.getlist";//邮件列表
	public string RoleEmail_delete = "RoleEmail.delete";//删除
	public string RoleEmail_read = "RoleEmail.read";//读信
	public string RoleEmail_fetch = "RoleEmail.fetch";//收附件
	public string RoleEmail_batch = "RoleEmail.batch";//批量操作
	public string RoleEmail_new = "RoleEmail.new";//查看是否有新邮件
	#endregion
	#region Mall
	public string Mall_buy = "Mall.buy";//商城购买
	public string Mall_getinfo = "Mall.getinfo";//商城信息
	#endregion
	#region Friend
	public string Friend_getinfo = "Friend.getinfo";//好友列表
	public string Friend_addFriend = "Friend.addFriend";//添加好友
	public string Friend_addBlack = "Friend.addBlack";//添加黑友
	public string Friend_delBlack = "Friend.delBlack";//删除黑友
	/// <summary>
	/// addFriendByName extends addFriend's action. A StartsWith test on "Friend.addFriend" matches
	/// both values.
	/// </summary>
	public string Friend_addFriendByName = "Friend.addFriendByName";//添加好友，根据名字
	public string Friend_delFriend = "Friend.delFriend";//删除好友
	public string Friend_ignore = "Friend.ignore";//忽略申请
	public string Friend_agree = "Friend.agree";//同意申请
	public string Friend_recommend = "Friend.recommend";//推荐
	public string Friend_bless = "Friend.bless";//鲜花刷新
	public string Friend_blessnew = "Friend.blessnew";//鲜花获取新次数
	public string Friend_notify = "Friend.notify";//系统通知
	public string Friend_fight = "Friend.fight";//决斗
	public string Friend_agreex = "Friend.agreex";//同意并战斗
	public string Friend_online = "Friend.online";//查询玩家是否在线
	#endregion
	#region Sign
	public string Sign_getinfo = "Sign.getinfo";//签到信息
	public string Sign_start = "Sign.start";//签到
	#endregion
	#region Ladder
	public string Ladder_getinfo = "Ladder.getinfo";//天梯挑战 初始化
	public string Ladder_getrank = "Ladder.getrank";//天梯排行榜
	public string Ladder_fight = "Ladder.fight";//天梯挑战 战斗
	public string Ladder_reward = "Ladder.reward";//天梯挑战 领取奖励
	public string Ladder_clearcd = "Ladder.clearcd";//天梯挑战 立刻可挑战
	/// <summary>
	/// The field is named getCardList, but the value's action is getCardLog. Code that builds the
	/// string from the field name would not produce this value.
	/// </summary>
	public string Ladder_getCardList = "Ladder.getCardLog";//天梯挑战 卡牌列表
	public string Ladder_getCard = "Ladder.getCard";//天梯挑战 卡牌转盘
	public string Ladder_delEvent = "Ladder.delEvent";//天梯挑战 忽略事件
	public string Ladder_card = "Ladder.card";//天梯挑战 翻牌
	/// <summary>
	/// The same split as the card field above: the field says getFightList, while the value's
	/// action is getFightLog.
	/// </summary>
	public string Ladder_getFightList = "Ladder.getFightLog";//天梯挑战 战报列表
	public string Ladder_getEventRes = "Ladder.getEventRes";//天梯挑战 领取事件结果
	#endregion
	#region Arena
	public string Arena_getinfo = "Arena.getinfo";//竞技场信息
	public string Arena_fight = "Arena.fight";//竞技场 战斗
	public string Arena_refresh = "Arena.refresh";//换一批
	public string Arena_reward = "Arena.reward";//竞技场排行榜领取奖励
	public string Arena_box = "Arena.box";//宝箱
	public string Arena_logs = "Arena.logs";//战报
	public string Arena_getrank = "Arena.getrank";//排行榜
	public string Arena_combatlog = "Arena.combatlog";//战报记录
	public string Arena_like = "Arena.like";//报告点赞
	public string Arena_new = "Arena.new";//首位挑战记录
	/// <summary>
	/// Arena_achievement and Arena_achievementres share a comment but differ by the res suffix.
	/// ActFestival's gift and giftres follow the same shape.
	/// </summary>
	public string Arena_achievement = "Arena.achievement";//领取竞技场成就
	public string Arena_achievementres = "Arena.achievementres";//领取竞技场成就
	public string Arena_shop = "Arena.shop";//竟技获取排名商店购买
	public string Arena_exchange = "Arena.exchange";//竟技商店道具兑换
	#endregion
	#region Quest
	public string Quest_getinfo = "Quest.getinfo"; //任务成就初始化
	public string Quest_done = "Quest.done"; //任务成就
	#endregion
	#region Scout
	/// <summary>
	/// These three also use RoleScout., the prefix of the RoleScout region above, even though they
	/// sit under the Scout label.
	/// </summary>
	public string RoleScout_getHeroNews = "RoleScout.getHeroNews";//寻访信息图鉴
	public string RoleScout_getHeroReward = "RoleScout.getHeroReward";//图鉴领取奖励
	public string RoleScout_notify = "RoleScout.notify";
	#endregion
	#region Magic
	public string Magic_getinfo = "Magic.getinfo";//神谕之镜初始化
	public string Magic_open = "Magic.open";//神谕之镜开始打开
	#endregion
	#region League
	/// <summary>
	/// League holds 48 values in one region, the second largest group after WorldWar's 118. Its
	/// actions mix casing, e.g. getWarInfo next to grablog and buylife.
	/// </summary>
	public string League_getinfo = "League.getinfo";//公会界面信息
	public string League_getGoddess = "League.getGoddess";//公会敬献女神界面
	public string League_getMembers = "League.getMembers";//公会成员列表信息
	public string League_getLogs = "League.getLogs";//公会日志
	public string League_getPosList = "League.getPosList";//公会职位列表
	public string League_join = "League.join";//申请公会
	public string League_modify = "League.modify";//修改公会
	public string League_setManager = "League.setManager";//设置管理员
	public string League_donate = "League.donate";//捐助金贝
	public string League_gift = "League.gift";//领取公会奖励
	public string League_pray = "League.pray";//祈祷女神
	public string League_boss = "League.boss";//挑战工会boss
	public string League_grablog = "League.grablog";//战报列表
	public string League_getEnterInfo = "League.getEnterInfo";//公会占点 天辉夜魇界面信息
	public string League_getWarInfo = "League.getWarInfo";//公会占点 获取占点信息
	public string League_warClose = "League.warClose";//公会占点 关闭界面
	public string League_enterWar = "League.enterWar";//公会占点 进入占点
	public string League_getWarMembers = "League.getWarMembers";//公会占点 获取占点信息
	public string League_newWarMember = "League.newWarMember";//公会占点 刷新占点信息
	public string League_combatWar = "League.combatWar";//公会占点 试练占点
	public string League_getWarRank = "League.getWarRank";//公会占点 公会排行榜
	public string League_superWar = "League.superWar";//公会占点 终极战场
	public string League_gloryUp = "League.gloryUp";//公会占点 荣耀之境
	public string League_gloryDaily = "League.gloryDaily";//公会占点 荣耀每日
	public string League_cityAward = "League.cityAward";
	public string League_getCityInfo = "League.getCityInfo";//公会占点 公会占点信息
	public string League_modifyWar = "League.modifyWar";
	public string League_event = "League.event";//公会占点 公会事件
	public string League_agree = "League.agree";//公会同意
	public string League_inspire = "League.inspire";//公会鼓舞
	public string League_joinwar = "League.joinwar";//公会加入战队
	public string League_leavewar = "League.leavewar";//公会离开战队
	public string League_kill = "League.kill";//公会击杀
	public string League_getAutoinfo = "League.getAutoinfo";//公会壁垒
	public string League_startAutoWar = "League.startAutoWar";//公会壁垒 开始战斗
	public string League_stopAutoWar = "League.stopAutoWar";//公会壁垒 停止战斗
	public string League_getAutoWarReward = "League.getAutoWarReward";//公会壁垒 领取战斗
	public string League_addpay = "League.addpay";//公会捐赠
	public string League_grab = "League.grab";//公会抢夺
	public string League_getScoreInfo = "League.getScoreInfo";//公会功绩库信息
	public string League_clear = "League.clear";//公会功绩清理
	public string League_updateScore = "League.updateScore";//公会功绩库更新
	public string League_updateTop = "League.updateTop";
	public string League_getWarList = "League.getWarList";
	public string League_leaveScore = "League.leaveScore";//退出公会功绩库
	public string League_buylife = "League.buylife";//购买体力
	public string League_change = "League.change";//一键换阵
	public string League_changeinfo = "League.changeinfo";//换阵监听
	#endregion
	#region Resource
	/// <summary>
	/// Resource. is its own prefix with two values, new and fetch.
	/// </summary>
	public string Resource_new = "Resource.new";
	public string Resource_fetch = "Resource.fetch";//领取比分
	#endregion
	#region Actgoblin
	/// <summary>
	/// The field names write Actgoblin with a lower-case g, while all three values begin ActGoblin.
	/// with a capital G.
	/// </summary>
	public string Actgoblin_getinfo = "ActGoblin.getinfo";//地精集市初始化
	public string Actgoblin_buy = "ActGoblin.buy";//地精集市购买
	public string Actgoblin_refresh = "ActGoblin.refresh";//地精集市刷新
	#endregion
	#region ActSplendid
	public string ActSplendid_getinfo = "ActSplendid.getinfo";//绚烂之路初始化
	public string ActSplendid_reward = "ActSplendid.reward";//绚烂之路领取奖励
	#endregion
	#region ActActive
	public string ActActive_getinfo = "ActActive.getinfo";//六合礼初始化
	public string ActActive_reward = "ActActive.reward";//六合礼领取奖励
	public string ActActive_box = "ActActive.box";//六合礼 宝箱领取
	#endregion
	#region ActMeal
	public string ActMeal_getinfo = "ActMeal.getinfo";//连续充值初始化
	public string ActMeal_reward = "ActMeal.reward";//连续充值领取
	public string ActMeal_new = "ActMeal.new";
	#endregion
	#region ActTarget
	public string ActTarget_getinfo = "ActTarget.getinfo";//七日目标初始化
	public string ActTarget_reward = "ActTarget.reward";//七日目标奖励
	#endregion
	#region ActVip
	/// <summary>
	/// ActVip holds only a reward action. The Vip region below uses the separate Vip. prefix, so
	/// ActVip.reward and Vip.gift belong to different modules.
	/// </summary>
	public string ActVip_reward = "ActVip.reward";//vip礼包领取
	#endregion
	#region Vip
	public string Vip_getinfo = "Vip.getinfo";//vip信息
	public string Vip_gift = "Vip.gift";//开通贵族
	public string Vip_dailyGift = "Vip.dailyGift";//每日领取
	#endregion
	#region Act2day
	/// <summary>
	/// The field names write Act2day, but both values begin Act2Day. with a capital D.
	/// </summary>
	public string Act2day_getinfo = "Act2Day.getinfo";//活动 一日一顾
	public string Act2day_reward = "Act2Day.reward";//活动 购买
	#endregion
	#region ActFirstPay
	public string ActFirstPay_getinfo = "ActFirstPay.getinfo";//活动 首充豪礼
	public string ActFirstPay_reward = "ActFirstPay.reward";//活动 领取
	public string ActFirstPay_buy = "ActFirstPay.buy";//活动 购买
	public string ActFirstPay_update = "ActFirstPay.update";
	#endregion
	#region ActGift
	public string ActGift_getinfo = "ActGift.getinfo";//活动 礼包
	public string ActGift_fetch = "ActGift.fetch";//活动 礼包领取
	#endregion
	#region ActVersion
	public string ActVersion_getinfo = "ActVersion.getinfo";//活动 版本庆典
	/// <summary>
	/// The field is named ActVersion_fetch, yet its value is ActVersion.reward, so the field name
	/// and the action disagree. ActGift_fetch just above does use the action fetch.
	/// </summary>
	public string ActVersion_fetch = "ActVersion.reward";//活动 版本庆典领取
	#endregion
	#region Act7Day
	public string Act7Day_getinfo = "Act7Day.getinfo";//活动 七日豪礼
	public string Act7Day_reward = "Act7Day.reward";//活动 七日豪礼领取
	#endregion
	#region ActShare
	public string ActShare_getinfo = "ActShare.getinfo";//活动 五星分享
	public string ActShare_reward = "ActShare.reward";//活动 五星分享领取
	public string ActShare_notify = "ActShare.notify";//分享
	/// <summary>
	/// getinfo2 and reward2 are actions separate from getinfo and reward, even though the existing
	/// comments read the same.
	/// </summary>
	public string ActShare_getinfo2 = "ActShare.getinfo2";//活动 五星分享
	public string ActShare_reward2 = "ActShare.reward2";//活动 五星分享领取
	#endregion
	#region ActRank
	public string ActRank_getinfo = "ActRank.getinfo";//活动 战力排名
	public string ActRank_reward = "ActRank.reward";//活动 战力排名领取
	#endregion
	#region ActMagicalGirl
	public string ActMagicalGirl_getinfo = "ActMagicalGirl.getinfo";//活动 神奇少女
	public string ActMagicalGirl_fire = "ActMagicalGirl.fire";//活动 神奇少女 点燃坩埚
	public string ActMagicalGirl_pillage = "ActMagicalGirl.pillage";//活动 神奇少女 掠夺
	public string ActMagicalGirl_exchange = "ActMagicalGirl.exchange";//活动 神奇少女 兑换
	public string ActMagicalGirl_buy = "ActMagicalGirl.buy";//活动 神奇少女 购买
	#endregion
	#region ActForever
	public string ActForever_getinfo = "ActForever.getinfo";//活动 永久礼包
	public string ActForever_reward = "ActForever.reward";//活动 永久礼包领取
	#endregion
	#region ActGoldenHero
	public string ActGoldenHero_getinfo = "ActGoldenHero.getinfo";//活动 黄金英雄
	public string ActGoldenHero_reward = "ActGoldenHero.reward";//活动 领取黄金英雄
	#endregion
	#region Collect
	public string Collect_getinfo = "Collect.getinfo";//收集系统>getinfo
	public string Collect_set = "Collect.set";//收集系统>设置收集卡牌
	public string Collect_reward = "Collect.reward";//收集系统>收集卡牌领奖
	#endregion
	#region Maze
	/// <summary>
	/// Maze_clearcd shares its action with Ladder.clearcd and UnionWar.clearcd; only the prefix
	/// keeps them apart.
	/// </summary>
	public string Maze_getinfo = "Maze.getinfo";//马泽初始化
	public string Maze_run = "Maze.run";//马泽开始
	public string Maze_next = "Maze.next";//马泽下一步
	public string Maze_clearcd = "Maze.clearcd";//马泽清cd
	public string Maze_search = "Maze.search";//马泽排行榜
	public string Maze_change = "Maze.change";//涂鸦板
	public string Maze_show = "Maze.show";//马泽卡片查看
	public string Maze_clear = "Maze.clear";//马泽结算
	#endregion
	#region ActLevelGift
	public string ActLevelGift_getinfo = "ActLevelGift.getinfo";//成长礼包初始化
	public string ActLevelGift_reward = "ActLevelGift.reward";//成长礼包领取
	#endregion
	#region Role
	/// <summary>
	/// Role_kick uses the Role. prefix of the fields at the top of the class, though it is placed
	/// in its own region here.
	/// </summary>
	public string Role_kick = "Role.kick";//踢人
	#endregion
	#region ActManyGold
	public string ActManyGold_getinfo = "ActManyGold.getinfo";//多多大礼初始化
	public string ActManyGold_reward = "ActManyGold.reward";//多多大礼奖励
	#endregion
	#region ActTimeLimit
	public string ActTimeLimit_getinfo = "ActTimeLimit.getinfo";//限定活通用信息初始化
	public string ActTimeLimit_reward = "ActTimeLimit.reward";//限定活动奖励
	#endregion
	#region ActBeta
	public string ActBeta_getinfo = "ActBeta.getinfo";//内测活动
	#endregion
	#region ActCountdown
	public string ActCountdown_getinfo = "ActCountdown.getinfo";//倒计时 限时充值活动
	public string ActCountdown_reward = "ActCountdown.reward";//限时充值活动奖励
	#endregion
	#region ActCrazy7
	public string ActCrazy7_getinfo = "ActCrazy7.getinfo";//7日疯狂抢购
	public string ActCrazy7_reward = "ActCrazy7.reward";//7日疯狂抢购奖励
	public string ActCrazy7_buy = "ActCrazy7.buy";//7日疯狂抢购资格领取
	#endregion
	#region Guide
	/// <summary>
	/// Guide_getinfo is the sole Guide. value. ActBeta_getinfo and NewPay_getInfo are likewise
	/// groups of one.
	/// </summary>
	public string Guide_getinfo = "Guide.getinfo";
	#endregion
	#region ActNeko
	public string ActNeko_getinfo = "ActNeko.getinfo";//NEKO活动
	public string ActNeko_knock = "ActNeko.knock";//NEKO日常敲门
	#endregion
	#region ActCatchup
	/// <summary>
	/// ActCatchup's actions are info and do, rather than the getinfo and reward pair most Act
	/// groups use.
	/// </summary>
	public string ActCatchup_info = "ActCatchup.info";//充值返利活动>info
	public string ActCatchup_do = "ActCatchup.do";//充值返利活动>操作
	#endregion
	#region ActPayOnce
	public string ActPayOnce_getinfo = "ActPayOnce.getinfo";//一次性充值
	public string ActPayOnce_reward = "ActPayOnce.reward";//一次性充值领取
	public string ActPayOnce_notify = "ActPayOnce.notify";//一次性充值分享
	#endregion
	#region ActPayMore
	public string ActPayMore_getinfo = "ActPayMore.getinfo";//累计充值
	public string ActPayMore_reward = "ActPayMore.reward";//累计充值领取
	public string ActPayMore_notify = "ActPayMore.notify";//累计充值分享
	#endregion
	#region ActMall
	public string ActMall_getinfo = "ActMall.getinfo";//紫晶商城
	public string ActMall_exchange = "ActMall.exchange";//紫晶兑换
	#endregion
	#region ActHeroBank
	public string ActHeroBank_getinfo = "ActHeroBank.getinfo";//英雄信仰 活动
	public string ActHeroBank_reward = "ActHeroBank.reward";//英雄信仰 活动
	public string ActHeroBank_notify = "ActHeroBank.notify";//通知强化英雄
	#endregion
	#region ActMallSpecial
	public string ActMallSpecial_getinfo = "ActMallSpecial.getinfo";//惊喜商城
	public string ActMallSpecial_exchange = "ActMallSpecial.exchange";//惊喜兑换
	#endregion
	#region Union 军团
	/// <summary>
	/// Union., UnionRace. and UnionWar. are three prefixes. A StartsWith test on "Union" without
	/// the dot matches all three, while "Union." matches only this group of 33.
	/// </summary>
	public string Union_getlist = "Union.getlist";//军团列表
	public string Union_getinfo = "Union.getinfo";//军团信息
	public string Union_create = "Union.create";//创建军团
	public string Union_apply = "Union.apply";//申请加入军团
	public string Union_check = "Union.check";//审核
	public string Union_kick = "Union.kick";//踢出
	public string Union_position = "Union.position";//职位
	public string Union_quit = "Union.quit";//退出或解散
	public string Union_getInviteList = "Union.getInviteList";//获取邀请列表
	public string Union_accept = "Union.accept";//接受邀请
	public string Union_reject = "Union.reject";//拒绝邀请
	public string Union_modify = "Union.modify";//修改
	public string Union_invite = "Union.invite";//邀请玩家加入
	public string Union_getMemberList = "Union.getMemberList";//成员列表
	public string Union_notify = "Union.notify";//匿名或实名
	public string Union_beinvite = "Union.beinvite";//被邀请的列表
	public string Union_pass = "Union.pass";//转移盟主
	public string Union_posamount = "Union.posamount";//组织上限
	public string Union_getApplyList = "Union.getApplyList";//申请列表
	public string Union_getRankList = "Union.getRankList";//军团排行榜
	public string Union_like = "Union.like";//点赞
	public string Union_home = "Union.home";//军团神殿界面
	public string Union_refresh = "Union.refresh";//军团神殿换一批
	public string Union_exchange = "Union.exchange";//军团神殿兑换
	public string Union_donate = "Union.donate";//捐赠
	public string Union_view = "Union.view";//军团殿堂查看配偶
	public string Union_marriage = "Union.marriage";//婚姻界面信息
	public string Union_marry = "Union.marry";//确认结婚
	public string Union_match = "Union.match";//相亲
	public string Union_cancel = "Union.cancel";//取消
	public string Union_propose = "Union.propose";//求婚
	public string Union_buyring = "Union.buyring";//他人购买婚戒信息
	public string Union_marrynotify = "Union.marrynotify";//婚戒广播
	#endregion
	#region UnionRace 军团联赛
	/// <summary>
	/// UnionRace holds eight values. Its agree and notify actions also appear under the Union,
	/// UnionWar, WorldWar and KingWar prefixes.
	/// </summary>
	public string UnionRace_getinfo = "UnionRace.getinfo";//军团联赛 界面信息
	public string UnionRace_getlist = "UnionRace.getlist";//军团联赛 军团列表
	public string UnionRace_auto = "UnionRace.auto";//军团联赛 自动匹配
	public string UnionRace_save = "UnionRace.save";//军团联赛 手动匹配
	public string UnionRace_agree = "UnionRace.agree";//同意联盟
	public string UnionRace_getrewardlist = "UnionRace.getrewardlist";//军团联赛 获取期数奖励信息和军团联赛记录
	public string UnionRace_reward = "UnionRace.reward";//军团联赛 领取期数奖励
	public string UnionRace_notify = "UnionRace.notify";//军团联赛 分享广播
	#endregion
	#region Union 军团战
	/// <summary>
	/// These values sit under a region whose label also begins with Union, but their prefix is
	/// UnionWar.
	/// </summary>
	public string UnionWar_getinfo = "UnionWar.getinfo";//军团战 界面信息
	public string UnionWar_agree = "UnionWar.agree";//同意
	public string UnionWar_relation = "UnionWar.relation";//军团历史对照
	public string UnionWar_select = "UnionWar.select";//阵营选择
	public string UnionWar_enter = "UnionWar.enter";//军团战地图信息
	public string UnionWar_enterland = "UnionWar.enterland";//军团战 进入地块
	public string UnionWar_leaveland = "UnionWar.leaveland";//军团战 离开地块
	public string UnionWar_speed = "UnionWar.speed";//军团战 行军
	public string UnionWar_buyspeed = "UnionWar.buyspeed";//军团战 加速
	public string UnionWar_usecard = "UnionWar.usecard";//军团战 使用卡牌
	/// <summary>
	/// The field name spells refresCard without the h, while the value's action is refreshCard.
	/// </summary>
	public string UnionWar_refresCard = "UnionWar.refreshCard";//军团战 刷新卡牌
	public string UnionWar_cardinfo = "UnionWar.cardinfo";//军团战 查看卡牌日志
	public string UnionWar_occupy = "UnionWar.occupy";//军团战 占领浅层图腾
	public string UnionWar_fire = "UnionWar.fire";//军团战 试援军营地
	public string UnionWar_clearcd = "UnionWar.clearcd";//军团战 清除cd
	public string UnionWar_roleranks = "UnionWar.roleranks";//军团战人物排行榜
	public string UnionWar_unionranks = "UnionWar.unionranks";//军团战军团排行榜
	public string UnionWar_warlist = "UnionWar.warlist";//军团战
	public string UnionWar_ahead = "UnionWar.ahead";//军团战
	public string UnionWar_reward = "UnionWar.reward";//军团战 领取奖励
	public string UnionWar_card = "UnionWar.card";//军团战 卡片
	public string UnionWar_kill = "UnionWar.kill";
	public string UnionWar_leave = "UnionWar.leave";//军团战 离开
	public string UnionWar_balance = "UnionWar.balance";//军团战 结算
	public string UnionWar_start = "UnionWar.start";//军团战 开启
	public string UnionWar_close = "UnionWar.close";//军团战 关闭
	public string UnionWar_syncdouble = "UnionWar.syncdouble";//同步钻石倍数
	public string UnionWar_sync = "UnionWar.sync";//同步和更新角色信息和中央广场信息
	public string UnionWar_cardlog = "UnionWar.cardlog";//卡牌记录
	public string UnionWar_push = "UnionWar.push";//同步推送
	public string UnionWar_notify = "UnionWar.notify";//征兵广播
	#endregion
	#region ActSpecial
	public string ActSpecial_getinfo = "ActSpecial.getinfo";//御魂初始化
	public string ActSpecial_buy = "ActSpecial.buy";//御魂兑换
	#endregion
	#region NewPay
	/// <summary>
	/// NewPay_getInfo writes getInfo with a capital I, unlike the lower-case getinfo most groups
	/// use.
	/// </summary>
	public string NewPay_getInfo = "NewPay.getInfo";//飞人充值
	#endregion
	#region ActRedpacket
	public string ActRedpacket_getinfo = "ActRedpacket.getinfo";//新红包广播
	public string ActRedpacket_reward = "ActRedpacket.reward";//新红包领取
	public string ActRedpacket_notify = "ActRedpacket.notify";
	#endregion
	#region LuckCard
	public string LuckCard_getinfo = "LuckCard.getinfo";//许愿卡初始化
	public string LuckCard_wish = "LuckCard.wish";//许愿
	public string LuckCard_shop = "LuckCard.shop";//许愿卡商城
	public string LuckCard_search = "LuckCard.search";//许愿成绩
	public string LuckCard_notify = "LuckCard.notify";//幸运之环
	public string LuckCard_start = "LuckCard.start";//幸运之环开启
	#endregion
	#region ActCollectCard
	public string ActCollectCard_getinfo = "ActCollectCard.getinfo";//收集卡牌初始化
	public string ActCollectCard_card = "ActCollectCard.card";//收集卡牌领取
	public string ActCollectCard_gift = "ActCollectCard.gift";//领取卡册奖励
	public string ActCollectCard_dailyGift = "ActCollectCard.dailyGift";//领取头像
	public string ActCollectCard_avatar = "ActCollectCard.avatar";//换头像
	#endregion
	#region ActUpdate
	public string ActUpdate_getinfo = "ActUpdate.getinfo";//升级活动初始化
	public string ActUpdate_reward = "ActUpdate.reward";//升级活动领取
	#endregion
	#region ActFestival
	/// <summary>
	/// ActFestival mixes casing inside one group: dailyRes and counterRes use a capital R, while
	/// giftres does not. Each has to be matched exactly as written.
	/// </summary>
	public string ActFestival_getinfo = "ActFestival.getinfo";//趣味活动
	public string ActFestival_calendar = "ActFestival.calendar";//神秘日历
	public string ActFestival_dailyRes = "ActFestival.dailyRes";//神秘日历 每日领取
	public string ActFestival_counterRes = "ActFestival.counterRes";//神秘日历 累计领取
	public string ActFestival_gift = "ActFestival.gift";//神秘日历
	public string ActFestival_giftres = "ActFestival.giftres";//神秘日历
	public string ActFestival_shop = "ActFestival.shop";//商城
	public string ActFestival_exchange = "ActFestival.exchange";//商城兑换
	public string ActFestival_prayinfo = "ActFestival.prayinfo";
	public string ActFestival_pray = "ActFestival.pray";
	#endregion
	#region worldwar
	/// <summary>
	/// WorldWar is the largest group, 118 values in one region with no existing comments. Several
	/// of its actions differ from another by one or two characters.
	/// </summary>
	public string WorldWar_getinfo = "WorldWar.getinfo";
	public string WorldWar_getMarkList = "WorldWar.getMarkList";
	public string WorldWar_move = "WorldWar.move";
	public string WorldWar_load = "WorldWar.load";
	public string WorldWar_attack = "WorldWar.attack";
	public string WorldWar_occupied = "WorldWar.occupied";
	public string WorldWar_giveup = "WorldWar.giveup";
	public string WorldWar_mark = "WorldWar.mark";
	public string WorldWar_path = "WorldWar.path";
	public string WorldWar_pathInfo = "WorldWar.pathInfo";
	public string WorldWar_tile = "WorldWar.tile";
	public string WorldWar_spy = "WorldWar.spy";
	public string WorldWar_fortressInfo = "WorldWar.fortressInfo";
	public string WorldWar_fortress = "WorldWar.fortress";
	public string WorldWar_upfortress = "WorldWar.upfortress";
	/// <summary>
	/// fortressx and fortress are distinct actions. So are fortressInfo and getFortressList, which
	/// both contain fortress with different casing.
	/// </summary>
	public string WorldWar_fortressx = "WorldWar.fortressx";
	public string WorldWar_back = "WorldWar.back";
	public string WorldWar_speedFortress = "WorldWar.speedFortress";
	public string WorldWar_evaluate = "WorldWar.evaluate";
	public string WorldWar_getGrowRes = "WorldWar.getGrowRes";
	public string WorldWar_recruit = "WorldWar.recruit";
	public string WorldWar_pathcls = "WorldWar.pathcls";
	public string WorldWar_hold = "WorldWar.hold";
	public string WorldWar_idle = "WorldWar.idle";
	public string WorldWar_cure = "WorldWar.cure";
	public string WorldWar_vacation = "WorldWar.vacation";
	public string WorldWar_shield = "WorldWar.shield";
	public string WorldWar_dismiss = "WorldWar.dismiss";
	public string WorldWar_finish = "WorldWar.finish";
	public string WorldWar_enter = "WorldWar.enter";
	/// <summary>
	/// The action notify recurs under many prefixes, among them ActShare., ActPayOnce., Union.,
	/// UnionRace., UnionWar. and LuckCard.; the module part alone identifies which one this is.
	/// </summary>
	public string WorldWar_notify = "WorldWar.notify";
	public string WorldWar_fight = "WorldWar.fight";
	public string WorldWar_migrate = "WorldWar.migrate";
	public string WorldWar_attackCity = "WorldWar.attackCity";
	public string WorldWar_migrateInfo = "WorldWar.migrateInfo";
	public string WorldWar_troop = "WorldWar.troop";
	public string WorldWar_sethero = "WorldWar.sethero";
	public string WorldWar_conscript = "WorldWar.conscript";
	public string WorldWar_conscriptinfo = "WorldWar.conscriptinfo";
	public string WorldWar_conscriptdone = "WorldWar.conscriptdone";
	public string WorldWar_retreat = "WorldWar.retreat";
	public string WorldWar_warlist = "WorldWar.warlist";
	public string WorldWar_speed = "WorldWar.speed";
	public string WorldWar_cancel = "WorldWar.cancel";
	public string WorldWar_tech = "WorldWar.tech";
	public string WorldWar_upgradeTech = "WorldWar.upgradeTech";
	public string WorldWar_speedTech = "WorldWar.speedTech";
	public string WorldWar_techdone = "WorldWar.techdone";
	public string WorldWar_buyLicense = "WorldWar.buyLicense";
	public string WorldWar_alliance = "WorldWar.alliance";
	public string WorldWar_createAlliance = "WorldWar.createAlliance";
	public string WorldWar_getAllianceList = "WorldWar.getAllianceList";
	public string WorldWar_apply = "WorldWar.apply";
	/// <summary>
	/// apply, apply2 and applyx are three separate actions. A StartsWith test on "WorldWar.apply"
	/// matches all three, and getApplyList only differs in case.
	/// </summary>
	public string WorldWar_apply2 = "WorldWar.apply2";
	public string WorldWar_getApplyList = "WorldWar.getApplyList";
	public string WorldWar_getAllianceCity = "WorldWar.getAllianceCity";
	public string WorldWar_agree = "WorldWar.agree";
	public string WorldWar_reject = "WorldWar.reject";
	public string WorldWar_modifyNotice = "WorldWar.modifyNotice";
	public string WorldWar_op = "WorldWar.op";
	public string WorldWar_getMemberList = "WorldWar.getMemberList";
	public string WorldWar_sendMsg = "WorldWar.sendMsg";
	public string WorldWar_getmsgList = "WorldWar.getmsgList";
	public string WorldWar_getMsgReply = "WorldWar.getMsgReply";
	public string WorldWar_readMsg = "WorldWar.readMsg";
	public string WorldWar_fetchMsgRes = "WorldWar.fetchMsgRes";
	public string WorldWar_msg = "WorldWar.msg";
	public string WorldWar_getContactList = "WorldWar.getContactList";
	public string WorldWar_getBlacklist = "WorldWar.getBlacklist";
	public string WorldWar_income = "WorldWar.income";
	public string WorldWar_fieldnotify = "WorldWar.fieldnotify";
	public string WorldWar_update = "WorldWar.update";
	public string WorldWar_state = "WorldWar.state";
	public string WorldWar_building = "WorldWar.building";
	public string WorldWar_exchange = "WorldWar.exchange";
	/// <summary>
	/// getNewsInfo and getNewInfo differ by the single letter s. Both exist as separate values,
	/// next to getNewAward.
	/// </summary>
	public string WorldWar_getNewsInfo = "WorldWar.getNewsInfo";
	public string WorldWar_getNewInfo = "WorldWar.getNewInfo";
	public string WorldWar_getNewAward = "WorldWar.getNewAward";
	public string WorldWar_putnew = "WorldWar.putnew";
	/// <summary>
	/// chat, chatmsg and getChatList are separate actions. A substring test for "chat" is
	/// case-sensitive, so it matches the first two but not getChatList.
	/// </summary>
	public string WorldWar_chat = "WorldWar.chat";
	public string WorldWar_getChatList = "WorldWar.getChatList";
	public string WorldWar_chatmsg = "WorldWar.chatmsg";
	public string WorldWar_setContact = "WorldWar.setContact";
	public string WorldWar_setBlack = "WorldWar.setBlack";
	public string WorldWar_workshop = "WorldWar.workshop";
	public string WorldWar_makeRune = "WorldWar.makeRune";
	public string WorldWar_speedRune = "WorldWar.speedRune";
	public string WorldWar_pickRune = "WorldWar.pickRune";
	public string WorldWar_getRuneList = "WorldWar.getRuneList";
	public string WorldWar_setRune = "WorldWar.setRune";
	public string WorldWar_upgradeRune = "WorldWar.upgradeRune";
	public string WorldWar_enchantRune = "WorldWar.enchantRune";
	public string WorldWar_recastRune = "WorldWar.recastRune";
	public string WorldWar_resolveRune = "WorldWar.resolveRune";
	public string WorldWar_getHeroRune = "WorldWar.getHeroRune";
	public string WorldWar_resolveRes = "WorldWar.resolveRes";
	public string WorldWar_home = "WorldWar.home";
	public string WorldWar_save = "WorldWar.save";
	public string WorldWar_field = "WorldWar.field";
	public string WorldWar_getFortressList = "WorldWar.getFortressList";
	public string WorldWar_getReportList = "WorldWar.getReportList";
	public string WorldWar_getReportInfo = "WorldWar.getReportInfo";
	public string WorldWar_shareReport = "WorldWar.shareReport";
	public string WorldWar_viewReport = "WorldWar.viewReport";
	public string WorldWar_replyCombat = "WorldWar.replyCombat";
	public string WorldWar_report = "WorldWar.report";
	public string WorldWar_playerRank = "WorldWar.playerRank";
	public string WorldWar_allianceRank = "WorldWar.allianceRank";
	public string WorldWar_getTargetList = "WorldWar.getTargetList";
	public string WorldWar_fetchTargetRes = "WorldWar.fetchTargetRes";
	public string WorldWar_exitAlliance = "WorldWar.exitAlliance";
	public string WorldWar_role = "WorldWar.role";
	public string WorldWar_achievement = "WorldWar.achievement";
	public string WorldWar_applyx = "WorldWar.applyx";
	public string WorldWar_tips = "WorldWar.tips";
	public string WorldWar_agreex = "WorldWar.agreex";
	public string WorldWar_loginReward = "WorldWar.loginReward";
	public string WorldWar_cityRankEvent = "WorldWar.cityRankEvent";
	#endregion
	#region KingWar
	/// <summary>
	/// KingWar holds 26 values. getLandRes, getAreaRes and getEmperorRes are separate from
	/// fetchAreaRes, fetchEmperorRes and fetchEventRes.
	/// </summary>
	public string KingWar_getinfo = "KingWar.getinfo";
	public string KingWar_getAreaInfo = "KingWar.getAreaInfo";
	public string KingWar_getLandInfo = "KingWar.getLandInfo";
	public string KingWar_apply = "KingWar.apply";
	public string KingWar_getRaceInfo = "KingWar.getRaceInfo";
	public string KingWar_getEmperorRaceInfo = "KingWar.getEmperorRaceInfo";
	public string KingWar_card = "KingWar.card";
	public string KingWar_event = "KingWar.event";
	public string KingWar_delEvent = "KingWar.delEvent";
	public string KingWar_emperorLogs = "KingWar.emperorLogs";
	public string KingWar_exchange = "KingWar.exchange";
	public string KingWar_dailyGift = "KingWar.dailyGift";
	public string KingWar_luckCardGift = "KingWar.luckCardGift";
	public string KingWar_goldExchange = "KingWar.goldExchange";
	public string KingWar_gift = "KingWar.gift";
	public string KingWar_getLandRes = "KingWar.getLandRes";
	public string KingWar_agree = "KingWar.agree";
	public string KingWar_fetchEventRes = "KingWar.fetchEventRes";
	public string KingWar_areaRank = "KingWar.areaRank";
	public string KingWar_emperorRank = "KingWar.emperorRank";
	public string KingWar_fetchAreaRes = "KingWar.fetchAreaRes";
	public string KingWar_fetchEmperorRes = "KingWar.fetchEmperorRes";
	public string KingWar_roleRank = "KingWar.roleRank";
	public string KingWar_details = "KingWar.details";
	public string KingWar_getAreaRes = "KingWar.getAreaRes";
	public string KingWar_getEmperorRes = "KingWar.getEmperorRes";
	#endregion
	#region ActVote
	public string ActVote_getinfo = "ActVote.getinfo";
	public string ActVote_vote = "ActVote.vote";
	#endregion
	#region ActGoldSign
	public string ActGoldSign_getinfo = "ActGoldSign.getinfo";
	public string ActGoldSign_sign = "ActGoldSign.sign";
	/// <summary>
	/// ActGoldSign pairs sign with prosign and gift with progift. Each pro value is its own action,
	/// not a variant flag on the base one.
	/// </summary>
	public string ActGoldSign_prosign = "ActGoldSign.prosign";
	public string ActGoldSign_progift = "ActGoldSign.progift";
	public string ActGoldSign_gift = "ActGoldSign.gift";
	public string ActGoldSign_recharge = "ActGoldSign.recharge";//充值礼包
	public string ActGoldSign_wish = "ActGoldSign.wish";
	public string ActGoldSign_notify = "ActGoldSign.notify";//分享
	public string ActGoldSign_shop = "ActGoldSign.shop";//折扣商城
	public string ActGoldSign_exchange = "ActGoldSign.exchange";//折扣商城
	#endregion
	#region ActHeroLimit
	public string ActHeroLimit_getinfo = "ActHeroLimit.getinfo";//限时英雄活动
	public string ActHeroLimit_search = "ActHeroLimit.search";//限时英雄活动
	#endregion
	#region ActAnniversary
	/// <summary>
	/// ActAnniversary has no getinfo action; it is split into getDayInfo and getExchangeInfo, both
	/// with a capital I.
	/// </summary>
	public string ActAnniversary_getDayInfo = "ActAnniversary.getDayInfo";
	public string ActAnniversary_getExchangeInfo = "ActAnniversary.getExchangeInfo";
	public string ActAnniversary_reward = "ActAnniversary.reward";
	public string ActAnniversary_exchange = "ActAnniversary.exchange";
	public string ActAnniversary_redTip = "ActAnniversary.redTip";
	#endregion
	#region Test
	/// <summary>
	/// The Test values mix casing in their actions: echo and msg are lower case, while Combat
	/// starts with a capital C.
	/// </summary>
	public string Test_Echo = "Test.echo";//测试
	public string Test_Combat = "Test.Combat";//测试战斗
	public string Test_msg = "Test.msg";//测试推送
	#endregion
}
