/*
 * Holds one instance of each game data class, several server lists, and the set of diamond prompts
 * turned off for this login. After Start, a repeating timer adds one to role.local_time every
 * second. clearAllData replaces every field whose type derives from BaseData with a new instance.
 */
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 所有游戏数据
/// </summary>
public class DataManager : UnitySingleton<DataManager> {
    public RoleData role = new RoleData();
    public HeroData hero = new HeroData();
    public MysteryData mystery = new MysteryData();
    public ActivityData activity = new ActivityData();
    public ChatData chat = new ChatData();
    public BagData bag = new BagData();
    public CollectData collect = new CollectData();
    public LevelGiftData levelGift = new LevelGiftData();
    public LadderData ladder = new LadderData();
    public AdventureData adventure = new AdventureData();
    public EmailData email = new EmailData();
    public BBSData bbs = new BBSData();
    public FirendData firend = new FirendData();
    public FirendFightData firendFight = new FirendFightData();
    public LeagueData league = new LeagueData();
    public LeagueWarData leagueWar = new LeagueWarData();
    public MagicData magic = new MagicData();
    public CallData call = new CallData();
    public RecuitData recuit = new RecuitData();
    public ArenaData arena = new ArenaData();
    public KnightData knight = new KnightData();
    public KingWarData kingwar = new KingWarData();
    public KnightDuelData knightDuel = new KnightDuelData();
    public SignInData signIn = new SignInData();
    public MergyData mergy = new MergyData();
    public EquipData equip = new EquipData();
    public WorldWarData worldWar = new WorldWarData();
    public WorldWarChatData worldWarChat = new WorldWarChatData();
    public WorldWarRuneData worldwarrune = new WorldWarRuneData();
    public QuestData quest = new QuestData();
    public LandWarData landWar = new LandWarData();
    public MallData mall = new MallData();
    public MazeData maze = new MazeData();

    /// <summary>
    /// 数据管理器自身(界面里写作 Data.Data)
    /// </summary>
    public new DataManager Data {
        get { return this; }
    }

    public ArrayList serverAllList = new ArrayList();
    public ArrayList serverAllList1 = new ArrayList();
    public ArrayList serverAllList2 = new ArrayList();
    public ArrayList serverAllList3 = new ArrayList();
    public ArrayList serverSelfList = new ArrayList();

    /// <summary>
    /// 本次登录不再提示的钻石消耗
    /// </summary>
    private readonly List<string> diamondsTips = new List<string>();

    void Start() {
        // The first tick comes one second after Start, then one every second, so local_time
        // advances locally between server updates.
        InvokeRepeating("tick", 1, 1);
    }

    /// <summary>
    /// 服务器时间每秒前进
    /// </summary>
    void tick() {
        role.local_time++;
    }

    /// <summary>
    /// Returns true when this tip was added during the current login.
    /// </summary>
    public bool checkDiamondsTip(string tip) {
        return diamondsTips.Contains(tip);
    }

    public void addDiamondsTip(string tip) {
        // The Contains check keeps each tip string in the list at most once.
        if (!diamondsTips.Contains(tip)) {
            diamondsTips.Add(tip);
        }
    }

    /// <summary>
    /// 退出登录时清空所有数据
    /// </summary>
    public void clearAllData() {
        // GetFields returns only public fields, so the private diamondsTips is cleared separately
        // below, and the server lists are left as they are. Scripts that still hold an old data
        // object keep its values.
        foreach (System.Reflection.FieldInfo field in GetType().GetFields()) {
            if (typeof(BaseData).IsAssignableFrom(field.FieldType)) {
                field.SetValue(this, System.Activator.CreateInstance(field.FieldType));
            }
        }
        diamondsTips.Clear();
    }
}
