/*
 * Plain data record for an appointment tied to a property job, with the shared sync fields and all
 * dates and times kept as strings. SyncSource uploads an Appointment with its job when the row's
 * Modified is later than its own LastSyncDate, or when its ID is negative.
 */
using Melvano.TabletV3.Shared;
using Melvano.TabletV3.Utilities;
using System;

namespace Melvano.TabletV3.Models
{
    public class Appointment
    {

        public int ID { get; set; }
        public int Status { get; set; }
        public String Modified { get; set; }
        public int ModifiedUserID { get; set; }
        public String LastSyncDate { get; set; }

        public int? PropertyJobID { get; set; }
        public String DateBooked { get; set; }
        public String AppointmentTime { get; set; }
        public String BookedBy { get; set; }
        public String AppointmentDate { get; set; }
        public String PersonAttending { get; set; }
        public String SourceOfInstruction { get; set; }
        public String ReferenceNumber { get; set; }
        public int? AppointmentType { get; set; }
        public String ReapitID { get; set; }
        public String ReapitDatabaseID { get; set; }
        public String StartTime { get; set; }
        public String EndTime { get; set; }
        public decimal? PropertyPrice { get; set; }
        public String Notes { get; set; }
        /// <summary>
        /// Attended is not nullable, so it is false unless set.
        /// </summary>
        public bool Attended { get; set; }
        public String URL { get; set; }
        public String Location { get; set; }
        public int? CRMAppointmentID { get; set; }

    }
}
