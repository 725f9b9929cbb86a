    /// <summary>
    /// Minimal row: an int `id` and a string description field named `des`.
    /// </summary>
    public class wow_science_type
    {
        public wow_science_type()
        {
        }

        public int id
        {
            get;
            set;
        }

        public string des
        {
            get;
            set;
        }
    }
