/*
 * Names an external app and carries its parameters as string key-value pairs in a dictionary.
 */
using System.Collections.Generic;

namespace Melvano.TabletV3.Models
{
    public class ThirdPartyApp : Data.ModelMethods
    {
        //Properties
        public string Name { get; set; }
        public Dictionary<string, string> Parameter { get; set; }
    }
}
