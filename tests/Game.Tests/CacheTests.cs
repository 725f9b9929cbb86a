/*
 * Checks the LitJson-backed cache and JSON handling: a CacheWrap keeps raw rows and builds each
 * typed object once, on first read, and JsonData turns text back into the same text.
 */
using LitJson;
using Xunit;

public class CacheTests
{
    [Fact]
    public void CacheWrapTurnsAStoredRowIntoItsTypedObjectOnFirstRead()
    {
        JsonData rows = JsonMapper.ToObject("[{\"id\":7,\"name\":\"新手指引\",\"open_level\":3,\"res\":\"1:100\"}]");
        var wrap = new CacheWrap<act_guide>();
        // Rows are keyed by their id, here 7, so reading key 8 later finds nothing and gives null.
        wrap.Add((int)rows[0]["id"], rows[0]);

        var guide = (act_guide)wrap[7];

        Assert.Equal("新手指引", guide.name);
        Assert.Equal(3, guide.open_level);
        Assert.Same(guide, wrap[7]);
        Assert.Equal(1, wrap.Count);
        Assert.Null(wrap[8]);
    }

    [Fact]
    public void JsonDataKeepsTypesOrderAndTextThroughARoundTrip()
    {
        string text = "{\"b\":[1,2.5,\"x\",true,null],\"a\":{\"n\":9876543210,\"s\":\"名字\"}}";
        JsonData json = JsonMapper.ToObject(text);

        // Key order b then a, the float 2.5 and a number past the int range all survive, so the
        // output equals the input.
        Assert.Equal(text, json.ToJson());
        Assert.True(json["b"].IsArray);
        Assert.Equal(2.5, (double)json["b"][1]);
        Assert.Equal(9876543210L, (long)json["a"]["n"]);
        Assert.Equal("名字", (string)json["a"]["s"]);
        Assert.True(((System.Collections.IDictionary)json["a"]).Contains("s"));
        Assert.Throws<JsonException>(() => JsonMapper.ToObject("{\"a\":"));
    }
}
