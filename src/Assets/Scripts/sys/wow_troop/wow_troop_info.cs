    /// <summary>
    /// Row keyed by `level` rather than `id`, with eight int and three string auto-properties.
    /// `create_req`, `cure_req` and `mine_speed_multi` are strings while the fields around them are
    /// ints, so callers parse them. This multiplier is a string, whereas `wow_rob_multi` stores
    /// `multi` as a float.
    /// </summary>
    public class wow_troop_info
    {
        public wow_troop_info()
        {
        }

        public int level
        {
            get;
            set;
        }

        public int atk
        {
            get;
            set;
        }

        public int def
        {
            get;
            set;
        }

        public string create_req
        {
            get;
            set;
        }

        public string cure_req
        {
            get;
            set;
        }

        public int create_second_req
        {
            get;
            set;
        }

        public int cure_second_req
        {
            get;
            set;
        }

        public int mine_carry
        {
            get;
            set;
        }

        public int food_cost_sec
        {
            get;
            set;
        }

        public int food_cost_attack
        {
            get;
            set;
        }

        public string mine_speed_multi
        {
            get;
            set;
        }
    }
