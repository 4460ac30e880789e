// Stand-in for the CoolDoc service client: the employee's CoolDoc record as the program stores it (JSON in the third-party table).
using Newtonsoft.Json;

namespace normeto.opti.cooldoc
{
    public class CoolDoc
    {
        public static T fromJson<T>(string json)
        {
            return JsonConvert.DeserializeObject<T>(json);
        }

        public string ToJson()
        {
            return JsonConvert.SerializeObject(this);
        }
    }
}
