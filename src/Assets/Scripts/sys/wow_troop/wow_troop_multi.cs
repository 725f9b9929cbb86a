    /// <summary>
    /// Row keyed by the int `weapon_type`, with a `name`, an int `monster_id`, and string
    /// `atk_multi` and `def_multi` that must be parsed before use as numbers.
    /// </summary>
    public class wow_troop_multi
    {
        public wow_troop_multi()
        {
        }

        public int weapon_type
        {
            get;
            set;
        }

        public string name
        {
            get;
            set;
        }

        public int monster_id
        {
            get;
            set;
        }

        public string atk_multi
        {
            get;
            set;
        }

        public string def_multi
        {
            get;
            set;
        }
    }
