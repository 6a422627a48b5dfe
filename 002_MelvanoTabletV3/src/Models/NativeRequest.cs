using System;

namespace Melvano.TabletV3.Models
{
    /// <summary>
    /// This model is used to communicate with the host app by processing requests
    /// </summary>
    public class NativeRequest
    {
        /// <summary>
        /// The method name as per the host application. The method being use here better be defined in the host app, therefore, need to check the host apps first 
        /// </summary>
        public string Method { get; set; }

        /// <summary>
        /// For sending object to the host app
        /// </summary>
        public Object Parameter { get; set; }
    }
}
