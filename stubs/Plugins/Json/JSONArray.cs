// Stand-in for the JSON plug-in's JSONArray: a parsed JSON array; ToString gives it back as JSON text.
using System.Collections.Generic;

public class JSONArray : List<object>
{
    public override string ToString()
    {
        return JSONConvert.Serialize(this);
    }
}
