using Newtonsoft.Json;

namespace Melvano.TabletV3.Data
{
    public class ModelMethods
    {
        /// <summary>
        /// Serializes the model as JSON, as sent to the web page, the logs and the sync API
        /// </summary>
        public string ToJSON()
        {
            return JsonConvert.SerializeObject(this);
        }
    }
}
