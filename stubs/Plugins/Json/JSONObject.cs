// Stand-in for the JSON plug-in's JSONObject: a parsed JSON object (name to value); ToString gives it back as JSON text.
using System.Collections.Generic;

public class JSONObject : Dictionary<string, object>
{
    public override string ToString()
    {
        return JSONConvert.Serialize(this);
    }
}
