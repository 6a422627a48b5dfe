/*
 * Maps rows of the RoomDescription table, one room per PropertyJobID. Each row holds the room's
 * name, floor, descriptions and a required SortOrder. Dimensions are kept both as decimals and as
 * feet-and-inch values.
 */
using SQLite;

namespace Melvano.TabletV3.Models
{
    [Table("RoomDescription")]
    public class RoomDescription
    {
        public int ID { get; set; }

        [NotNullAttribute]
        public int Status { get; set; }

        [NotNullAttribute]
        public string Modified { get; set; }

        [NotNullAttribute]
        public int ModifiedUserID { get; set; }

        public string LastSyncDate { get; set; }

        [NotNullAttribute]
        public int PropertyJobID { get; set; }

        public string RoomName { get; set; }

        public bool? IncludeInMarketing { get; set; }

        public bool? ShowImperialDimensions { get; set; }

        public bool? ShowMetricDimensions { get; set; }

        public int? FloorLevel { get; set; }

        public string Floor { get; set; }

        public string Description { get; set; }

        public string VerbalDescription { get; set; }

        /// <summary>
        /// Length and Width hold one form of the measurement, and the Feet and Inch columns hold
        /// another. Nothing in this class converts between them, so a writer has to set each form
        /// itself.
        /// </summary>
        public decimal? Length { get; set; }

        public decimal? Width { get; set; }

        /// <summary>
        /// SortOrder is a required int, so an unset value is stored as 0 and two rooms can share an
        /// order.
        /// </summary>
        [NotNullAttribute]
        public int SortOrder { get; set; }

        public int? QuickSketchID { get; set; }

        /// <summary>
        /// The nullable flags keep three states: true, false, or null when never set.
        /// </summary>
        public bool? RoomNameManuallyChanged { get; set; }

        public int? LengthFeet { get; set; }

        public decimal? LengthInch { get; set; }

        public int? WidthFeet { get; set; }

        public decimal? WidthInch { get; set; }

        public string RoomType { get; set; }

        public int? CRMRoomID { get; set; }

        public int? ScribeRoomID { get; set; }
    }
}
