    /// <summary>
    /// Row with an int `id` and `res`, a string left unparsed here.
    /// </summary>
    public class wow_siege_rank_reward
    {
        public wow_siege_rank_reward()
        {
        }

        public int id
        {
            get;
            set;
        }

        public string res
        {
            get;
            set;
        }
    }
