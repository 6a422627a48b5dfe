/*
 * Groups string constants into sealed classes, each listing the text values that one field or
 * choice may take. Because they are const, the literals are copied into calling code when it is
 * compiled. Stored values are checked against these exact strings, and C# string equality is
 * case-sensitive by default.
 */
using System;

namespace Melvano.TabletV3.Models
{
    // This is for poplulate the Agency Type and Fee Type dropdowns as well as validating 
    public sealed class AgencyType
    {
        public const string SoleAgency = "sole-agency";
        public const string MultipleAgency = "multiple-agency";
    }

    public sealed class FeeType
    {
        public const string FixedFee = "fixed-fee";
        public const string PercentageFee = "percentage-fee";
    }

    public sealed class BeneficialOwner
    {
        public const string None = "none";
        public const string EstateAgent = "estate-agent";
        public const string RelativeAgent = "relative-agent";
        public const string AssociateEstateAgent = "associate-agent";
    }

    public sealed class EventTheme
    {
        public const string Blue = "event-blue";
        public const string Azure = "event-azure";
        public const string Green = "event-green";
        public const string Orange = "event-orange";
        public const string Red = "event-red";
    }

    public sealed class EnhanceStatus
    {
        public const string Original = "";
        /// <summary>
        /// The member names differ from the stored text here: InProgress is kept as "Request" and
        /// Enhanced as "Processed", so data will show those words and not the member names.
        /// </summary>
        public const string InProgress = "Request";
        public const string Enhanced = "Processed";
        public const string Processing = "Processing";
        public const string Error = "Error";
    }

    public sealed class PropertyJobSource
    {
        /// <summary>
        /// "AO" appears with the same text in PropertyJobSource, PropPartSource and ValLineSource,
        /// so the value alone does not show which class it came from.
        /// </summary>
        public const string AO = "AO";
        public const string Tablet = "Tablet";
    }

    public sealed class PropertySource
    {
        /// <summary>
        /// This value is upper case, unlike "QuickSketch" in PropPartSource and ValLineSource, so
        /// an ordinal comparison between them returns false.
        /// </summary>
        public const string QS = "QUICKSKETCH";
    }

    public sealed class PropPartSource
    {
        public const string AO = "AO";
        public const string QuickSketch = "QuickSketch";
    }

    public sealed class ValLineSource
    {
        public const string AO = "AO";
        public const string QuickSketch = "QuickSketch";
    }

    public sealed class SellerVerification
    {
        /// <summary>
        /// The same letters "A" and "B" are used in BOTypeofDocument, so a stored "A" means proof
        /// of name under either class.
        /// </summary>
        public const string ProofOfName = "A";
        public const string ProofOfAddress = "B";
    }  
    
    public sealed class SellerType
    {
        public const string Individual = "Individual";
        public const string Organisation = "Organisation";
    }        
    
    public sealed class BOTypeofDocument
    {
        public const string ProofOfName = "A";
        public const string ProofOfAddress = "B";
    } 
    
    public sealed class SourceTable
    {
        public const string PropertyJob= "PropertyJob";
        public const string SellerDocument = "SellerDocument";
    } 
    
    public sealed class CalendarEntryType
    {
        public const string Property = "Property";
        public const string User = "User";
    } 
    
    public sealed class FieldType
    {
        public const string AppointmentType = "AppointmentType";
        public const string EntryType = "EntryType";
    }

    public sealed class PaymentType
    {
        /// <summary>
        /// Payment values are whole words with mixed case; "cash" in lower case would not equal
        /// Cash under ordinary string equality.
        /// </summary>
        public const string Cash = "Cash";
        public const string Cheque = "Cheque";
        public const string OnlinePaymentNow = "OnlinePaymentNow";
        public const string OnlinePaymentEmailLink = "OnlinePaymentEmailLink";
    }

    public sealed class IntegrationChannels
    {
        public const string AutoEnhanceAI = "AutoEnhanceAI";
    }
}
