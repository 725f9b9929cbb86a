/*
 * Holds VIP data as a settable array of JSON card entries.
 */
using LitJson;

public class VipData:BaseData
{
	public VipData ()
	{
	}

    public JsonData[] cards { set; get; }


}
