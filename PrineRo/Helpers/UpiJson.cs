using Newtonsoft.Json;

namespace PrineRo.Helpers
{
    // Wire form of request models (plain Newtonsoft JSON).
    public static class UpiJson
    {
        public static string GetJson(object payload) => JsonConvert.SerializeObject(payload);
    }
}
