/*
 * Defines the payload for sending one property job's data during a sync, and the reply that comes
 * back. ProfileSyncRequest carries the user, credentials, device and company identity and the last
 * sync time, along with a single Property and PropertyJob and arrays of related records.
 * PropertyJobSyncResponse returns a status, a failure reason and two forms of the IDs changed by
 * the sync.
 */
using System.Collections.Generic;
using Melvano.TabletV3.Data;
using ICSharpCode.SharpZipLib.Zip;
using Microsoft.EntityFrameworkCore;

namespace Melvano.TabletV3.Models
{
    public class ProfileSyncRequest : Data.ModelMethods
    {
        //Properties
        public int UserID { get; set; }
        public string Username { get; set; }
        public string Password { get; set; }
        public string DeviceID { get; set; }
        /// <summary>
        /// LastSyncDate and DeviceTimestamp are plain strings, so the sender chooses the date
        /// format and the receiver must parse it.
        /// </summary>
        public string LastSyncDate { get; set; }
        public string CompanyCode { get; set; }
        public string TableName { get; set; }
        public string DeviceTimestamp { get; set; }
        public Property Property { get; set; }
        public PropertyJob PropertyJob { get; set; }
        public Appointment[] Appointments { get; set; }
        public Seller[] Sellers { get; set; } 
        public SellerDocument[] SellerDocument { get; set; }
        public RoomDescription[] RoomDescription { get; set; }
        public PropertyJobMarketingPackage[] PropertyJobMarketingPackage { get; set; }
        public PropertyJobMarketingElement[] PropertyJobMarketingElement { get; set; }
        public Integration[] Integration { get; set; }
        public IntegrationLog[] IntegrationLog { get; set; }
        public VendorPackRecipient[] VendorPackRecipient { get; set; }
        public PropertyJobPayment[] PropertyJobPayment { get; set; }
        public PropertyJobAudioAgentOrder[] PropertyJobAudioAgentOrder { get; set; }

        public PropertyJobSellerOrganisation[] PropertyJobSellerOrganisation { get; set; }
        public SellerOrganisation[] SellerOrganisation { get; set; }
        public PropertyJobMoveMachine[] PropertyJobMoveMachine { get; set; }
        public PropertyJobNote[] PropertyJobNote { get; set; }

        public PresenterInfo[] PresenterInfo { get; set; }
        public TemplateSignatureInfo[] TemplateSignatureInfo { get; set; }
        public Contractor[] Contractor { get; set; }
        public Notification[] notification { get; set; }
        public Attachment[] Attachment { get; set; }
        public CYRODEXField[] CYRODEXField { get; set; }
        public AlertSystemUser[] AlertSystemUser { get; set; }

    }

    /// <summary>
    /// Names one record by table name and ID, with Draft held as an int rather than a bool.
    /// </summary>
    public class PropertyJobItemIDs
    { 
        public string Tablename { get; set; } 
        public int Draft { get; set; }
        public int ID { get; set; }
    }

    public class PropertyJobSyncResponse : Data.ModelMethods
    {
        //Properties
        public string Identifier { get; set; }
        public string CurrentStatus { get; set; }
        public string FailureReason { get; set; }
        /// <summary>
        /// Nested map: each outer string key leads to an inner map of string pairs, so numeric IDs
        /// travel as text at both levels.
        /// </summary>
        public Dictionary<string, Dictionary<string, string>> UpdatedIDs { get; set; }
        /// <summary>
        /// The property shares its name with its element type; C# allows this and picks the type or
        /// the property from the context.
        /// </summary>
        public List<PropertyJobItemIDs> PropertyJobItemIDs { get; set; }
    }
}
