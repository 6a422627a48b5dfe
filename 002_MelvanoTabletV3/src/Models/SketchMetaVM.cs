/*
 * Describes sketch rooms: each Room has a name, an ID, a storey and an array of Buildings, plus
 * metric and imperial strings in two dimension objects.
 */
namespace Melvano.TabletV3.Models
{
    public class SketchMetaVM
    {
        public Room[] Rooms { get; set; }
    }

    public class Room
    {
        /// <summary>
        /// Both dimension objects are created along with the Room, so a new instance starts with
        /// neither of them null, while Buildings stays null until it is assigned.
        /// </summary>
        public RoomDimension RoomDimension { get; set; } = new RoomDimension();
        public CustomDimension CustomDimension { get; set; } = new CustomDimension();
        public string RoomName { get; set; }
        public int RoomID { get; set; }
        public Building[] Buildings { get; set; }
        public string StoreyName { get; set; }
        public int StoreyID { get; set; }
    }

    public class Building
    {
        public string BuildingID { get; set; }
        public string BuildingName { get; set; }
    }

    public class RoomDimension
    {
        public string Metric { get; set; }
        public string Imperial { get; set; }
    }

    public class CustomDimension
    {
        public string Metric { get; set; }
        public string Imperial { get; set; }
    }
}
