namespace Melvano.TabletV3.Models
{
    /// <summary>
    /// Model for communicating with File Service
    /// </summary>
    public class FileDataRequest
    {
        /// <summary>
        /// File path to be determined by the receiver
        /// </summary>
        public string FilePath { get; set; }
    }
}
