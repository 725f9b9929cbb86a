    /// <summary>
    /// Row describing one rune with nine int and nine string auto-properties. `main_property` and
    /// `affiliated_property_1` to `_6` are plain strings, so any numbers in them must be parsed by
    /// their readers. The six affiliated slots are separate properties, not an array, so adding a
    /// seventh means a new property. `suit_id` has the same int type as `wow_rune_suit.id`, but
    /// nothing here enforces a match. Unset ints read 0 and unset strings read null, so a missing
    /// affiliated slot shows up as null.
    /// </summary>
    public class wow_rune_info
    {
        public wow_rune_info()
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

        public int shape
        {
            get;
            set;
        }

        public int suit_id
        {
            get;
            set;
        }

        public int quality
        {
            get;
            set;
        }

        public string des
        {
            get;
            set;
        }

        public string suit_des
        {
            get;
            set;
        }

        public string main_property
        {
            get;
            set;
        }

        public string affiliated_property_1
        {
            get;
            set;
        }

        public string affiliated_property_2
        {
            get;
            set;
        }

        public string affiliated_property_3
        {
            get;
            set;
        }

        public string affiliated_property_4
        {
            get;
            set;
        }

        public string affiliated_property_5
        {
            get;
            set;
        }

        public string affiliated_property_6
        {
            get;
            set;
        }

        public int cpi
        {
            get;
            set;
        }

        public int value_1
        {
            get;
            set;
        }

        public int value_2
        {
            get;
            set;
        }

        public int icon_1
        {
            get;
            set;
        }

        public int icon_2
        {
            get;
            set;
        }
    }
