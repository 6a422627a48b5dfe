using System;

namespace Melvano.TabletV3.Models
{
    /// <summary>
    /// This model is used to communicate with the host app by processing incoming response from the host app
    /// </summary>
    public class NativeResponse
    {
        /// <summary>
        /// The method name as per the host application
        /// </summary>
        public string Method { get; set; }

        /// <summary>
        /// The object passed back to this app from the host app. if not found need to check the happ host apps to in
        /// for checking the response parameters
        /// </summary>
        public Object Body { get; set; }
    }
}
