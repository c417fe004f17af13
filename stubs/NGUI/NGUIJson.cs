// Stand-in for the NGUI plug-in: JSON via System.Text.Json; objects -> Hashtable, arrays -> ArrayList, numbers -> double.
using System.Collections;
using System.Text.Json;

public static class NGUIJson
{
    public static string jsonEncode(object json)
    {
        return JsonSerializer.Serialize(json);
    }

    public static object jsonDecode(string json)
    {
        using (JsonDocument doc = JsonDocument.Parse(json))
        {
            return ToValue(doc.RootElement);
        }
    }

    private static object ToValue(JsonElement e)
    {
        switch (e.ValueKind)
        {
            case JsonValueKind.Object:
                Hashtable table = new Hashtable();
                foreach (JsonProperty p in e.EnumerateObject())
                {
                    table[p.Name] = ToValue(p.Value);
                }
                return table;
            case JsonValueKind.Array:
                ArrayList list = new ArrayList();
                foreach (JsonElement item in e.EnumerateArray())
                {
                    list.Add(ToValue(item));
                }
                return list;
            case JsonValueKind.Number:
                return e.GetDouble();
            case JsonValueKind.String:
                return e.GetString();
            case JsonValueKind.True:
                return true;
            case JsonValueKind.False:
                return false;
            default:
                return null;
        }
    }
}
