/*
 * Wraps Newtonsoft.Json to turn objects into JSON text and back.
 */
using Newtonsoft.Json;

namespace WELVORIO.Utilities
{
    public static class JsonHelper
    {
        public static string JsonSerializer<T>(T t)
        {
            return JsonConvert.SerializeObject(t);
        }

        public static T JsonDeserialize<T>(string jsonString)
        {
            try
            {
                return JsonConvert.DeserializeObject<T>(jsonString);
            }
            catch (System.Exception)
            {
                // Any parse failure yields default(T), which is null for reference types, so
                // callers cannot tell bad input from JSON null.
                return default(T);
            }
            
        }
    }
}
