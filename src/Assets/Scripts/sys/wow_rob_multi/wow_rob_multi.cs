    /// <summary>
    /// Row with an `id`, whole-number bounds `min` and `max`, and a fractional float `multi`.
    /// </summary>
    public class wow_rob_multi
    {
        public wow_rob_multi()
        {
        }

        public int id
        {
            get;
            set;
        }

        public int min
        {
            get;
            set;
        }

        public int max
        {
            get;
            set;
        }

        public float multi
        {
            get;
            set;
        }
    }
