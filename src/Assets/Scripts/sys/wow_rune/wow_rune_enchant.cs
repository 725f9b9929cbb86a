    /// <summary>
    /// Row without an `id` field. `quality` and `enchant_num` are ints, and `material_1` to
    /// `material_6` are six separate string properties, so code reading them must address each one
    /// by name rather than loop over an array.
    /// </summary>
    public class wow_rune_enchant
    {
        public wow_rune_enchant()
        {
        }

        public int quality
        {
            get;
            set;
        }

        public int enchant_num
        {
            get;
            set;
        }

        public string material_1
        {
            get;
            set;
        }

        public string material_2
        {
            get;
            set;
        }

        public string material_3
        {
            get;
            set;
        }

        public string material_4
        {
            get;
            set;
        }

        public string material_5
        {
            get;
            set;
        }

        public string material_6
        {
            get;
            set;
        }
    }
