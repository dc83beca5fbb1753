// Stand-in for the JSON plug-in's JSONConvert: parses JSON text (through LitJson) into JSONObject / JSONArray with string, number, bool and null values, and writes them back.
using System.Text;
using LitJson;

/// <summary>
/// Parse converts LitJson's JsonData tree recursively into JSONObject, JSONArray and plain values,
/// and Write walks them back out through a JsonWriter. Text that LitJson rejects with a
/// JsonException yields null rather than an error. When writing, a float becomes a double, and a
/// value of any other type is written as its ToString text.
/// </summary>
public static class JSONConvert
{
    /// <summary>The object the text holds; null when the text is empty, not JSON or not an object.</summary>
    public static JSONObject DeserializeObject(string text)
    {
        return Parse(text) as JSONObject;
    }

    /// <summary>The array the text holds; null when the text is empty, not JSON or not an array.</summary>
    public static JSONArray DeserializeArray(string text)
    {
        return Parse(text) as JSONArray;
    }

    static object Parse(string text)
    {
        if (string.IsNullOrEmpty(text))
            return null;
        JsonData data;
        try
        {
            data = JsonMapper.ToObject(text);
        }
        catch (JsonException)
        {
            return null;
        }
        return ToValue(data);
    }

    static object ToValue(JsonData data)
    {
        if (data == null)
            return null;
        if (data.IsObject)
        {
            JSONObject obj = new JSONObject();
            foreach (string key in data.Keys)
                obj[key] = ToValue(data[key]);
            return obj;
        }
        if (data.IsArray)
        {
            JSONArray array = new JSONArray();
            for (int i = 0; i < data.Count; i++)
                array.Add(ToValue(data[i]));
            return array;
        }
        if (data.IsString)
            return (string)data;
        if (data.IsInt)
            return (int)data;
        if (data.IsLong)
            return (long)data;
        if (data.IsDouble)
            return (double)data;
        if (data.IsBoolean)
            return (bool)data;
        return null;
    }

    internal static string Serialize(object value)
    {
        StringBuilder sb = new StringBuilder();
        JsonWriter writer = new JsonWriter(sb);
        Write(writer, value);
        return sb.ToString();
    }

    static void Write(JsonWriter writer, object value)
    {
        JSONObject obj = value as JSONObject;
        if (obj != null)
        {
            writer.WriteObjectStart();
            foreach (var pair in obj)
            {
                writer.WritePropertyName(pair.Key);
                Write(writer, pair.Value);
            }
            writer.WriteObjectEnd();
            return;
        }
        JSONArray array = value as JSONArray;
        if (array != null)
        {
            writer.WriteArrayStart();
            foreach (object item in array)
                Write(writer, item);
            writer.WriteArrayEnd();
            return;
        }
        if (value == null)
            writer.Write((string)null);
        else if (value is string)
            writer.Write((string)value);
        else if (value is int)
            writer.Write((int)value);
        else if (value is long)
            writer.Write((long)value);
        else if (value is double)
            writer.Write((double)value);
        else if (value is float)
            writer.Write((double)(float)value);
        else if (value is bool)
            writer.Write((bool)value);
        else
            writer.Write(value.ToString());
    }
}
