/*
 * Request model exchanged as JSON: Name selects a launcher and Parameter holds its named string
 * arguments.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace MelvanoModels
{
    public class ThirdPartyApp
    {
        public string Name { get; set; }
        public Dictionary<string,string> Parameter { get; set; }
        public string ToJSON()
        {
            return JsonConvert.SerializeObject(this);
        }
    }
}
