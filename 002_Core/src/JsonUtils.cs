/*
 * Thin generic wrappers forwarding JSON conversion to Newtonsoft's JsonConvert with default
 * settings.
 */
using Newtonsoft.Json;

public static class JsonUtils
{
    public static T DeserializeObject<T>(string msg)
    {
        return JsonConvert.DeserializeObject<T>(msg);
    }
    public static string SerializeObject<T>(T obj) where T : class
    {
        return JsonConvert.SerializeObject(obj);
    }
}
