/*
 * Holds sign-in round data; getSignState reports whether the list JSON object contains the key's
 * decimal string, and returns false when list is null.
 */
using System;
using System.Collections;
using LitJson;

public class SignInData : BaseData
{
    public SignInData()
    { }

    public int round{ set; get; }
	public int count{set; get; }
	public int add{set; get; }
    public JsonData list { set; get; }

    public void init()
    {

    }

    public bool getSignState(int key)
    {
        IDictionary _dic = list;
        return _dic!=null && _dic.Contains(key+"");
    }
}
