/*
 * Maps rows of the Template table. Each row is a template with a description, type, file name,
 * export target and a date range, plus layout settings such as DPI, the signing option and room
 * display numbers.
 */
using System;
using SQLite;

namespace Melvano.TabletV3.Models
{
    [Table("Template")]
    public class Template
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

        public string Type { get; set; }

        public string CurrentStatus { get; set; }

        public string FileName { get; set; }

        public string ExportTo { get; set; }

        /// <summary>
        /// StartDate and EndDate are strings, so comparing them with a current date needs parsing
        /// first.
        /// </summary>
        public string StartDate { get; set; }

        public string EndDate { get; set; }

        [NotNullAttribute]
        public bool RequiresSignature { get; set; }

        public int? DPI { get; set; }

        /// <summary>
        /// SigningOption is a required int and RequiresSignature a required bool, so both start at
        /// 0 or false on a new object.
        /// </summary>
        [NotNullAttribute]
        public int SigningOption { get; set; }

        /// <summary>
        /// RoomName, RoomDimension and RoomDescription are nullable ints here, not text, so they
        /// hold numbers rather than room content.
        /// </summary>
        public int? RoomName { get; set; }

        public int? RoomDimension { get; set; }

        public int? RoomDescription { get; set; }

        [NotNullAttribute]
        public bool ShowVendor { get; set; }
    }
}
