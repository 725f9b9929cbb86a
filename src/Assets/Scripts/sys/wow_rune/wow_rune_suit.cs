    /// <summary>
    /// Row with four ints and five strings. `effect_1`/`rate_1` and `effect_2`/`rate_2` form two
    /// pairs numbered like `num_1` and `num_2`. The rates are strings, not numbers, so they need
    /// parsing before any arithmetic.
    /// </summary>
    public class wow_rune_suit
    {
        public wow_rune_suit()
        {
        }

        public int id
        {
            get;
            set;
        }

        public int num_1
        {
            get;
            set;
        }

        public int num_2
        {
            get;
            set;
        }

        public int icon
        {
            get;
            set;
        }

        public string name
        {
            get;
            set;
        }

        public string effect_1
        {
            get;
            set;
        }

        public string rate_1
        {
            get;
            set;
        }

        public string effect_2
        {
            get;
            set;
        }

        public string rate_2
        {
            get;
            set;
        }
    }
