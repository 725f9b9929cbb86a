    /// <summary>
    /// Row of a personal building table with six int and five string auto-properties and no logic.
    /// `type` is a string here, while other row types in this code declare `type` as int, so
    /// comparisons must use string values. `effect`, `output_h` and `reward` are kept unparsed.
    /// </summary>
    public class wow_personal_building_info
    {
        public wow_personal_building_info()
        {
        }

        public int id
        {
            get;
            set;
        }

        public string name
        {
            get;
            set;
        }

        public int level
        {
            get;
            set;
        }

        public int win_condition
        {
            get;
            set;
        }

        public string effect
        {
            get;
            set;
        }

        public int grow_ratio
        {
            get;
            set;
        }

        public string output_h
        {
            get;
            set;
        }

        public int durable
        {
            get;
            set;
        }

        public int team_level
        {
            get;
            set;
        }

        public string reward
        {
            get;
            set;
        }

        public string type
        {
            get;
            set;
        }
    }
