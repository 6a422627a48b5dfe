/*
 * Maps rows of the ThirdPartyFile table, each a described file with a FileName, a StartDate to
 * EndDate span, a FileHash and a DocumentType, all as text.
 */
using SQLite;

namespace Melvano.TabletV3.Models
{
    [Table("ThirdPartyFile")]
    public class ThirdPartyFile
    {
        public int ID { get; set; }

        [NotNullAttribute]
        public int Status { get; set; }

        [NotNullAttribute]
        public string Modified { get; set; }

        [NotNullAttribute]
        public int ModifiedUserID { get; set; }

        public string LastSyncDate { get; set; }

        public string Description { get; set; }

        public string FileName { get; set; }

        public string StartDate { get; set; }

        public string EndDate { get; set; }

        /// <summary>
        /// FileHash is a string, so the hash kind and encoding it holds are set by the code that
        /// writes it.
        /// </summary>
        public string FileHash { get; set; }

        public string DocumentType { get; set; }
    }
}
