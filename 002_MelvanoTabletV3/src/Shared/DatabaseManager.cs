/*
 * Runs SQL against a database file chosen per request and returns typed rows, the int from a
 * non-query call, or an error string. Every public method takes an SQLRequest, joins its
 * DatabasePath and DatabaseName with "/" to open a new SQLManager, then either runs the request's
 * SQL as given or builds INSERT, UPDATE, DELETE or SELECT text from ModelName as the table name
 * plus the request's record and parameter dictionary. The query methods pick the row type by
 * matching ModelName against a fixed list of model classes. No connection or data is kept between
 * calls apart from the static Instance reference. Each method catches any exception and returns
 * its message and stack trace as a string instead of throwing, so callers must check the type of
 * the returned object.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Melvano.TabletV3.Data;
using Melvano.TabletV3.Models;
using Melvano.TabletV3.Utilities;

namespace Melvano.TabletV3.Shared
{
    /// <summary>
    /// Holds no per-instance data: every call builds its own SQLManager and Logger from the
    /// request, so one instance can serve any number of database files.
    /// </summary>
    public sealed class DatabaseManager
    {

        /// <summary>
        /// Static handle to the most recently constructed instance; it stays null until the
        /// constructor has run once, and each later construction replaces the reference held here.
        /// </summary>
        public static DatabaseManager Instance;
        public DatabaseManager()
        {
            // Because the assignment happens in the constructor, Instance always points at
            // whichever DatabaseManager was created last.
            Instance = this;
        }

        /// <summary>
        /// Runs the request's SQL with its parameters and asks SQLManager for rows of the model
        /// type named by ModelName. On success the result is whatever
        /// SQLManager.ExecuteQuery&lt;T&gt; returns for that type. On any exception the result is a
        /// string holding the message, a newline and the stack trace. That is why the return type
        /// is object and the caller must check which kind it received.
        /// </summary>
        public object ExecuteQuery(SQLRequest data)
        {
            object retVal = new object();
            try
            {
                var DatabaseName                                = data.DatabaseName;
                var DatabasePath                                = data.DatabasePath;
                var ModelName                                   = data.ModelName;
                // Querystring is used as the whole statement; this method adds no table name or
                // clause of its own, whereas SelectRecords treats the same field as only the text
                // that follows the table name.
                var QueryString                                 = data.Querystring;
                // A null parameter set is replaced by an empty dictionary, so SQLManager always
                // receives a non-null collection, even for statements without placeholders.
                Dictionary<string, object> Params               = data.Parameters ?? new Dictionary<string, object>();

                // The logger is created inside the try, so a null MelvanoApp.Instance or Device
                // ends in the catch and comes back as error text rather than being thrown to the
                // caller.
                var Logger = new Logger("Database", MelvanoApp.Instance.Device.StoragePath);
                // The statement is written before it runs, so a query that later fails is still
                // recorded in the Database log.
                Logger.WriteChunk(QueryString);
                // The database file is the path and the name joined by a forward slash:
                // DatabasePath "/data/app" and DatabaseName "tablet.db" give
                // "/data/app/tablet.db". A trailing slash on DatabasePath is not trimmed, so it
                // produces a doubled separator.
                var SQLManager                  = new SQLManager(DatabasePath + "/" + DatabaseName);

                // ModelName must match a case label exactly, letter case included: "job" does not
                // match "Job" and falls to the default branch. Each matched case calls the generic
                // ExecuteQuery with that model type, so the rows are requested as instances of
                // that class.
                switch(ModelName)
                {
                    case "Alert":
                        retVal = SQLManager.ExecuteQuery<Alert>(QueryString, Params);
                        break;
                    case "AlertSystemUser":
                        retVal = SQLManager.ExecuteQuery<AlertSystemUser>(QueryString, Params);
                        break;
                    case "Appointment":
                        retVal = SQLManager.ExecuteQuery<Appointment>(QueryString, Params);
                        break;
                    case "Attachment":
                        retVal = SQLManager.ExecuteQuery<Attachment>(QueryString, Params);
                        break;
                    case "Auction":
                        retVal = SQLManager.ExecuteQuery<Auction>(QueryString, Params);
                        break;
                    case "AuctionPartner":
                        retVal = SQLManager.ExecuteQuery<AuctionPartner>(QueryString, Params);
                        break;
                    case "Branch":
                        retVal = SQLManager.ExecuteQuery<Branch>(QueryString, Params);
                        break;
                    case "BranchBrand":
                        retVal = SQLManager.ExecuteQuery<BranchBrand>(QueryString, Params);
                        break;
                    case "BranchChild":
                        retVal = SQLManager.ExecuteQuery<BranchChild>(QueryString, Params);
                        break;
                    case "BranchContractor":
                        retVal = SQLManager.ExecuteQuery<BranchContractor>(QueryString, Params);
                        break;
                    case "Brand":
                        retVal = SQLManager.ExecuteQuery<Brand>(QueryString, Params);
                        break;
                    case "BrandChild":
                        retVal = SQLManager.ExecuteQuery<BrandChild>(QueryString, Params);
                        break;
                    case "BrandLogo":
                        retVal = SQLManager.ExecuteQuery<BrandLogo>(QueryString, Params);
                        break;
                    case "Calendar":
                        retVal = SQLManager.ExecuteQuery<Calendar>(QueryString, Params);
                        break;
                    case "Client":
                        retVal = SQLManager.ExecuteQuery<Client>(QueryString, Params);
                        break;
                    case "CYRODEXField":
                        retVal = SQLManager.ExecuteQuery<CYRODEXField>(QueryString, Params);
                        break;
                    case "CYRODEXFieldType":
                        retVal = SQLManager.ExecuteQuery<CYRODEXFieldType>(QueryString, Params);
                        break;
                    case "Contractor":
                        retVal = SQLManager.ExecuteQuery<Contractor>(QueryString, Params);
                        break;
                    case "ConveyancingFee":
                        retVal = SQLManager.ExecuteQuery<ConveyancingFee>(QueryString, Params);
                        break;
                    case "ConveyancingFeeClass":
                        retVal = SQLManager.ExecuteQuery<ConveyancingFeeClass>(QueryString, Params);
                        break;
                    case "Help":
                        retVal = SQLManager.ExecuteQuery<Help>(QueryString, Params);
                        break;
                    case "Integration":
                        retVal = SQLManager.ExecuteQuery<Integration>(QueryString, Params);
                        break;
                    case "IntegrationLog":
                        retVal = SQLManager.ExecuteQuery<IntegrationLog>(QueryString, Params);
                        break;
                    case "InterestedParties":
                        retVal = SQLManager.ExecuteQuery<InterestedParties>(QueryString, Params);
                        break;
                    case "Job":
                        retVal = SQLManager.ExecuteQuery<Job>(QueryString, Params);
                        break;
                    case "JobColorCode":
                        retVal = SQLManager.ExecuteQuery<JobColorCode>(QueryString, Params);
                        break;
                    case "JobHistory":
                        retVal = SQLManager.ExecuteQuery<JobHistory>(QueryString, Params);
                        break;
                    case "JobStatusChange":
                        retVal = SQLManager.ExecuteQuery<JobStatusChange>(QueryString, Params);
                        break;
                    case "JobStatusRequiredField":
                        retVal = SQLManager.ExecuteQuery<JobStatusRequiredField>(QueryString, Params);
                        break;
                    case "JobStatusRequiredFieldMapping":
                        retVal = SQLManager.ExecuteQuery<JobStatusRequiredFieldMapping>(QueryString, Params);
                        break;
                    case "JobStatusRequiredTemplates":
                        retVal = SQLManager.ExecuteQuery<JobStatusRequiredTemplates>(QueryString, Params);
                        break;
                    case "JobStatusRequiredTemplatesVM":
                        retVal = SQLManager.ExecuteQuery<JobStatusRequiredTemplatesVM>(QueryString, Params);
                        break;
                    case "JudoCode":
                        retVal = SQLManager.ExecuteQuery<JudoCode>(QueryString, Params);
                        break;
                    case "LastSyncTable":
                        retVal = SQLManager.ExecuteQuery<LastSyncTable>(QueryString, Params);
                        break;
                    case "LastSyncTableForProfileUser":
                        retVal = SQLManager.ExecuteQuery<LastSyncTableForProfileUser>(QueryString, Params);
                        break;
                    case "MarketingElement":
                        retVal = SQLManager.ExecuteQuery<MarketingElement>(QueryString, Params);
                        break;
                    case "MarketingElementType":
                        retVal = SQLManager.ExecuteQuery<MarketingElementType>(QueryString, Params);
                        break;
                    case "MarketingPackage":
                        retVal = SQLManager.ExecuteQuery<MarketingPackage>(QueryString, Params);
                        break;
                    case "MarketingPackageAllowedElement":
                        retVal = SQLManager.ExecuteQuery<MarketingPackageAllowedElement>(QueryString, Params);
                        break;
                    case "MarketingPackageElement":
                        retVal = SQLManager.ExecuteQuery<MarketingPackageElement>(QueryString, Params);
                        break;
                    case "Notification":
                        retVal = SQLManager.ExecuteQuery<Notification>(QueryString, Params);
                        break;
                    case "PerformanceFee":
                        retVal = SQLManager.ExecuteQuery<PerformanceFee>(QueryString, Params);
                        break;
                    case "PostcodesOfConcern":
                        retVal = SQLManager.ExecuteQuery<PostcodesOfConcern>(QueryString, Params);
                        break;
                    case "PresenterInfo":
                        retVal = SQLManager.ExecuteQuery<PresenterInfo>(QueryString, Params);
                        break;
                    case "ProfileUserInfo":
                        retVal = SQLManager.ExecuteQuery<ProfileUserInfo>(QueryString, Params);
                        break;
                    case "Property":
                        retVal = SQLManager.ExecuteQuery<Property>(QueryString, Params);
                        break;
                    case "PropertyJob":
                        retVal = SQLManager.ExecuteQuery<PropertyJob>(QueryString, Params);
                        break;
                    case "PropertyJobAudioAgentOrder":
                        retVal = SQLManager.ExecuteQuery<PropertyJobAudioAgentOrder>(QueryString, Params);
                        break;
                    case "PropertyJobMarketingElement":
                        retVal = SQLManager.ExecuteQuery<PropertyJobMarketingElement>(QueryString, Params);
                        break;
                    case "PropertyJobMarketingPackage":
                        retVal = SQLManager.ExecuteQuery<PropertyJobMarketingPackage>(QueryString, Params);
                        break;
                    case "PJMP_MarketingPackage":
                        retVal = SQLManager.ExecuteQuery<PJMP_MarketingPackage>(QueryString, Params);
                        break;
                    case "PropertyJobMoveMachine":
                        retVal = SQLManager.ExecuteQuery<PropertyJobMoveMachine>(QueryString, Params);
                        break;
                    case "PropertyJobNote":
                        retVal = SQLManager.ExecuteQuery<PropertyJobNote>(QueryString, Params);
                        break;
                    case "PropertyJobPayment":
                        retVal = SQLManager.ExecuteQuery<PropertyJobPayment>(QueryString, Params);
                        break;
                    case "PropertyJobSellerOrganisation":
                        retVal = SQLManager.ExecuteQuery<PropertyJobSellerOrganisation>(QueryString, Params);
                        break;
                    case "PropertyJobVistaBeeOrder":
                        retVal = SQLManager.ExecuteQuery<PropertyJobVistaBeeOrder>(QueryString, Params);
                        break;
                    case "QSPickListKey":
                        retVal = SQLManager.ExecuteQuery<QSPickListKey>(QueryString, Params);
                        break;
                    case "QSPickListName":
                        retVal = SQLManager.ExecuteQuery<QSPickListName>(QueryString, Params);
                        break;
                    case "QSPickListValue":
                        retVal = SQLManager.ExecuteQuery<QSPickListValue>(QueryString, Params);
                        break;
                    case "RegionChild":
                        retVal = SQLManager.ExecuteQuery<RegionChild>(QueryString, Params);
                        break;
                    case "Report":
                        retVal = SQLManager.ExecuteQuery<Report>(QueryString, Params);
                        break;
                    case "ReportSection":
                        retVal = SQLManager.ExecuteQuery<ReportSection>(QueryString, Params);
                        break;
                    case "RoomDescription":
                        retVal = SQLManager.ExecuteQuery<RoomDescription>(QueryString, Params);
                        break;
                    case "ScribeIntegrationUser":
                        retVal = SQLManager.ExecuteQuery<ScribeIntegrationUser>(QueryString, Params);
                        break;
                    case "Seller":
                        retVal = SQLManager.ExecuteQuery<Seller>(QueryString, Params);
                        break;
                    case "SellerDocument":
                        retVal = SQLManager.ExecuteQuery<SellerDocument>(QueryString, Params);
                        break;
                    case "SellerOrganisation":
                        retVal = SQLManager.ExecuteQuery<SellerOrganisation>(QueryString, Params);
                        break;
                    case "Settings":
                        retVal = SQLManager.ExecuteQuery<Settings>(QueryString, Params);
                        break;
                    case "SignatureOption":
                        retVal = SQLManager.ExecuteQuery<SignatureOption>(QueryString, Params);
                        break;
                    case "SignatureOptionField":
                        retVal = SQLManager.ExecuteQuery<SignatureOptionField>(QueryString, Params);
                        break;
                    case "Subsidiary":
                        retVal = SQLManager.ExecuteQuery<Subsidiary>(QueryString, Params);
                        break;
                    case "SubsidiaryChild":
                        retVal = SQLManager.ExecuteQuery<SubsidiaryChild>(QueryString, Params);
                        break;
                    case "SubTemplate":
                        retVal = SQLManager.ExecuteQuery<SubTemplate>(QueryString, Params);
                        break;
                    case "SystemUser":
                        retVal = SQLManager.ExecuteQuery<SystemUser>(QueryString, Params);
                        break;
                    case "SystemUserAvailable":
                        retVal = SQLManager.ExecuteQuery<SystemUserAvailable>(QueryString, Params);
                        break;
                    case "SystemUserBranch":
                        retVal = SQLManager.ExecuteQuery<SystemUserBranch>(QueryString, Params);
                        break;
                    case "Template":
                        retVal = SQLManager.ExecuteQuery<Template>(QueryString, Params);
                        break;
                    case "TemplatePhoto":
                        retVal = SQLManager.ExecuteQuery<TemplatePhoto>(QueryString, Params);
                        break;
                    case "TemplateRequiredField":
                        retVal = SQLManager.ExecuteQuery<TemplateRequiredField>(QueryString, Params);
                        break;
                    case "TemplateRequiredFieldTemplate":
                        retVal = SQLManager.ExecuteQuery<TemplateRequiredFieldTemplate>(QueryString, Params);
                        break;
                    case "TemplateSignatureInfo":
                        retVal = SQLManager.ExecuteQuery<TemplateSignatureInfo>(QueryString, Params);
                        break;
                    case "TemplateSignatureOption":
                        retVal = SQLManager.ExecuteQuery<TemplateSignatureOption>(QueryString, Params);
                        break;
                    case "TemplateTextbox":
                        retVal = SQLManager.ExecuteQuery<TemplateTextbox>(QueryString, Params);
                        break;
                    case "ThirdPartyFile":
                        retVal = SQLManager.ExecuteQuery<ThirdPartyFile>(QueryString, Params);
                        break;
                    case "VendorPackRecipient":
                        retVal = SQLManager.ExecuteQuery<VendorPackRecipient>(QueryString, Params);
                        break;
                    case "VendorPortalAppointment":
                        retVal = SQLManager.ExecuteQuery<VendorPortalAppointment>(QueryString, Params);
                        break;
                    case "VendorPortalNewProperty":
                        retVal = SQLManager.ExecuteQuery<VendorPortalNewProperty>(QueryString, Params);
                        break;
                    case "BranchMETContractorMapping":
                        retVal = SQLManager.ExecuteQuery<BranchMETContractorMapping>(QueryString, Params);
                        break;
                    case "OnlinePayment":
                        retVal = SQLManager.ExecuteQuery<OnlinePayment>(QueryString, Params);
                        break;
                    case "AllowIntegrationChannel":
                        retVal = SQLManager.ExecuteQuery<AllowIntegrationChannel>(QueryString, Params);
                        break;
                    case "Lender":
                        retVal = SQLManager.ExecuteQuery<Lender>(QueryString, Params);
                        break;
                    case "PClient":
                        retVal = SQLManager.ExecuteQuery<PClient>(QueryString, Params);
                        break;
                    case "PContact":
                        retVal = SQLManager.ExecuteQuery<PContact>(QueryString, Params);
                        break;
                    case "TabletPage":
                        retVal = SQLManager.ExecuteQuery<TabletPage>(QueryString, Params);
                        break;
                    case "JobStatusChangeVM":
                        retVal = SQLManager.ExecuteQuery<JobStatusChangeVM>(QueryString, Params);
                        break;
                    case "TermsAndConditionListVM":
                        retVal = SQLManager.ExecuteQuery<TermsAndConditionListVM>(QueryString, Params);  
                        break;
                    // Any other ModelName falls through to this branch, including null and the
                    // empty string, and asks for Dictionary<string, object> as the row type. This
                    // lets joins or aggregate queries that have no matching model class still run.
                    default:
                        retVal = SQLManager.ExecuteQuery<Dictionary<string, Object>>(QueryString, Params);
                        break;
                }

                // On success the value is the typed result of the branch that ran; the placeholder
                // object assigned at the start is never returned, because every path through the
                // switch assigns retVal.
                return retVal;
            }
            catch (Exception ex)
            {
                // Failures go to the debug output with their stack trace, but they are not written
                // to the Database log.
                Debug.WriteLine(ex.Message + " " + ex.StackTrace);
                // The error comes back as the message, a space, a newline, a space, then the stack
                // trace. Because this is an ordinary return value, a caller that casts straight to
                // the expected list type fails at the cast rather than seeing the original
                // exception.
                return ex.Message + " \n " + ex.StackTrace;
            }
        }


        /// <summary>
        /// Runs the request's statement unchanged for work that returns no rows, and returns the
        /// int produced by SQLManager.ExecuteNonQuery or, on failure, the error string. ModelName
        /// is not read here, and unlike the other methods this one writes nothing to the Database
        /// log.
        /// </summary>
        public object ExecuteNonQuery(SQLRequest data)
        {
            int retVal = -1;
            try
            {
                var DatabaseName = data.DatabaseName;
                var DatabasePath = data.DatabasePath;
                var QueryString = data.Querystring;
                // Uses the same null-to-empty substitution as ExecuteQuery, so a statement with no
                // placeholders can be sent with Parameters left null.
                Dictionary<string, object> Params = data.Parameters ?? new Dictionary<string, object>();

                var SQLManager = new SQLManager(DatabasePath + "/" + DatabaseName);

                // The int is boxed into the object return; a caller must unbox it as int, or will
                // instead receive a string when the call failed.
                retVal = SQLManager.ExecuteNonQuery(QueryString, Params);

                return retVal;
            }
            catch (Exception ex)
            {
                Debug.WriteLine(ex.Message + " " + ex.StackTrace);
                return ex.Message + " \n " + ex.StackTrace;
            }
        }


        /// <summary>
        /// Builds and runs an INSERT for one record. The record object is turned into a
        /// column-to-value dictionary and two named keys are dropped. Null values are skipped, and
        /// each remaining key becomes both a column name and an @-prefixed placeholder. ModelName
        /// is used directly as the table name, so it must be the table's exact name.
        /// </summary>
        public object InsertRecord(SQLRequest req)
        {
            int retVal = -1;
            try {
                // ModelName is the target table and IncomingRecord is the object whose fields
                // become the inserted columns; req.Parameters is not read by this method.
                var DatabaseName                                        = req.DatabaseName;
                var DatabasePath                                        = req.DatabasePath;
                var ModelName                                           = req.ModelName;
                var IncomingRecord                                      = req.IncomingRecord;
                var Logger                                              = new Logger("Database", MelvanoApp.Instance.Device.StoragePath);
                var SQLManager                                          = new SQLManager(DatabasePath + "/" + DatabaseName);
                // ObjectMapper.ObjectToDictionary supplies the name-to-value map, and the rest of
                // the method relies on its keys being the table's column names.
                var ObjectDictionary                                    = ObjectMapper.ObjectToDictionary(IncomingRecord);
                var ColumnList                                          = new List<string>();
                var ParamList                                           = new Dictionary<string, object>();
                // ModifiedDeviceID and SortOrderImport are removed when present, so they never
                // appear in the INSERT column list, whatever values the incoming object carries
                // for them.
                if(ObjectDictionary.ContainsKey("ModifiedDeviceID"))
                {
                    ObjectDictionary.Remove("ModifiedDeviceID");
                }
                if(ObjectDictionary.ContainsKey("SortOrderImport"))
                {
                    ObjectDictionary.Remove("SortOrderImport");
                }


                // Null values are left out rather than bound as NULL, so those columns receive
                // whatever the table gives an omitted column, such as its declared default.
                foreach(KeyValuePair<string, Object> entry in ObjectDictionary)
                {
                    if(entry.Value != null)
                    {
                        ColumnList.Add(entry.Key);
                        // A placeholder is the column name with "@" in front. The source
                        // dictionary's keys are unique, so Add cannot meet a duplicate here.
                        ParamList.Add("@" + entry.Key, entry.Value);
                    }
                }

                // Columns and placeholders come from the same pass, one pair per non-null entry.
                // Example: a record with ID 5, Name "Ann" and Notes null gives the columns
                // "ID,Name" and the placeholders "@ID,@Name".
                string columns = String.Join(",", ColumnList);
                string parameters = String.Join(",", ParamList.Select(x => x.Key).ToList());

                // For a Client table, the example becomes "INSERT INTO Client (ID,Name) VALUES
                // (@ID,@Name)". Values travel only as parameters, while the table and column names
                // are written into the statement text itself.
                string QueryString = String.Format("INSERT INTO {0} ({1}) VALUES ({2})", ModelName, columns, parameters);
                Debug.WriteLine("InsertRecord:");
                Debug.WriteLine(QueryString);
                // The statement text is logged without its parameter values.
                Logger.WriteLog("InsertRecord: " + QueryString);
                // ParamList is passed with its "@" keys, which match the placeholders written into
                // the statement.
                retVal = SQLManager.ExecuteNonQuery(QueryString, ParamList);
                return retVal;
            }
            catch (Exception ex)
            {
                Debug.WriteLine(ex.Message + " " + ex.StackTrace);
                return ex.Message + " \n " + ex.StackTrace;
            }
        }

        /// <summary>
        /// Builds and runs an UPDATE. Every non-null field of the record becomes a SET assignment,
        /// and every entry of req.Parameters becomes an equality test in the WHERE clause, joined
        /// with AND. Parameters keys must be bare column names, because "@" is added to them here.
        /// </summary>
        public object UpdateRecord(SQLRequest req)
        {
            int retVal = -1;
            try {
                // IncomingRecord supplies the SET values and req.Parameters supplies the WHERE
                // conditions; the two are merged into one parameter dictionary before execution.
                var DatabaseName                                        = req.DatabaseName;
                var DatabasePath                                        = req.DatabasePath;
                var ModelName                                           = req.ModelName;
                var IncomingRecord                                      = req.IncomingRecord;
                var Parameters                                          = req.Parameters;
                var Logger                                              = new Logger("Database", MelvanoApp.Instance.Device.StoragePath);
                var SQLManager                                          = new SQLManager(DatabasePath + "/" + DatabaseName);
                var ObjectDictionary                                    = ObjectMapper.ObjectToDictionary(IncomingRecord);
                var ValueList                                           = new List<string>();
                var ParamList                                           = new Dictionary<string, object>();
                // Only ModifiedDeviceID is removed here. SortOrderImport, which InsertRecord
                // drops, stays in the SET list whenever its value is non-null.
                if(ObjectDictionary.ContainsKey("ModifiedDeviceID"))
                {
                    ObjectDictionary.Remove("ModifiedDeviceID");
                }

                // As in InsertRecord, null fields are skipped, so this method can never set a
                // column to NULL; a field left null on the record keeps its stored value.
                foreach(KeyValuePair<string, Object> entry in ObjectDictionary)
                {
                    if(entry.Value != null)
                    {
                        ValueList.Add(entry.Key);
                        ParamList.Add("@" + entry.Key, entry.Value);
                    }
                }

                // The "@" added above is stripped to recover the column name, giving one "Name =
                // @Name" assignment per field, joined by commas. Example: a record with ID 7 and
                // Name "Ben" gives "ID = @ID,Name = @Name".
                string updateStr    = String.Join(",", ParamList.Select(x => x.Key.Replace("@", "") + " = @" + x.Key.Replace("@", "")).ToList());
                // Each condition is "key = @key". With Parameters {ID: 7} the clause is "ID =
                // @ID"; with the two keys ID and BranchID it is "ID = @ID AND BranchID =
                // @BranchID".
                string whereStr     = String.Join(" AND ", Parameters.Select(x => x.Key + " = @" + x.Key).ToList());

                //IF Paarameters contains a parameter that already exists in ParamList:
                foreach(KeyValuePair<string, Object> entry in Parameters)
                {
                    // This merge must come after updateStr is built; done earlier, a key that
                    // appears only in the WHERE conditions would also have become a SET
                    // assignment. When a key appears in both, a single @-parameter serves both
                    // clauses and the WHERE value wins. Example: a record with ID 7 and Parameters
                    // with ID 9 bind @ID to 9, so the row with ID 9 is matched and its ID is set
                    // to 9, not 7.
                    if(ParamList.ContainsKey("@" + entry.Key))
                    {
                        ParamList["@" + entry.Key] = entry.Value;
                    } else {
                        // A key found only in Parameters gets its own placeholder, so the WHERE
                        // clause can bind it.
                        ParamList.Add("@" + entry.Key, entry.Value);
                    }
                }

                // Continuing the example gives "UPDATE Client SET ID = @ID,Name = @Name WHERE ID =
                // @ID", with @ID and @Name bound from ParamList.
                string QueryString = String.Format("UPDATE {0} SET {1} WHERE {2}", ModelName, updateStr, whereStr);
                Debug.WriteLine("UpdateRecord:");
                Debug.WriteLine(QueryString);
                Logger.WriteLog("UpdateRecord: " + QueryString);
                // The int from SQLManager.ExecuteNonQuery is returned boxed, or a string is
                // returned if any step above threw.
                retVal = SQLManager.ExecuteNonQuery(QueryString, ParamList);
                return retVal;
            }
            catch (Exception ex)
            {
                Debug.WriteLine(ex.Message + " " + ex.StackTrace);
                return ex.Message + " \n " + ex.StackTrace;
            }
        }

        /// <summary>
        /// Builds and runs a DELETE whose WHERE clause joins one equality test per entry in
        /// req.Parameters with AND. Keys may be bare or carry a leading "@" or ":"; all are
        /// normalized to ":"-prefixed parameter names before the statement is built.
        /// </summary>
        public object DeleteRecord(SQLRequest req)
        {
            int retVal = -1;
            try {
                // IncomingRecord is not read here; the rows to remove are chosen only by
                // req.Parameters.
                var DatabaseName                                        = req.DatabaseName;
                var DatabasePath                                        = req.DatabasePath;
                var ModelName                                           = req.ModelName;
                var Parameters                                          = req.Parameters;
                var Logger                                              = new Logger("Database", MelvanoApp.Instance.Device.StoragePath);
                var SQLManager                                          = new SQLManager(DatabasePath + "/" + DatabaseName);

                // A new dictionary is built rather than renaming keys in place, because changing
                // Parameters while enumerating it would throw. This also leaves the request's own
                // dictionary unchanged.
                Dictionary<string, object> tempDict                     = new Dictionary<string, object>();

                foreach(KeyValuePair<string, Object> entry in Parameters)
                {
                    // Every "@" and ":" is removed from the key and a single ":" is put in front,
                    // so "ID", "@ID" and ":ID" all become ":ID". If two input keys normalize to
                    // the same name, Add throws and the catch returns the error string before any
                    // statement runs.
                    tempDict.Add(":" + entry.Key.Replace("@", "").Replace(":", ""), entry.Value);
                }

                // The normalized dictionary replaces the request's one, so the names bound below
                // match the ":" placeholders in the statement text.
                Parameters                                              = tempDict;

                // The column name is recovered by stripping the prefix again: {":ID": 4,
                // ":BranchID": 2} gives "ID = :ID AND BranchID = :BranchID".
                string whereStr                                         = String.Join(" AND ", Parameters.Select(x => x.Key.Replace("@", "").Replace(":", "") + " = " + x.Key).ToList());

                // For a Client table this yields "DELETE FROM Client WHERE ID = :ID AND BranchID =
                // :BranchID", so only rows matching every condition are removed.
                string QueryString = String.Format("DELETE FROM {0} WHERE {1}", ModelName, whereStr);
                Debug.WriteLine("DeleteRecord:");
                Debug.WriteLine(QueryString);
                Logger.WriteLog("DeleteRecord: " + QueryString);
                // The ":"-keyed dictionary is handed to SQLManager as it is, whereas InsertRecord
                // and UpdateRecord bind "@" names.
                retVal = SQLManager.ExecuteNonQuery(QueryString, Parameters);
                return retVal;
            }
            catch (Exception ex)
            {
                Debug.WriteLine(ex.Message + " " + ex.StackTrace);
                return ex.Message + " \n " + ex.StackTrace;
            }
        }

        /// <summary>
        /// Reads whole rows from the ModelName table: the request's Querystring is appended after
        /// "SELECT * FROM table", and the rows are requested as the matching model type. Parameters
        /// are passed through untouched, so their keys must match whatever placeholders the caller
        /// wrote into that clause.
        /// </summary>
        public object SelectRecords(SQLRequest req)
        {
            object RetVal = null;
            try {
                // Timestamps written to the debug output before and after the query bracket its
                // duration.
                Debug.WriteLine(DateTime.Now.ToString());
                var DatabaseName = req.DatabaseName;
                var DatabasePath = req.DatabasePath;
                var ModelName = req.ModelName;
                // Here Querystring holds only the text that follows the table name, such as "WHERE
                // JobID = @JobID ORDER BY ID", not a full statement.
                var Where = req.Querystring;
                var Parameters = req.Parameters;

                var Logger = new Logger("Database", MelvanoApp.Instance.Device.StoragePath);
                var SQLManager = new SQLManager(DatabasePath + "/" + DatabaseName);
                // The table name and clause are joined with one space: ModelName "Job" and Where
                // "WHERE ID = @ID" give "SELECT * FROM Job WHERE ID = @ID". An empty or null Where
                // gives "SELECT * FROM Job ", which returns every row.
                var QueryString = String.Format("SELECT * FROM {0} {1}", ModelName, Where);
                // The full statement is logged before it runs, using WriteLog rather than the
                // WriteChunk call used in ExecuteQuery.
                Logger.WriteLog("SelectRecords: " + QueryString);
                // Each case pairs a table name with its model type, so the rows are requested as
                // that class. This list is kept separately from the one in ExecuteQuery, so a new
                // model has to be added to each switch that should handle it.
                switch(ModelName)
                {
                    case "Alert":
                        RetVal = SQLManager.ExecuteQuery<Alert>(QueryString, Parameters);
                        break;
                    case "AlertSystemUser":
                        RetVal = SQLManager.ExecuteQuery<AlertSystemUser>(QueryString, Parameters);
                        break;
                    case "Appointment":
                        RetVal = SQLManager.ExecuteQuery<Appointment>(QueryString, Parameters);
                        break;
                    case "Attachment":
                        RetVal = SQLManager.ExecuteQuery<Attachment>(QueryString, Parameters);
                        break;
                    case "Auction":
                        RetVal = SQLManager.ExecuteQuery<Auction>(QueryString, Parameters);
                        break;
                    case "AuctionPartner":
                        RetVal = SQLManager.ExecuteQuery<AuctionPartner>(QueryString, Parameters);
                        break;
                    case "Branch":
                        RetVal = SQLManager.ExecuteQuery<Branch>(QueryString, Parameters);
                        break;
                    case "BranchBrand":
                        RetVal = SQLManager.ExecuteQuery<BranchBrand>(QueryString, Parameters);
                        break;
                    case "BranchChild":
                        RetVal = SQLManager.ExecuteQuery<BranchChild>(QueryString, Parameters);
                        break;
                    case "BranchContractor":
                        RetVal = SQLManager.ExecuteQuery<BranchContractor>(QueryString, Parameters);
                        break;
                    case "Brand":
                        RetVal = SQLManager.ExecuteQuery<Brand>(QueryString, Parameters);
                        break;
                    case "BrandChild":
                        RetVal = SQLManager.ExecuteQuery<BrandChild>(QueryString, Parameters);
                        break;
                    case "BrandLogo":
                        RetVal = SQLManager.ExecuteQuery<BrandLogo>(QueryString, Parameters);
                        break;
                    case "Calendar":
                        RetVal = SQLManager.ExecuteQuery<Calendar>(QueryString, Parameters);
                        break;
                    case "Client":
                        RetVal = SQLManager.ExecuteQuery<Client>(QueryString, Parameters);
                        break;
                    case "CYRODEXField":
                        RetVal = SQLManager.ExecuteQuery<CYRODEXField>(QueryString, Parameters);
                        break;
                    case "CYRODEXFieldType":
                        RetVal = SQLManager.ExecuteQuery<CYRODEXFieldType>(QueryString, Parameters);
                        break;
                    case "Contractor":
                        RetVal = SQLManager.ExecuteQuery<Contractor>(QueryString, Parameters);
                        break;
                    case "ConveyancingFee":
                        RetVal = SQLManager.ExecuteQuery<ConveyancingFee>(QueryString, Parameters);
                        break;
                    case "ConveyancingFeeClass":
                        RetVal = SQLManager.ExecuteQuery<ConveyancingFeeClass>(QueryString, Parameters);
                        break;
                    case "Help":
                        RetVal = SQLManager.ExecuteQuery<Help>(QueryString, Parameters);
                        break;
                    case "Integration":
                        RetVal = SQLManager.ExecuteQuery<Integration>(QueryString, Parameters);
                        break;
                    case "IntegrationLog":
                        RetVal = SQLManager.ExecuteQuery<IntegrationLog>(QueryString, Parameters);
                        break;
                    case "InterestedParties":
                        RetVal = SQLManager.ExecuteQuery<InterestedParties>(QueryString, Parameters);
                        break;
                    case "Job":
                        RetVal = SQLManager.ExecuteQuery<Job>(QueryString, Parameters);
                        break;
                    case "JobColorCode":
                        RetVal = SQLManager.ExecuteQuery<JobColorCode>(QueryString, Parameters);
                        break;
                    case "JobHistory":
                        RetVal = SQLManager.ExecuteQuery<JobHistory>(QueryString, Parameters);
                        break;
                    case "JobStatusChange":
                        RetVal = SQLManager.ExecuteQuery<JobStatusChange>(QueryString, Parameters);
                        break;
                    case "JobStatusRequiredField":
                        RetVal = SQLManager.ExecuteQuery<JobStatusRequiredField>(QueryString, Parameters);
                        break;
                    case "JobStatusRequiredFieldMapping":
                        RetVal = SQLManager.ExecuteQuery<JobStatusRequiredFieldMapping>(QueryString, Parameters);
                        break;
                    case "JobStatusRequiredTemplates":
                        RetVal = SQLManager.ExecuteQuery<JobStatusRequiredTemplates>(QueryString, Parameters);
                        break;
                    case "JudoCode":
                        RetVal = SQLManager.ExecuteQuery<JudoCode>(QueryString, Parameters);
                        break;
                    case "LastSyncTable":
                        RetVal = SQLManager.ExecuteQuery<LastSyncTable>(QueryString, Parameters);
                        break;
                    case "LastSyncTableForProfileUser":
                        RetVal = SQLManager.ExecuteQuery<LastSyncTableForProfileUser>(QueryString, Parameters);
                        break;
                    case "MarketingElement":
                        RetVal = SQLManager.ExecuteQuery<MarketingElement>(QueryString, Parameters);
                        break;
                    case "MarketingElementType":
                        RetVal = SQLManager.ExecuteQuery<MarketingElementType>(QueryString, Parameters);
                        break;
                    case "MarketingPackage":
                        RetVal = SQLManager.ExecuteQuery<MarketingPackage>(QueryString, Parameters);
                        break;
                    case "MarketingPackageAllowedElement":
                        RetVal = SQLManager.ExecuteQuery<MarketingPackageAllowedElement>(QueryString, Parameters);
                        break;
                    case "MarketingPackageElement":
                        RetVal = SQLManager.ExecuteQuery<MarketingPackageElement>(QueryString, Parameters);
                        break;
                    case "Notification":
                        RetVal = SQLManager.ExecuteQuery<Notification>(QueryString, Parameters);
                        break;
                    case "PerformanceFee":
                        RetVal = SQLManager.ExecuteQuery<PerformanceFee>(QueryString, Parameters);
                        break;
                    case "PostcodesOfConcern":
                        RetVal = SQLManager.ExecuteQuery<PostcodesOfConcern>(QueryString, Parameters);
                        break;
                    case "PresenterInfo":
                        RetVal = SQLManager.ExecuteQuery<PresenterInfo>(QueryString, Parameters);
                        break;
                    case "ProfileUserInfo":
                        RetVal = SQLManager.ExecuteQuery<ProfileUserInfo>(QueryString, Parameters);
                        break;
                    case "Property":
                        RetVal = SQLManager.ExecuteQuery<Property>(QueryString, Parameters);
                        break;
                    case "PropertyJob":
                        RetVal = SQLManager.ExecuteQuery<PropertyJob>(QueryString, Parameters);
                        break;
                    case "PropertyJobAudioAgentOrder":
                        RetVal = SQLManager.ExecuteQuery<PropertyJobAudioAgentOrder>(QueryString, Parameters);
                        break;
                    case "PropertyJobMarketingElement":
                        RetVal = SQLManager.ExecuteQuery<PropertyJobMarketingElement>(QueryString, Parameters);
                        break;
                    case "PropertyJobMarketingPackage":
                        RetVal = SQLManager.ExecuteQuery<PropertyJobMarketingPackage>(QueryString, Parameters);
                        break;
                    case "PJMP_MarketingPackage":
                        RetVal = SQLManager.ExecuteQuery<PJMP_MarketingPackage>(QueryString, Parameters);
                        break;
                    case "PropertyJobMoveMachine":
                        RetVal = SQLManager.ExecuteQuery<PropertyJobMoveMachine>(QueryString, Parameters);
                        break;
                    case "PropertyJobNote":
                        RetVal = SQLManager.ExecuteQuery<PropertyJobNote>(QueryString, Parameters);
                        break;
                    case "PropertyJobPayment":
                        RetVal = SQLManager.ExecuteQuery<PropertyJobPayment>(QueryString, Parameters);
                        break;
                    case "PropertyJobSellerOrganisation":
                        RetVal = SQLManager.ExecuteQuery<PropertyJobSellerOrganisation>(QueryString, Parameters);
                        break;
                    case "PropertyJobVistaBeeOrder":
                        RetVal = SQLManager.ExecuteQuery<PropertyJobVistaBeeOrder>(QueryString, Parameters);
                        break;
                    case "QSPickListKey":
                        RetVal = SQLManager.ExecuteQuery<QSPickListKey>(QueryString, Parameters);
                        break;
                    case "QSPickListName":
                        RetVal = SQLManager.ExecuteQuery<QSPickListName>(QueryString, Parameters);
                        break;
                    case "QSPickListValue":
                        RetVal = SQLManager.ExecuteQuery<QSPickListValue>(QueryString, Parameters);
                        break;
                    case "Region":
                        RetVal = SQLManager.ExecuteQuery<Region>(QueryString, Parameters);
                        break;
                    case "RegionChild":
                        RetVal = SQLManager.ExecuteQuery<RegionChild>(QueryString, Parameters);
                        break;
                    case "Report":
                        RetVal = SQLManager.ExecuteQuery<Report>(QueryString, Parameters);
                        break;
                    case "ReportSection":
                        RetVal = SQLManager.ExecuteQuery<ReportSection>(QueryString, Parameters);
                        break;
                    case "RoomDescription":
                        RetVal = SQLManager.ExecuteQuery<RoomDescription>(QueryString, Parameters);
                        break;
                    case "ScribeIntegrationUser":
                        RetVal = SQLManager.ExecuteQuery<ScribeIntegrationUser>(QueryString, Parameters);
                        break;
                    case "Seller":
                        RetVal = SQLManager.ExecuteQuery<Seller>(QueryString, Parameters);
                        break;
                    case "SellerDocument":
                        RetVal = SQLManager.ExecuteQuery<SellerDocument>(QueryString, Parameters);
                        break;
                    case "SellerOrganisation":
                        RetVal = SQLManager.ExecuteQuery<SellerOrganisation>(QueryString, Parameters);
                        break;
                    case "Settings":
                        RetVal = SQLManager.ExecuteQuery<Settings>(QueryString, Parameters);
                        break;
                    case "SignatureOption":
                        RetVal = SQLManager.ExecuteQuery<SignatureOption>(QueryString, Parameters);
                        break;
                    case "SignatureOptionField":
                        RetVal = SQLManager.ExecuteQuery<SignatureOptionField>(QueryString, Parameters);
                        break;
                    case "Subsidiary":
                        RetVal = SQLManager.ExecuteQuery<Subsidiary>(QueryString, Parameters);
                        break;
                    case "SubsidiaryChild":
                        RetVal = SQLManager.ExecuteQuery<SubsidiaryChild>(QueryString, Parameters);
                        break;
                    case "SubTemplate":
                        RetVal = SQLManager.ExecuteQuery<SubTemplate>(QueryString, Parameters);
                        break;
                    case "SystemUser":
                        RetVal = SQLManager.ExecuteQuery<SystemUser>(QueryString, Parameters);
                        break;
                    case "SystemUserAvailable":
                        RetVal = SQLManager.ExecuteQuery<SystemUserAvailable>(QueryString, Parameters);
                        break;
                    case "SystemUserBranch":
                        RetVal = SQLManager.ExecuteQuery<SystemUserBranch>(QueryString, Parameters);
                        break;
                    case "Template":
                        RetVal = SQLManager.ExecuteQuery<Template>(QueryString, Parameters);
                        break;
                    case "TemplatePhoto":
                        RetVal = SQLManager.ExecuteQuery<TemplatePhoto>(QueryString, Parameters);
                        break;
                    case "TemplateRequiredField":
                        RetVal = SQLManager.ExecuteQuery<TemplateRequiredField>(QueryString, Parameters);
                        break;
                    case "TemplateRequiredFieldTemplate":
                        RetVal = SQLManager.ExecuteQuery<TemplateRequiredFieldTemplate>(QueryString, Parameters);
                        break;
                    case "TemplateSignatureInfo":
                        RetVal = SQLManager.ExecuteQuery<TemplateSignatureInfo>(QueryString, Parameters);
                        break;
                    case "TemplateSignatureOption":
                        RetVal = SQLManager.ExecuteQuery<TemplateSignatureOption>(QueryString, Parameters);
                        break;
                    case "TemplateTextbox":
                        RetVal = SQLManager.ExecuteQuery<TemplateTextbox>(QueryString, Parameters);
                        break;
                    case "ThirdPartyFile":
                        RetVal = SQLManager.ExecuteQuery<ThirdPartyFile>(QueryString, Parameters);
                        break;
                    case "VendorPackRecipient":
                        RetVal = SQLManager.ExecuteQuery<VendorPackRecipient>(QueryString, Parameters);
                        break;
                    case "VendorPortalAppointment":
                        RetVal = SQLManager.ExecuteQuery<VendorPortalAppointment>(QueryString, Parameters);
                        break;
                    case "VendorPortalNewProperty":
                        RetVal = SQLManager.ExecuteQuery<VendorPortalNewProperty>(QueryString, Parameters);
                        break;
                    case "BranchMETContractorMapping":
                        RetVal = SQLManager.ExecuteQuery<BranchMETContractorMapping>(QueryString, Parameters);
                        break;
                    case "OnlinePayment":
                        RetVal = SQLManager.ExecuteQuery<OnlinePayment>(QueryString, Parameters);
                        break;
                    case "AllowIntegrationChannel":
                        RetVal = SQLManager.ExecuteQuery<AllowIntegrationChannel>(QueryString, Parameters);
                        break;
                    case "Lender":
                        RetVal = SQLManager.ExecuteQuery<Lender>(QueryString, Parameters);
                        break;
                    case "PClient":
                        RetVal = SQLManager.ExecuteQuery<PClient>(QueryString, Parameters);
                        break;
                    case "PContact":
                        RetVal = SQLManager.ExecuteQuery<PContact>(QueryString, Parameters);
                        break;
                    case "TabletPage":
                        RetVal = SQLManager.ExecuteQuery<TabletPage>(QueryString, Parameters);
                        break;
                    case "JobStatusChangeVM":
                        RetVal = SQLManager.ExecuteQuery<JobStatusChangeVM>(QueryString, Parameters);
                        break;
                    case "TermsAndConditionListVM":
                        RetVal = SQLManager.ExecuteQuery<TermsAndConditionListVM>(QueryString, Parameters);  
                        break;
                }
                // The closing timestamp is written only on success; a failure jumps straight to
                // the catch.
                Debug.WriteLine(DateTime.Now.ToString());
                return RetVal;
            }
            catch (Exception ex)
            {
                // Failures go to the debug output, but not to the Database log.
                Debug.WriteLine(ex.Message + " " + ex.StackTrace);
                // Returns the same message-plus-stack-trace string as the other methods, so a
                // caller can tell a failed read from a result only by the type of the returned
                // object.
                return ex.Message + " \n " + ex.StackTrace;
            }
        }
    }
}
