/*
 * Maps the tablet app's model classes onto a local SQLite database file through Entity Framework
 * Core. Each entity is exposed as a DbSet for querying and change tracking, and OnModelCreating
 * fixes every table name to the entity's class name rather than the property name. The constructor
 * takes the file path, stores it, initialises the native SQLite bundle and then calls
 * EnsureCreated, which builds the model and triggers OnConfiguring to read the stored path.
 * Because of that chain the path has to be stored before EnsureCreated runs. Once constructed, a
 * context has either created the file and its tables or found an existing database.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Melvano.TabletV3.Models;

namespace Melvano.TabletV3.Data
{
    /// <summary>
    /// The context is built from a file path alone. No DbContextOptions are passed to the base
    /// constructor, so OnConfiguring is the only place where the provider and connection are set.
    /// </summary>
    public  class MelvanoDBContext : DbContext
    {
        /// <summary>
        /// EF Core discovers the entity types through these DbSet properties. Their names serve
        /// only as query entry points, because OnModelCreating overrides the table names that EF
        /// would otherwise take from them.
        /// </summary>
        public DbSet<Alert> Alerts { get; set; }
        public DbSet<AlertSystemUser> AlertSystemUsers { get; set; }
        public DbSet<Appointment> Appointments { get; set; }
        public DbSet<Attachment> Attachments { get; set; }
        public DbSet<Auction> Auctions { get; set; }
        public DbSet<AuctionPartner> AuctionPartners { get; set; }
        /// <summary>
        /// Under EF Core's default convention this property would produce a table called "Branchs".
        /// The explicit mapping in OnModelCreating makes the table "Branch" instead.
        /// </summary>
        public DbSet<Branch> Branchs { get; set; }
        public DbSet<BranchBrand> BranchBrands { get; set; }
        public DbSet<BranchChild> BranchChilds { get; set; }
        public DbSet<BranchContractor> BranchContractors { get; set; }
        public DbSet<BranchMETContractorMapping> BranchMETContractorMappings { get; set; }
        public DbSet<Brand> Brands { get; set; }
        public DbSet<BrandChild> BrandChilds { get; set; }
        public DbSet<BrandLogo> BrandLogos { get; set; }
        public DbSet<Calendar> Calendars { get; set; }
        public DbSet<Client> Clients { get; set; }
        public DbSet<CYRODEXField> CYRODEXFields { get; set; }
        public DbSet<CYRODEXFieldType> CYRODEXFieldTypes { get; set; }
        public DbSet<CompanyProfile> CompanyProfiles { get; set; }
        public DbSet<Contractor> Contractors { get; set; }
        public DbSet<ConveyancingFee> ConveyancingFees { get; set; }
        public DbSet<ConveyancingFeeClass> ConveyancingFeeClasses { get; set; }
        public DbSet<Help> Helps { get; set; }
        /// <summary>
        /// The doubled plural here is only the C# access name. The table itself is named
        /// "InterestedParties" after the class.
        /// </summary>
        public DbSet<InterestedParties> InterestedPartieses { get; set; }
        public DbSet<Job> Jobs { get; set; }
        public DbSet<JobColorCode> JobColorCodes { get; set; }
        public DbSet<JobHistory> JobHistorys { get; set; }
        public DbSet<JobStatusChange> JobStatusChanges { get; set; }
        public DbSet<JobStatusRequiredField> JobStatusRequiredFields { get; set; }
        public DbSet<JobStatusRequiredFieldMapping> JobStatusRequiredFieldMappings { get; set; }
        public DbSet<JobStatusRequiredTemplates> JobStatusRequiredTemplatess { get; set; }
        public DbSet<JudoCode> JudoCodes { get; set; }
        public DbSet<LastSyncTable> LastSyncTables { get; set; }
        public DbSet<LastSyncTableForProfileUser> LastSyncTableForProfileUsers { get; set; }
        public DbSet<MarketingElement> MarketingElements { get; set; }
        public DbSet<MarketingPackage> MarketingPackages { get; set; }
        public DbSet<MarketingPackageAllowedElement> MarketingPackageAllowedElements { get; set; }
        public DbSet<MarketingPackageElement> MarketingPackageElements { get; set; }
        public DbSet<Notification> Notifications { get; set; }
        public DbSet<OnlinePayment> OnlinePayments { get; set; }
        public DbSet<PerformanceFee> PerformanceFees { get; set; }
        public DbSet<PostcodesOfConcern> PostcodesOfConcerns { get; set; }
        public DbSet<PresenterInfo> PresenterInfos { get; set; }
        public DbSet<ProfileUserInfo> ProfileUserInfos { get; set; }
        public DbSet<Property> Propertys { get; set; }
        public DbSet<PropertyJob> PropertyJobs { get; set; }
        public DbSet<PropertyJobAudioAgentOrder> PropertyJobAudioAgentOrders { get; set; }
        public DbSet<PropertyJobChangelog> PropertyJobChangelogs { get; set; }
        public DbSet<PropertyJobMarketingElement> PropertyJobMarketingElements { get; set; }
        public DbSet<PropertyJobMarketingPackage> PropertyJobMarketingPackages { get; set; }
        public DbSet<PropertyJobMoveMachine> PropertyJobMoveMachines { get; set; }
        public DbSet<PropertyJobNote> PropertyJobNotes { get; set; }
        public DbSet<PropertyJobPayment> PropertyJobPayments { get; set; }
        public DbSet<PropertyJobSellerOrganisation> PropertyJobSellerOrganisations { get; set; }
        public DbSet<PropertyJobVistaBeeOrder> PropertyJobVistaBeeOrders { get; set; }
        public DbSet<QSPickListKey> QSPickListKeys { get; set; }
        public DbSet<QSPickListName> QSPickListNames { get; set; }
        public DbSet<QSPickListValue> QSPickListValues { get; set; }
        public DbSet<Region> Regions { get; set; }
        public DbSet<RegionChild> RegionChilds { get; set; }
        public DbSet<Report> Reports { get; set; }
        public DbSet<ReportSection> ReportSections { get; set; }
        public DbSet<RoomDescription> RoomDescriptions { get; set; }
        public DbSet<Seller> Sellers { get; set; }
        public DbSet<SellerDocument> SellerDocuments { get; set; }
        public DbSet<SellerOrganisation> SellerOrganisations { get; set; }
        /// <summary>
        /// "Settingses" is used only to reach the set from code. The table is named "Settings" by
        /// the mapping in OnModelCreating.
        /// </summary>
        public DbSet<Settings> Settingses { get; set; }
        public DbSet<SignatureOption> SignatureOptions { get; set; }
        public DbSet<SignatureOptionField> SignatureOptionFields { get; set; }
        public DbSet<Subsidiary> Subsidiarys { get; set; }
        public DbSet<SubsidiaryChild> SubsidiaryChilds { get; set; }
        public DbSet<SubTemplate> SubTemplates { get; set; }
        public DbSet<SystemUser> SystemUsers { get; set; }
        public DbSet<SystemUserAvailable> SystemUserAvailables { get; set; }
        public DbSet<SystemUserBranch> SystemUserBranchs { get; set; }
        public DbSet<SystemUserPasswordSetting> SystemUserPasswordSettings { get; set; }
        public DbSet<Template> Templates { get; set; }
        public DbSet<TemplatePhoto> TemplatePhotos { get; set; }
        public DbSet<TemplateRequiredField> TemplateRequiredFields { get; set; }
        public DbSet<TemplateRequiredFieldTemplate> TemplateRequiredFieldTemplates { get; set; }
        public DbSet<TemplateSignatureInfo> TemplateSignatureInfos { get; set; }
        public DbSet<TemplateSignatureOption> TemplateSignatureOptions { get; set; }
        public DbSet<TemplateTextbox> TemplateTextboxs { get; set; }
        public DbSet<ThirdPartyFile> ThirdPartyFiles { get; set; }
        public DbSet<VendorPackRecipient> VendorPackRecipients { get; set; }
        public DbSet<VendorPortalAppointment> VendorPortalAppointments { get; set; }
        public DbSet<VendorPortalNewProperty> VendorPortalNewPropertys { get; set; }
        /// <summary>
        /// Holds the path given to the constructor until OnConfiguring reads it. It is private and
        /// assigned only in the constructor, so one context instance points at one file for its
        /// whole life.
        /// </summary>
        private string DatabasePath = "";
        /// <summary>
        /// The steps run in a fixed order: the base constructor runs first with no options, then
        /// the path is stored, then the SQLite native library is initialised, and only then is the
        /// database touched. EnsureCreated runs on every construction, so each new context checks
        /// the database file.
        /// </summary>
        public MelvanoDBContext(string DBPath) : base()
        {
            // This must come before EnsureCreated, which initialises the context and calls
            // OnConfiguring. If the two were swapped, the connection string would be built from
            // the field's initial value instead of the caller's path.
            this.DatabasePath = DBPath;
            // Registers the bundled native SQLite provider with SQLitePCLRaw before any connection
            // is opened. Microsoft.Data.Sqlite cannot open a connection until a provider has been
            // set this way.
            SQLitePCL.Batteries_V2.Init();
            // Creates the database file and all mapped tables when no database exists yet. If the
            // file already holds tables, EnsureCreated leaves the schema untouched and does not
            // use migrations. As a result, entities or columns added to the model later are not
            // added to an existing file by this call.
            Database.EnsureCreated();
        }
        
        /// <summary>
        /// EF Core runs this once, when it first builds the model for this context type. The
        /// resulting model is cached and reused by later instances, so the table mapping is the
        /// same for every instance and every database path.
        /// </summary>
        protected override void OnModelCreating(ModelBuilder modelBuilder) 
        {
            // Each entity is mapped to a table named by typeof(...).Name, which is the simple
            // class name without its namespace. For example, typeof(Alert).Name gives "Alert", so
            // the Alerts set reads and writes the table Alert. Renaming a model class therefore
            // renames its table, and a database file created under the old name would no longer
            // match the model.
            modelBuilder.Entity<Alert>()
                .ToTable(typeof(Alert).Name);
            modelBuilder.Entity<AlertSystemUser>()
                .ToTable(typeof(AlertSystemUser).Name);
            modelBuilder.Entity<Appointment>()
                .ToTable(typeof(Appointment).Name);
            modelBuilder.Entity<Attachment>()
                .ToTable(typeof(Attachment).Name);
            modelBuilder.Entity<Auction>()
                .ToTable(typeof(Auction).Name);
            modelBuilder.Entity<AuctionPartner>()
                .ToTable(typeof(AuctionPartner).Name);
            modelBuilder.Entity<Branch>()
                .ToTable(typeof(Branch).Name);
            modelBuilder.Entity<BranchBrand>()
                .ToTable(typeof(BranchBrand).Name);
            modelBuilder.Entity<BranchChild>()
                .ToTable(typeof(BranchChild).Name);
            modelBuilder.Entity<BranchContractor>()
                .ToTable(typeof(BranchContractor).Name);
            modelBuilder.Entity<BranchMETContractorMapping>()
                .ToTable(typeof(BranchMETContractorMapping).Name);
            modelBuilder.Entity<Brand>()
                .ToTable(typeof(Brand).Name);
            modelBuilder.Entity<BrandChild>()
                .ToTable(typeof(BrandChild).Name);
            modelBuilder.Entity<BrandLogo>()
                .ToTable(typeof(BrandLogo).Name);
            modelBuilder.Entity<Calendar>()
                .ToTable(typeof(Calendar).Name);
            modelBuilder.Entity<Client>()
                .ToTable(typeof(Client).Name);
            modelBuilder.Entity<CYRODEXField>()
                .ToTable(typeof(CYRODEXField).Name);
            modelBuilder.Entity<CYRODEXFieldType>()
                .ToTable(typeof(CYRODEXFieldType).Name);
            modelBuilder.Entity<CompanyProfile>()
                .ToTable(typeof(CompanyProfile).Name);
            modelBuilder.Entity<Contractor>()
                .ToTable(typeof(Contractor).Name);
            modelBuilder.Entity<ConveyancingFee>()
                .ToTable(typeof(ConveyancingFee).Name);
            modelBuilder.Entity<ConveyancingFeeClass>()
                .ToTable(typeof(ConveyancingFeeClass).Name);
            modelBuilder.Entity<Help>()
                .ToTable(typeof(Help).Name);
            // The class name is already plural here, so the table stays "InterestedParties" while
            // the property name adds another suffix.
            modelBuilder.Entity<InterestedParties>()
                .ToTable(typeof(InterestedParties).Name);
            modelBuilder.Entity<Job>()
                .ToTable(typeof(Job).Name);
            modelBuilder.Entity<JobColorCode>()
                .ToTable(typeof(JobColorCode).Name);
            modelBuilder.Entity<JobHistory>()
                .ToTable(typeof(JobHistory).Name);
            modelBuilder.Entity<JobStatusChange>()
                .ToTable(typeof(JobStatusChange).Name);
            modelBuilder.Entity<JobStatusRequiredField>()
                .ToTable(typeof(JobStatusRequiredField).Name);
            modelBuilder.Entity<JobStatusRequiredFieldMapping>()
                .ToTable(typeof(JobStatusRequiredFieldMapping).Name);
            modelBuilder.Entity<JobStatusRequiredTemplates>()
                .ToTable(typeof(JobStatusRequiredTemplates).Name);
            modelBuilder.Entity<JudoCode>()
                .ToTable(typeof(JudoCode).Name);
            modelBuilder.Entity<LastSyncTable>()
                .ToTable(typeof(LastSyncTable).Name);
            modelBuilder.Entity<LastSyncTableForProfileUser>()
                .ToTable(typeof(LastSyncTableForProfileUser).Name);
            modelBuilder.Entity<MarketingElement>()
                .ToTable(typeof(MarketingElement).Name);
            modelBuilder.Entity<MarketingPackage>()
                .ToTable(typeof(MarketingPackage).Name);
            modelBuilder.Entity<MarketingPackageAllowedElement>()
                .ToTable(typeof(MarketingPackageAllowedElement).Name);
            modelBuilder.Entity<MarketingPackageElement>()
                .ToTable(typeof(MarketingPackageElement).Name);
            modelBuilder.Entity<Notification>()
                .ToTable(typeof(Notification).Name);
            modelBuilder.Entity<OnlinePayment>()
                .ToTable(typeof(OnlinePayment).Name);
            modelBuilder.Entity<PerformanceFee>()
                .ToTable(typeof(PerformanceFee).Name);
            modelBuilder.Entity<PostcodesOfConcern>()
                .ToTable(typeof(PostcodesOfConcern).Name);
            modelBuilder.Entity<PresenterInfo>()
                .ToTable(typeof(PresenterInfo).Name);
            modelBuilder.Entity<ProfileUserInfo>()
                .ToTable(typeof(ProfileUserInfo).Name);
            modelBuilder.Entity<Property>()
                .ToTable(typeof(Property).Name);
            modelBuilder.Entity<PropertyJob>()
                .ToTable(typeof(PropertyJob).Name);
            modelBuilder.Entity<PropertyJobAudioAgentOrder>()
                .ToTable(typeof(PropertyJobAudioAgentOrder).Name);
            modelBuilder.Entity<PropertyJobChangelog>()
                .ToTable(typeof(PropertyJobChangelog).Name);
            modelBuilder.Entity<PropertyJobMarketingElement>()
                .ToTable(typeof(PropertyJobMarketingElement).Name);
            modelBuilder.Entity<PropertyJobMarketingPackage>()
                .ToTable(typeof(PropertyJobMarketingPackage).Name);
            modelBuilder.Entity<PropertyJobMoveMachine>()
                .ToTable(typeof(PropertyJobMoveMachine).Name);
            modelBuilder.Entity<PropertyJobNote>()
                .ToTable(typeof(PropertyJobNote).Name);
            modelBuilder.Entity<PropertyJobPayment>()
                .ToTable(typeof(PropertyJobPayment).Name);
            modelBuilder.Entity<PropertyJobSellerOrganisation>()
                .ToTable(typeof(PropertyJobSellerOrganisation).Name);
            modelBuilder.Entity<PropertyJobVistaBeeOrder>()
                .ToTable(typeof(PropertyJobVistaBeeOrder).Name);
            modelBuilder.Entity<QSPickListKey>()
                .ToTable(typeof(QSPickListKey).Name);
            modelBuilder.Entity<QSPickListName>()
                .ToTable(typeof(QSPickListName).Name);
            modelBuilder.Entity<QSPickListValue>()
                .ToTable(typeof(QSPickListValue).Name);
            modelBuilder.Entity<Region>()
                .ToTable(typeof(Region).Name);
            modelBuilder.Entity<RegionChild>()
                .ToTable(typeof(RegionChild).Name);
            modelBuilder.Entity<Report>()
                .ToTable(typeof(Report).Name);
            modelBuilder.Entity<ReportSection>()
                .ToTable(typeof(ReportSection).Name);
            modelBuilder.Entity<RoomDescription>()
                .ToTable(typeof(RoomDescription).Name);
            modelBuilder.Entity<Seller>()
                .ToTable(typeof(Seller).Name);
            modelBuilder.Entity<SellerDocument>()
                .ToTable(typeof(SellerDocument).Name);
            modelBuilder.Entity<SellerOrganisation>()
                .ToTable(typeof(SellerOrganisation).Name);
            // Likewise, the table name stays "Settings" even though the property is Settingses.
            modelBuilder.Entity<Settings>()
                .ToTable(typeof(Settings).Name);
            modelBuilder.Entity<SignatureOption>()
                .ToTable(typeof(SignatureOption).Name);
            modelBuilder.Entity<SignatureOptionField>()
                .ToTable(typeof(SignatureOptionField).Name);
            modelBuilder.Entity<Subsidiary>()
                .ToTable(typeof(Subsidiary).Name);
            modelBuilder.Entity<SubsidiaryChild>()
                .ToTable(typeof(SubsidiaryChild).Name);
            modelBuilder.Entity<SubTemplate>()
                .ToTable(typeof(SubTemplate).Name);
            modelBuilder.Entity<SystemUser>()
                .ToTable(typeof(SystemUser).Name);
            modelBuilder.Entity<SystemUserAvailable>()
                .ToTable(typeof(SystemUserAvailable).Name);
            modelBuilder.Entity<SystemUserBranch>()
                .ToTable(typeof(SystemUserBranch).Name);
            modelBuilder.Entity<SystemUserPasswordSetting>()
                .ToTable(typeof(SystemUserPasswordSetting).Name);
            modelBuilder.Entity<Template>()
                .ToTable(typeof(Template).Name);
            modelBuilder.Entity<TemplatePhoto>()
                .ToTable(typeof(TemplatePhoto).Name);
            modelBuilder.Entity<TemplateRequiredField>()
                .ToTable(typeof(TemplateRequiredField).Name);
            modelBuilder.Entity<TemplateRequiredFieldTemplate>()
                .ToTable(typeof(TemplateRequiredFieldTemplate).Name);
            modelBuilder.Entity<TemplateSignatureInfo>()
                .ToTable(typeof(TemplateSignatureInfo).Name);
            modelBuilder.Entity<TemplateSignatureOption>()
                .ToTable(typeof(TemplateSignatureOption).Name);
            modelBuilder.Entity<TemplateTextbox>()
                .ToTable(typeof(TemplateTextbox).Name);
            modelBuilder.Entity<ThirdPartyFile>()
                .ToTable(typeof(ThirdPartyFile).Name);
            modelBuilder.Entity<VendorPackRecipient>()
                .ToTable(typeof(VendorPackRecipient).Name);
            modelBuilder.Entity<VendorPortalAppointment>()
                .ToTable(typeof(VendorPortalAppointment).Name);
            // A new entity needs both a DbSet property above and a matching entry in this list to
            // follow the class-name table rule. A DbSet without an entry here would fall back to
            // EF Core's default and use the property name as its table name.
            modelBuilder.Entity<VendorPortalNewProperty>()
                .ToTable(typeof(VendorPortalNewProperty).Name);
            // The base implementation is called last, after every explicit table mapping above has
            // been applied.
            base.OnModelCreating(modelBuilder);
        }
		/// <summary>
		/// EF Core calls this while the context is being initialised, which first happens inside
		/// EnsureCreated during construction. Because the constructor supplies no options, this
		/// method is where the SQLite provider is chosen, and it applies the same configuration on
		/// every initialisation.
		/// </summary>
		protected override void OnConfiguring(DbContextOptionsBuilder optionsBuilder)
        {
            var dbPath = DatabasePath;
            // The stored path goes into a Microsoft.Data.Sqlite connection string under the
            // Filename keyword, which the provider treats as the data source. This is the
            // connection that EnsureCreated and all later queries through the DbSets use.
            optionsBuilder.UseSqlite($"Filename={dbPath}");
        }
    }
}
