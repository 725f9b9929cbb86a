/*
 * Turns the server's list of `JsonData` mail records into `EmailData.Mail` objects. `init`
 * rebuilds `msgList` from `list` in order, leaving it empty when `list` is null, and converts each
 * element with `BaseData.json2info`.
 */
using LitJson;
using System.Collections;

public class EmailData : BaseData
{
    public JsonData[] list
    {
        get;
        set;
    }

    public ArrayList msgList;

    public void init()
    {
        this.msgList = new ArrayList();
        if (this.list != null)
        {
            for (int i = 0; i < this.list.Length; i++)
            {
                EmailData.Mail info = base.json2info<EmailData.Mail>(this.list[i]);
                this.msgList.Add(info);
            }
        }
    }

    /// <summary>
    /// `time` is stored as an int and `attachment` as an unparsed string, so readers must decode
    /// the attachment themselves.
    /// </summary>
    public class Mail
    {
        public Mail()
        {
        }

        public int id
        {
            get;
            set;
        }

        public string title
        {
            get;
            set;
        }

        public string content
        {
            get;
            set;
        }

        public int time
        {
            get;
            set;
        }

        public string attachment
        {
            get;
            set;
        }

        public int state
        {
            get;
            set;
        }
    }
}
