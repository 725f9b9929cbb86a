/*
 * Plain data holder derived from `BaseData`, with integer fields grouped in pairs by the suffixes
 * _1 and _2 (`freenum`, `ensure`, `num_*_1` and `num_*_10`) plus single counters. The nested
 * `CallStartInfo` carries one `type` together with the same kinds of fields (`freenum`, `ensure`,
 * `expire`, `num`) for one entry, a `batch` value and a raw JSON list. `init` does nothing, so all
 * values come from whatever fills the properties.
 */
using LitJson;

public class CallData :BaseData
{
    public CallData()
	{
	}

    #region

    public int freenum_1
    {
        get;
        set;
    }

    public int freenum_2
    {
        get;
        set;
    }

    public int ensure_1
    {
        get;
        set;
    }

    public int ensure_2
    {
        get;
        set;
    }

    public int expire
    {
        get;
        set;
    }

    public int num_1_1
    {
        get;
        set;
    }

    public int num_1_10
    {
        get;
        set;
    }

    public int num_2_1
    {
        get;
        set;
    }

    public int num_2_10
    {
        get;
        set;
    }

    public int daily
    {
        get;
        set;
    }

    public int weekend
    {
        get;
        set;
    }

    public int charge
    {
        get;
        set;
    }

    public int all
    {
        get;
        set;
    }

    public int all_num
    {
        get;
        set;
    }

    #endregion

    /// <summary>
    /// 初始化
    /// </summary>
    public void init()
    {
    }

    /// <summary>
    /// Separate from the outer class's pairs: it holds one value per field rather than _1 and _2
    /// variants, so the entry's kind is told by `type` instead of by a suffix.
    /// </summary>
    public class CallStartInfo
    {
        public CallStartInfo()
        {
        }

        public int type
        {
            get;
            set;
        }

        public int freenum
        {
            get;
            set;
        }

        public int ensure
        {
            get;
            set;
        }

        public int expire
        {
            get;
            set;
        }

        public int num
        {
            get;
            set;
        }

        public int batch
        {
            get;
            set;
        }

        /// <summary>
        /// Kept as raw `JsonData`, so its shape is never checked here and readers must index it as
        /// JSON themselves. It is null when not supplied.
        /// </summary>
        public JsonData list
        {
            get;
            set;
        }
    }
}
