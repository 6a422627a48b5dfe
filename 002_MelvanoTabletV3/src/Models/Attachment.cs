/*
 * Plain data record for an attached file, with the shared sync fields plus naming, ordering,
 * signing and file-metadata fields. Most flags are nullable, but IsSigned is an int and
 * IsDocumentSigned a plain bool.
 */
using Melvano.TabletV3.Shared;
using Melvano.TabletV3.Utilities;
using System;

namespace Melvano.TabletV3.Models
{
    public class Attachment
    {
        public int ID { get; set; }
        public int Status { get; set; }
        public String Modified { get; set; }
        public int ModifiedUserID { get; set; }
        public String LastSyncDate { get; set; }

        public String Name { get; set; }
        public String Caption { get; set; }
        public int? AttachmentFolderID { get; set; }
        /// <summary>
        /// SyncSource marks a PropertyJob for upload when any Attachment whose SourceTableID equals
        /// the job's ID has a negative ID or a Modified later than its own LastSyncDate;
        /// SourceTable is not part of that test.
        /// </summary>
        public int SourceTableID { get; set; }
        public String SourceTable { get; set; }
        public int SortOrder { get; set; }
        public bool? IsInternal { get; set; }

        public int? RoomDescriptionID { get; set; }

        public int IsSigned { get; set; }
        public int? TemplateID { get; set; }
        public String FileLastModifiedDate { get; set; }
        public long? FileSize { get; set; }
        public bool? Draft { get; set; }
        public bool? UploadToPortal { get; set; }
        public int? AttachmentType { get; set; }
        public int? RightMoveSortOrder { get; set; }
        public int? DocumentSource { get; set; }
        public bool? IsOriginal { get; set; }
        public bool IsDocumentSigned { get; set; }
        public int? Superseded { get; set; }

        public int? CRMAttachmentID { get; set; }
        public String EnhanceStatus { get; set; }

        public int? OriginalID { get; set; }
        public int? IsDisplayed { get; set; }
        public String URL { get; set; }
        public String SavedFileName { get; set; }
    }
}
