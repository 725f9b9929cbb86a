    /// <summary>
    /// Row of a mission table with seven int fields (`id`, `prev_quest_id`, `achievement_key`,
    /// `show_id`, `type`, `achievement_id`, `sciencepanel`) and five string fields, all plain
    /// auto-properties with no checks. The parameterless constructor lets reflection-based mappers
    /// build it. Unset ints read 0 and unset strings read null.
    /// </summary>
    public class wow_mission_info
    {
        public wow_mission_info()
        {
        }

        public int id
        {
            get;
            set;
        }

        public int prev_quest_id
        {
            get;
            set;
        }

        public int achievement_key
        {
            get;
            set;
        }

        public int show_id
        {
            get;
            set;
        }

        public int type
        {
            get;
            set;
        }

        public string desc
        {
            get;
            set;
        }

        public string res
        {
            get;
            set;
        }

        public int achievement_id
        {
            get;
            set;
        }

        public string guide_menu
        {
            get;
            set;
        }

        public string title
        {
            get;
            set;
        }

        public int sciencepanel
        {
            get;
            set;
        }

        public string panelname
        {
            get;
            set;
        }
    }
