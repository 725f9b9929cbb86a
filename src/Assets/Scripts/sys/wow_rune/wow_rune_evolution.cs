    /// <summary>
    /// Row of three ints: `evolution_level`, `material_num` and `effect`. `effect` is an int here,
    /// unlike the string `effect` fields elsewhere.
    /// </summary>
    public class wow_rune_evolution
    {
        public wow_rune_evolution()
        {
        }

        public int evolution_level
        {
            get;
            set;
        }

        public int material_num
        {
            get;
            set;
        }

        public int effect
        {
            get;
            set;
        }
    }
