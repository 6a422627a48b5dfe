/*
 * Describes one attachment record using public fields rather than properties. The nullable ints
 * and bools can stay null when a value is absent, while ID, Status, SortOrder, IsSigned,
 * ModifiedUserID and SourceTableID always hold a number and default to 0. SourceTable and
 * SourceTableID name the owning row, and the SourceTable constants class offers "PropertyJob" and
 * "SellerDocument" as table names.
 */
namespace Melvano.TabletV3.Models
{
    public class AttachmentVM
    {
        public int ID;
        public int Status;
        public string Modified;
        public int ModifiedUserID;
        public string ModifiedDeviceID;
        public string Name;
        public string Caption;
        public int SourceTableID;
        public string SourceTable;
        public int SortOrder;
        public int? RightMoveSortOrder;
        public int? RoomDescriptionID;
        public int IsSigned;
        public int? TemplateId;
        public string FileLastModifiedDate;
        public long? FileSize;
        public bool? Draft;
        public bool? UploadToPortal;
        public int? AttachmentFolderID;
        public int? AttachmentType;
        public int? DocumentSource;
        public bool? IsInternal;
        public bool? IsOriginal;
        public int? InternetRecycleOrder;
        public int? SellerID;
        public int? EmailSentCount;
        public string EmailSentDate;
        public int? Superseded;
        public int? CRMAttachmentID;
        public string EnhanceStatus;
        public int? OriginalID;
        public int? IsDisplayed;
        public string[] VendorEmailAddressListSentAlready;
    }
}
