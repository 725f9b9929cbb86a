/// <summary>
/// Holds one hero's stats and its star, wake, gem and rune values. Setting sysid also looks up the
/// hero's static record from the cache into baseInfo. getWakeLevel derives the wake level within
/// the current star step.
/// </summary>
public class HeroInfo {

    public hero_info baseInfo;
    private int _sysid;

    public int level{ set;get;}
	public int level_max{ set;get;}
	public int pid{ set;get;}
    /// <summary>
    /// Setting this stores the id and at once refreshes baseInfo through initHero.
    /// </summary>
    public int sysid
    {
        get { return _sysid; }
        set
        {
            _sysid = value;
            initHero(value);
        }
    }
	public string name{ set;get;}
	public string mod{ set;get;}
	public long exp{ set;get;}
	public long expLast{ set;get;}
	public int quality{ set;get;}
	public int hp{ set;get;}
	public int atk{ set;get;}
	public int def{ set;get;}
	public int crit{ set;get;}
	public int tenacity{ set;get;}
	public int hit{ set;get;}
	public int dodge{ set;get;}
	public int speed{ set;get;}
	public int master{ set;get;}
	public int pos{ set;get;}

	public int cpi{ set;get;}
	public int star_step{ set;get;}
	public int wake_level{ set;get;}
	public int wake_cpi{ set;get;}
	public int skill_cpi{ set;get;}
	public int wake_id{ set;get;}
	
	public int position{ set; get;}//0不出战(使用battleType)，1先锋，2精英，3首领
	public int upgrade_id{ set;get;}//当前星级
	public int upgrade_level{ set;get;}//下一星级未激活skill_level
	public int upgrade_cpi{ set;get;}
	public int upgrade_next_cpi{set;get;}
	public int skill_level{ set;get;}
	public int level_cpi{ set;get;}
	public int level_next_cpi{set;get;}
	public int add_max_level{ set;get;}
	public	int open_skill{ set;get;}
	public	int level_bonus{ set;get;}
	public	int level_bonus_cpi{ set;get;}
	public	int gem_wake{ set;get;}
	public	int gem_level{ set;get;}
	public	int gem_cpi{ set;get;}
	public	int rune_cpi{ set;get;}
	public LitJson.JsonData rune_suit{ set;get;}

    public void initHero(int id)
    {
        // With no cache instance the lookup is skipped, so baseInfo keeps its previous value, and
        // nothing is logged if that value is non-null.
        if(CacheData.Instance != null)
        {
            baseInfo = (hero_info)CacheData.Instance.HeroList[id];
        }
        if(baseInfo == null)
        {
            Debuger.Log("请检查缓存 hero_info->" + id);
        }
    }
	
	/// <summary>
	/// Subtracts five wake levels for each star step above the first; wake_level 12 with star_step
	/// 3 gives 12 - 10 = 2.
	/// </summary>
	public int getWakeLevel(){
		return wake_level - ((star_step -1)*5);
	}
}
