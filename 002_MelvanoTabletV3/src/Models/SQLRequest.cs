using System.Collections.Generic;

namespace Melvano.TabletV3.Models
{
    /// <summary>
    /// Model contains field for communicating to database service
    /// </summary>
    public class SQLRequest
    {
        /// <summary>
        /// Path to database file. generally calculated by the system automatically
        /// </summary>
        public string DatabasePath { get; set; }

        /// <summary>
        /// Database file name
        /// </summary>
        public string DatabaseName { get; set; }

        /// <summary>
        /// SQL statement to be executed. Only applicable for QueryString(or SELECT) or ExecuteString(or INSERT/UPDATE/DELETE)
        /// </summary>
        public string Querystring { get; set; }

        public string ModelName { get; set; }

        /// <summary>
        /// Holds parameter to be sent along with select statement
        /// </summary>
        public Dictionary<string, object> Parameters { get; set; }

        /// <summary>
        /// Blank Incoming model dictionary. mostly used for mapping dictionary to object(through reflection)
        /// </summary>
        public object IncomingRecord { get; set; }
    }
}
