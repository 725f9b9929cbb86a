    /// <summary>
    /// Holds a whole configuration snapshot as one object. Each public auto-property is an array of
    /// one row type, except `combat_types`, which is a plain string array, and `string_filters`,
    /// which is a single string. The class has no logic: every property is null until something
    /// assigns it, and no value is checked on the way in. Arrays are handed out by reference, so a
    /// change to an element made through one reader is seen by every other reader. For a mapper
    /// that matches keys to property names, the property name identifies each table. Most names
    /// equal their element type's name; `setting` and `skill_info` do not.
    /// </summary>
    public class CacheJson
    {
        /// <summary>
        /// The empty public parameterless constructor is what reflection-based creation needs, for
        /// example `Activator.CreateInstance` as used by LitJson's `JsonMapper`, so keep it public
        /// and without parameters.
        /// </summary>
        public CacheJson()
        {
        }

        /// <summary>
        /// A plain string array rather than an array of rows, so its entries carry no fields and
        /// are compared as strings.
        /// </summary>
        public string[] combat_types
        {
            get;
            set;
        }

        /// <summary>
        /// A single string, not an array. A reader receives the whole value and must split or parse
        /// it itself.
        /// </summary>
        public string string_filters
        {
            get;
            set;
        }

        /// <summary>
        /// C# allows a member to share its type's name (the "Color Color" rule), so `buff_info` of
        /// type `buff_info[]` compiles. Inside this class the bare name resolves to the property or
        /// the type depending on context, and most of the properties below repeat this pattern.
        /// </summary>
        public buff_info[] buff_info
        {
            get;
            set;
        }

        /// <summary>
        /// A property named exactly like its element type is the pattern a name-matching mapper
        /// relies on. Renaming either the property or the type breaks the link between the data key
        /// and this property.
        /// </summary>
        public buff_type[] buff_type
        {
            get;
            set;
        }

        /// <summary>
        /// Like every other array property here, it has no default value. Code reading `Length` or
        /// indexing must first check for null, because a snapshot without this table leaves it
        /// null.
        /// </summary>
        public hero_exp[] hero_exp
        {
            get;
            set;
        }

        public hero_info[] hero_info
        {
            get;
            set;
        }

        public item_info[] item_info
        {
            get;
            set;
        }

        public merge_gem[] merge_gem
        {
            get;
            set;
        }

        public monster_info[] monster_info
        {
            get;
            set;
        }

        public monster_team[] monster_team
        {
            get;
            set;
        }

        public quest_info[] quest_info
        {
            get;
            set;
        }

        public scout_info[] scout_info
        {
            get;
            set;
        }

        public scout_buy_place[] scout_buy_place
        {
            get;
            set;
        }

        /// <summary>
        /// The property is named `setting`, but its element type is `setting_info`, so a name-based
        /// mapper looks for the key "setting", not "setting_info".
        /// </summary>
        public setting_info[] setting
        {
            get;
            set;
        }

        /// <summary>
        /// The element type `Skill_info` starts with a capital letter while the property
        /// `skill_info` is lower case. The name a mapper matches is the property's, so the case of
        /// the type does not affect the data key.
        /// </summary>
        public Skill_info[] skill_info
        {
            get;
            set;
        }

        public hero_awake[] hero_awake
        {
            get;
            set;
        }

        public hero_awake_merge[] hero_awake_merge
        {
            get;
            set;
        }

        public hero_cap_level[] hero_cap_level
        {
            get;
            set;
        }

        public hero_awake_appraise[] hero_awake_appraise
        {
            get;
            set;
        }

        public hero_awake_level[] hero_awake_level
        {
            get;
            set;
        }

        public hero_upgrade[] hero_upgrade
        {
            get;
            set;
        }

        public hero_num[] hero_num
        {
            get;
            set;
        }

        public hero_comment[] hero_comment
        {
            get;
            set;
        }

        public equip_exchange_refresh[] equip_exchange_refresh
        {
            get;
            set;
        }

        public equip_index[] equip_index
        {
            get;
            set;
        }

        /// <summary>
        /// `main` is not a C# keyword, so it needs no `@` escape as a property name. It is an
        /// ordinary table property like the others.
        /// </summary>
        public main[] main
        {
            get;
            set;
        }

        public main_area[] main_area
        {
            get;
            set;
        }

        public main_event[] main_event
        {
            get;
            set;
        }

        public friendship_exchange[] friendship_exchange
        {
            get;
            set;
        }

        public friendship_award[] friendship_award
        {
            get;
            set;
        }

        public friendship_refresh[] friendship_refresh
        {
            get;
            set;
        }

        public dungeon[] dungeon
        {
            get;
            set;
        }

        public dungeon_event[] dungeon_event
        {
            get;
            set;
        }

        public dungeon_play[] dungeon_play
        {
            get;
            set;
        }

        public role_levelup_exp[] role_levelup_exp
        {
            get;
            set;
        }

        public deposit[] deposit
        {
            get;
            set;
        }

        public mall[] mall
        {
            get;
            set;
        }

        public gift_sign_add[] gift_sign_add
        {
            get;
            set;
        }

        public gift_sign_in[] gift_sign_in
        {
            get;
            set;
        }

        public ladder[] ladder
        {
            get;
            set;
        }

        public ladder_rank_reward[] ladder_rank_reward
        {
            get;
            set;
        }

        public arena_info[] arena_info
        {
            get;
            set;
        }

        public arena_num_pay[] arena_num_pay
        {
            get;
            set;
        }

        public arena_box_pay[] arena_box_pay
        {
            get;
            set;
        }

        public arena_rank_reward[] arena_rank_reward
        {
            get;
            set;
        }

        public treasure_info[] treasure_info
        {
            get;
            set;
        }

        public treasure_formation[] treasure_formation
        {
            get;
            set;
        }

        public league_info[] league_info
        {
            get;
            set;
        }

        public league_boss[] league_boss
        {
            get;
            set;
        }

        public league_donate[] league_donate
        {
            get;
            set;
        }

        public league_gift[] league_gift
        {
            get;
            set;
        }

        public league_gift_pay[] league_gift_pay
        {
            get;
            set;
        }

        public league_godness_info[] league_godness_info
        {
            get;
            set;
        }

        public league_godness_level[] league_godness_level
        {
            get;
            set;
        }

        public league_level[] league_level
        {
            get;
            set;
        }

        public league_position[] league_position
        {
            get;
            set;
        }

        public league_war_city[] league_war_city
        {
            get;
            set;
        }

        public league_war_glory[] league_war_glory
        {
            get;
            set;
        }

        public league_war_rank_reward[] league_war_rank_reward
        {
            get;
            set;
        }

        public league_war_list[] league_war_list
        {
            get;
            set;
        }

        public league_war_bonus_pay[] league_war_bonus_pay
        {
            get;
            set;
        }

        public league_war_life[] league_war_life
        {
            get;
            set;
        }

        public summon_info[] summon_info
        {
            get;
            set;
        }

        public act_goblin_shop[] act_goblin_shop
        {
            get;
            set;
        }

        public act_goblin_shop_refresh[] act_goblin_shop_refresh
        {
            get;
            set;
        }

        /// <summary>
        /// The plural property name `menus` is also its element type's name, so the "Color Color"
        /// rule applies here as well.
        /// </summary>
        public menus[] menus
        {
            get;
            set;
        }

        public act_active[] act_active
        {
            get;
            set;
        }

        public act_active_box[] act_active_box
        {
            get;
            set;
        }

        public act_seven_day[] act_seven_day
        {
            get;
            set;
        }

        public act_target_gift[] act_target_gift
        {
            get;
            set;
        }

        public act_vip_reward[] act_vip_reward
        {
            get;
            set;
        }

        public act_meal[] act_meal
        {
            get;
            set;
        }

        public act_level_gift[] act_level_gift
        {
            get;
            set;
        }

        public act_week_card_bonus[] act_week_card_bonus
        {
            get;
            set;
        }

        public so_many_gold[] so_many_gold
        {
            get;
            set;
        }

        public act_bubble_up[] act_bubble_up
        {
            get;
            set;
        }

        public release_logs[] release_logs
        {
            get;
            set;
        }

        public hero_collect_info[] hero_collect_info
        {
            get;
            set;
        }

        public hero_collect_chapter[] hero_collect_chapter
        {
            get;
            set;
        }

        public hero_collect_count[] hero_collect_count
        {
            get;
            set;
        }

        public hero_collect_reward[] hero_collect_reward
        {
            get;
            set;
        }

        public guide[] guide
        {
            get;
            set;
        }

        public guide_trigger[] guide_trigger
        {
            get;
            set;
        }

        public enemy_evaluate[] enemy_evaluate
        {
            get;
            set;
        }

        public scout_refresh_pay[] scout_refresh_pay
        {
            get;
            set;
        }

        /// <summary>
        /// Property order inside the class has no effect on name-based mapping. This table sits
        /// away from `ladder` and `ladder_rank_reward` without changing how either is filled.
        /// </summary>
        public ladder_card[] ladder_card
        {
            get;
            set;
        }

        public weapon_type_info[] weapon_type_info
        {
            get;
            set;
        }

        public weapon_type_level[] weapon_type_level
        {
            get;
            set;
        }

        public weapon_type_bonus[] weapon_type_bonus
        {
            get;
            set;
        }

        public league_war_event[] league_war_event
        {
            get;
            set;
        }

        public fb_chapter[] fb_chapter
        {
            get;
            set;
        }

        public fb_event[] fb_event
        {
            get;
            set;
        }

        public fb_search[] fb_search
        {
            get;
            set;
        }

        public chat_robot[] chat_robot
        {
            get;
            set;
        }

        public loading_tips[] loading_tips
        {
            get;
            set;
        }

        public weapon_type_change[] weapon_type_change
        {
            get;
            set;
        }

        public hero_awake_skill_level[] hero_awake_skill_level
        {
            get;
            set;
        }

        public pay_info[] pay_info
        {
            get;
            set;
        }

        public error_code[] error_code
        {
            get;
            set;
        }

        public vip[] vip
        {
            get;
            set;
        }

        public act_active_day[] act_active_day
        {
            get;
            set;
        }

        public act_active_new[] act_active_new
        {
            get;
            set;
        }

        public close_beta_reward[] close_beta_reward
        {
            get;
            set;
        }

        public act_seven_new[] act_seven_new
        {
            get;
            set;
        }

        public act_guide[] act_guide
        {
            get;
            set;
        }

        public act_guide_key[] act_guide_key
        {
            get;
            set;
        }

        public act_neko[] act_neko
        {
            get;
            set;
        }

        public act_neko_price[] act_neko_price
        {
            get;
            set;
        }

        public league_war_cd_pay[] league_war_cd_pay
        {
            get;
            set;
        }

        public red_packet[] red_packet
        {
            get;
            set;
        }

        public union_position[] union_position
        {
            get;
            set;
        }

        public hero_strategy[] hero_strategy
        {
            get;
            set;
        }

        public hero_strategy_des[] hero_strategy_des
        {
            get;
            set;
        }

        public union_donate[] union_donate
        {
            get;
            set;
        }

        public union_war_shop[] union_war_shop
        {
            get;
            set;
        }

        public union_war_shop_refresh[] union_war_shop_refresh
        {
            get;
            set;
        }

        public union_tournament_reward[] union_tournament_reward
        {
            get;
            set;
        }

        public union_war_land[] union_war_land
        {
            get;
            set;
        }

        public union_war_land_reward[] union_war_land_reward
        {
            get;
            set;
        }

        public union_war_rank_reward[] union_war_rank_reward
        {
            get;
            set;
        }

        public union_war_card[] union_war_card
        {
            get;
            set;
        }

        public union_level[] union_level
        {
            get;
            set;
        }

        public act_magical_girl_buy[] act_magical_girl_buy
        {
            get;
            set;
        }

        public new_equip_compose[] new_equip_compose
        {
            get;
            set;
        }

        public new_equip_decompose[] new_equip_decompose
        {
            get;
            set;
        }

        public new_equip_exchange[] new_equip_exchange
        {
            get;
            set;
        }

        public new_equip_guide[] new_equip_guide
        {
            get;
            set;
        }

        /// <summary>
        /// New tables are added by declaring another property of this form. Its name must match the
        /// key the data uses, or under name-based mapping the property simply stays null.
        /// </summary>
        public hero_level_bonus[] hero_level_bonus
        {
            get;
            set;
        }
    }
