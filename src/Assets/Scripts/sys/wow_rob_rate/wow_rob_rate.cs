    /// <summary>
    /// Row of two ints, `rob_num` and `rob_rate`, with no field named `id`.
    /// </summary>
    public class wow_rob_rate
    {
        public wow_rob_rate()
        {
        }

        public int rob_num
        {
            get;
            set;
        }

        public int rob_rate
        {
            get;
            set;
        }
    }
