// Stand-in for MiniJSON (not the real library): Serialize hands on to System.Text.Json.
using System.Text.Json;

namespace MiniJSON
{
    public static class Json
    {
        public static string Serialize(object obj)
        {
            return JsonSerializer.Serialize(obj);
        }
    }
}
