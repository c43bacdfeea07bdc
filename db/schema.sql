-- Tables of the HoleInOne database (MariaDB standing in for SQL Server). Loaded by db/setup;
-- every statement is safe to run again.

-- Static-value masters
CREATE TABLE IF NOT EXISTS CoverTypeStaticValue (
    CoverTypeStaticValueId INT AUTO_INCREMENT PRIMARY KEY,
    CoverTypeStaticCategoryId INT NULL,
    CoverTypeName VARCHAR(255) NOT NULL,
    CoverTypeIsActive BOOLEAN NOT NULL DEFAULT TRUE
);

CREATE TABLE IF NOT EXISTS DistributionChannelStaticValue (
    DistributionChannelStaticValueId INT AUTO_INCREMENT PRIMARY KEY,
    DistributionChannelStaticCategoryId INT NULL,
    DistributionChannelName VARCHAR(255) NOT NULL,
    DistributionChannelIsActive BOOLEAN NOT NULL DEFAULT TRUE
);

CREATE TABLE IF NOT EXISTS ExcessDedBasisStaticValue (
    ExcessDedBasisStaticValueId INT AUTO_INCREMENT PRIMARY KEY,
    ExcessDedBasisStaticCategoryId INT NULL,
    ExcessDedBasisName VARCHAR(255) NOT NULL,
    ExcessDedBasisIsActive BOOLEAN NOT NULL DEFAULT TRUE
);

CREATE TABLE IF NOT EXISTS EquipmentTypeStaticValue (
    EquipmentTypeDescStaticValueId INT AUTO_INCREMENT PRIMARY KEY,
    EquipmentTypeDescStaticCategoryId INT NULL,
    EquipmentTypeDescName VARCHAR(255) NOT NULL,
    EquipmentTypeDescIsActive BOOLEAN NOT NULL DEFAULT TRUE
);

CREATE TABLE IF NOT EXISTS USClassification (
    USClassificationId INT AUTO_INCREMENT PRIMARY KEY,
    USClassification VARCHAR(255) NOT NULL,
    IsActive BOOLEAN NOT NULL DEFAULT TRUE
);

-- ==== Quotation and its answers (web quote issue 7); others add columns with ALTER TABLE ... ADD COLUMN IF NOT EXISTS in their own section ====

CREATE TABLE IF NOT EXISTS Quotation (
    QuotationId INT AUTO_INCREMENT PRIMARY KEY,
    QuotationNo VARCHAR(255) NULL,
    CopiedFrom VARCHAR(255) NULL,
    AssignedTo CHAR(36) NULL,
    PolicyMasterId INT NULL,
    UserId CHAR(36) NULL,
    QuoteDate DATETIME NULL,
    QuoteValidDate DATETIME NULL,
    PublicLiabilityGroup INT NULL,
    EmployerLiabilityGroup INT NULL,
    PropertyLiabilityGroup INT NULL,
    CancellationLiabilityGroup INT NULL,
    IsPublicLiability BOOLEAN NULL,
    IsEmployerLiability BOOLEAN NULL,
    IsPropertyLiability BOOLEAN NULL,
    IsCancellation BOOLEAN NULL,
    IsNonAppearance BOOLEAN NULL,
    PublicLiabilityLevelOfCover VARCHAR(255) NULL,
    PublicLiabilityExcess DECIMAL(18,2) NULL,
    PublicLiabilityInsurancePremium DECIMAL(18,2) NULL,
    EmpoyerLiabilityLevelOfCover VARCHAR(255) NULL,
    EmpoyerLiabilityExcess DECIMAL(18,2) NULL,
    EmployerLiabilityInsurancePremium DECIMAL(18,2) NULL,
    CancellationSumInsured DECIMAL(18,2) NULL,
    CancellationPremium DECIMAL(18,2) NULL,
    NonAppearancePremium DECIMAL(18,2) NULL,
    AudioVisualLevelofCover DECIMAL(18,2) NULL,
    AudioVisualExcess DECIMAL(18,2) NULL,
    AudioVisualPremium DECIMAL(18,2) NULL,
    TemporaryStructureLevelofCover DECIMAL(18,2) NULL,
    TemporaryStructureExcess DECIMAL(18,2) NULL,
    TemporaryStructurePremium DECIMAL(18,2) NULL,
    FurnishingLevelofCover DECIMAL(18,2) NULL,
    FurnishingExcess DECIMAL(18,2) NULL,
    FurnishingPremium DECIMAL(18,2) NULL,
    MiscellaneousLevelofCover DECIMAL(18,2) NULL,
    MiscellaneousExcess DECIMAL(18,2) NULL,
    MiscellaneousPremium DECIMAL(18,2) NULL,
    BasicCashLevelofCover DECIMAL(18,2) NULL,
    BasicCashExcess DECIMAL(18,2) NULL,
    BasicCashPremium DECIMAL(18,2) NULL,
    AdditionalCashLevelofCover DECIMAL(18,2) NULL,
    AdditionalCashExcess DECIMAL(18,2) NULL,
    AdditionalCashPremium DECIMAL(18,2) NULL,
    TotalPropertyPremium DECIMAL(18,2) NULL,
    TotalInsurancePremium DECIMAL(18,2) NULL,
    PremiumTax DECIMAL(18,2) NULL,
    TotalPayableInsurance DECIMAL(18,2) NULL,
    IsSubjectTo BOOLEAN NULL,
    IsUnderWriterRefer BOOLEAN NULL,
    IsCurrent BOOLEAN NULL,
    IsActive BOOLEAN NULL,
    CoverGroupId INT NULL,
    TotalPropertySumInsuredValue DECIMAL(18,2) NULL,
    IssuedFrom VARCHAR(255) NULL,
    UNIQUE KEY (QuotationNo)
);

CREATE TABLE IF NOT EXISTS GeneralQuestion (
    GeneralQuestionId INT AUTO_INCREMENT PRIMARY KEY,
    QuotationId INT NULL,
    UserType VARCHAR(255) NULL,
    AdvertisingLinkId INT NULL,
    AffiliateCode VARCHAR(255) NULL,
    InsuredCompany VARCHAR(255) NULL,
    InsuredAddress1 VARCHAR(255) NULL,
    InsuredAddress2 VARCHAR(255) NULL,
    InsuredAddress3 VARCHAR(255) NULL,
    InsuredCity VARCHAR(255) NULL,
    InsuredCounty VARCHAR(255) NULL,
    InsuredPostcode VARCHAR(255) NULL,
    InsuredCountryId INT NULL,
    FirstName VARCHAR(255) NULL,
    LastName VARCHAR(255) NULL,
    Telephone VARCHAR(255) NULL,
    Email VARCHAR(255) NULL,
    OtherField VARCHAR(255) NULL
);

CREATE TABLE IF NOT EXISTS EventQuestion (
    EventQuestionId INT AUTO_INCREMENT PRIMARY KEY,
    QuotationId INT NULL,
    EventTypeId INT NULL,
    EventTypeOther VARCHAR(255) NULL,
    EventName VARCHAR(255) NULL,
    VenueFromDate DATETIME NULL,
    VenueToDate DATETIME NULL,
    EventFromDate DATETIME NULL,
    EventToDate DATETIME NULL,
    VenueName VARCHAR(255) NULL,
    VenueAddress1 VARCHAR(255) NULL,
    VenueAddress2 VARCHAR(255) NULL,
    VenueAddress3 VARCHAR(255) NULL,
    VenueCity VARCHAR(255) NULL,
    VenueCounty VARCHAR(255) NULL,
    VenuePostcode VARCHAR(255) NULL,
    VenueCountryId INT NULL,
    IsIndoorType BOOLEAN NULL,
    IsOutDoorType BOOLEAN NULL,
    IsTemporaryStructure BOOLEAN NULL
);


-- Saved by spSaveHoleInOneDetails
CREATE TABLE IF NOT EXISTS HoleInOneQuestion (
    HoleInOneQuestionId INT AUTO_INCREMENT PRIMARY KEY,
    QuotationId INT NULL,
    NoOfRound INT NULL,
    NoOfPlayers INT NULL,
    NoOfAmateurs INT NULL,
    NoOfClub INT NULL,
    NoOfTour INT NULL,
    MainHoleNumber INT NULL,
    MainHoleLength INT NULL,
    MainHolePrizeValue VARCHAR(255) NULL,
    MainHolePrizeDescription VARCHAR(255) NULL
);

-- Saved by spSaveEntryDetails
CREATE TABLE IF NOT EXISTS EntryQuestion (
    EntryQuestionId INT AUTO_INCREMENT PRIMARY KEY,
    QuotationId INT NULL,
    PrizeAmount DECIMAL(18,2) NULL,
    Aggregate DECIMAL(18,2) NULL,
    InsurancePremium DECIMAL(18,2) NULL,
    PolicyFeeAmount DECIMAL(18,2) NULL,
    InsurancePremiumtax DECIMAL(18,2) NULL,
    CommissionRate DECIMAL(18,2) NULL,
    CommissionValue DECIMAL(18,2) NULL,
    TotalDuetoFENNORO DECIMAL(18,2) NULL
);

-- Saved by spSavePublicLiabilityDetails
CREATE TABLE IF NOT EXISTS PublicLiabilityQuestion (
    PublicLiabilityQuestionId INT AUTO_INCREMENT PRIMARY KEY,
    QuotationId INT NULL,
    LiabilityLevelId INT NULL,
    PublicLiabilitySumInsured VARCHAR(255) NULL,
    AttendanceId INT NULL,
    chkPublicLiablityYes BOOLEAN NULL,
    AttendanceValue INT NULL,
    IsPublicLiabilityBouncyCastle BOOLEAN NULL,
    IsPublicLiabilityFairground BOOLEAN NULL,
    IsPublicLiabilityMotorisedActivities BOOLEAN NULL,
    IsPublicLiabilityMotorisedActivitiesStatic BOOLEAN NULL,
    IsTemporarySeating BOOLEAN NULL,
    TemporarySeatingCapacity INT NULL,
    IsTemporarySeatingSurveyor BOOLEAN NULL,
    PublicLiabilitySuppliersPL INT NULL,
    IsCelebrities BOOLEAN NULL,
    CelebritiesInformation VARCHAR(255) NULL,
    IsYourStandGreaterThan40 BOOLEAN NULL,
    IsYouStallAreaGreaterThan20 BOOLEAN NULL,
    IsFirerAttendedEventLastTwoYear BOOLEAN NULL,
    IsFirerAttendedPublicFireworkDisplaySafetyCourse BOOLEAN NULL,
    IsFirerMadeClaim BOOLEAN NULL,
    ClaimExplanation VARCHAR(255) NULL,
    IsDTIRegulation BOOLEAN NULL,
    IsCategoryFirework BOOLEAN NULL,
    IsRiskAssessmentFirework BOOLEAN NULL,
    IsRiskAssessmentProduced BOOLEAN NULL,
    IsFirstAidProvided BOOLEAN NULL,
    IsThirdPartyFirework BOOLEAN NULL,
    HasOwnInsurance BOOLEAN NULL
);

-- Saved by spSaveEmployerLiabilityDetails
CREATE TABLE IF NOT EXISTS EmployerLiabilityQuestion (
    EmployerLiabilityQuestionId INT AUTO_INCREMENT PRIMARY KEY,
    QuotationId INT NULL,
    LiabilityLevelId INT NULL,
    SumInsured VARCHAR(255) NULL,
    NumberOfEmployee INT NULL,
    NumberOfPaidEmployee INT NULL
);

-- Saved by spSaveAdditionalEventDetails
CREATE TABLE IF NOT EXISTS FireworkAdditionalEventQuestion (
    FireworkAdditionalEventQuestionId INT AUTO_INCREMENT PRIMARY KEY,
    QuotationId INT NULL,
    DdlThirdPartyFirewall INT NULL,
    IsPublicLiabilityInsurance BOOLEAN NULL,
    FireworkCompanyName VARCHAR(255) NULL,
    InsurancIndemnityLimit VARCHAR(255) NULL,
    IsDisplayLast2Years BOOLEAN NULL,
    IsPubliLast5Years BOOLEAN NULL,
    IsFireClaim BOOLEAN NULL,
    IsHSEAgreed BOOLEAN NULL,
    IsFireworkCategory3 BOOLEAN NULL,
    IsSafetyStandard BOOLEAN NULL,
    IsRiskAssessment BOOLEAN NULL,
    IsBouncyCastles BOOLEAN NULL,
    IsFairground BOOLEAN NULL,
    IsMotorised BOOLEAN NULL,
    IsMotorisedStaticActivity BOOLEAN NULL,
    IsGrandstands BOOLEAN NULL,
    SeatingCapacity VARCHAR(255) NULL,
    IsInspected BOOLEAN NULL,
    Is3rdPartySuppliers INT NULL,
    IsUnknownEvent BOOLEAN NULL,
    IsCelebrityEvent BOOLEAN NULL,
    TxtPeriod VARCHAR(255) NULL,
    IsBonfireEvent BOOLEAN NULL
);

-- Saved by spSaveCancellationDetails
CREATE TABLE IF NOT EXISTS CancellationQuestion (
    CancellationQuestionId INT AUTO_INCREMENT PRIMARY KEY,
    QuotationId INT NULL,
    SumInsured VARCHAR(255) NULL,
    BasisForCancellation VARCHAR(255) NULL,
    Question53a BOOLEAN NULL,
    Question53b BOOLEAN NULL,
    Question53c BOOLEAN NULL,
    Question53d BOOLEAN NULL,
    Question53e BOOLEAN NULL,
    CostAndExpenses VARCHAR(255) NULL,
    Profit VARCHAR(255) NULL,
    IsInsuringRevenue BOOLEAN NULL,
    Question54 BOOLEAN NULL,
    IsVenueFlooded BOOLEAN NULL,
    FloodDescription VARCHAR(255) NULL,
    chkCancellationYes BOOLEAN NULL
);

-- Saved by spSavePropertyLiabilityDetails
CREATE TABLE IF NOT EXISTS PropertyQuestion (
    PropertyQuestionId INT AUTO_INCREMENT PRIMARY KEY,
    QuotationId INT NULL,
    AudioVisualAggregate DECIMAL(18,2) NULL,
    AudioVisualSingleArticleLimit DECIMAL(18,2) NULL,
    AudioVisualDescription VARCHAR(255) NULL,
    TemporaryStructure DECIMAL(18,2) NULL,
    TemporaryStructureSingleArticleLimit DECIMAL(18,2) NULL,
    TemporaryStructureDescription VARCHAR(255) NULL,
    Furnishing DECIMAL(18,2) NULL,
    FurnishingSingleArticleLimit DECIMAL(18,2) NULL,
    FurnishingDescription VARCHAR(255) NULL,
    MiscillaneousProperty DECIMAL(18,2) NULL,
    MiscillaneousSingleArticleLimit DECIMAL(18,2) NULL,
    MiscillaneousDescription VARCHAR(255) NULL,
    IsBasicCashValue BOOLEAN NULL,
    BasicCashValue DECIMAL(18,2) NULL,
    AdditionalCashValue DECIMAL(18,2) NULL,
    AdditionalCashDescription VARCHAR(255) NULL
);

-- Saved by spSaveLiabilitySummary
CREATE TABLE IF NOT EXISTS SummaryQuestion (
    SummaryQuestionId INT AUTO_INCREMENT PRIMARY KEY,
    QuotationId INT NULL,
    IsLossHistroy BOOLEAN NULL,
    ReasonForLoss VARCHAR(255) NULL,
    IsInsurerDeclination BOOLEAN NULL,
    InsurerDeclinationReasonForLoss VARCHAR(255) NULL,
    IsOffence BOOLEAN NULL,
    OffenceInformation VARCHAR(255) NULL,
    IsFutureLoss BOOLEAN NULL,
    FutureLossInformation VARCHAR(255) NULL,
    IsDeclaration BOOLEAN NULL
);


-- ==== end ====



-- ==== Country master (issue 3) ====


-- ==== end ====



-- ==== Event and liability masters, rating tables (issues 4 and 10) ====

-- Event types (spSaveEventTypeDetails) and events (the master path of spSaveEventDetails). A quote's
-- EventQuestion.EventTypeId names an EventList row.
CREATE TABLE IF NOT EXISTS EventType (
    EventTypeId INT AUTO_INCREMENT PRIMARY KEY,
    Type VARCHAR(255) NULL,
    Description VARCHAR(255) NULL,
    CreatedBy INT NULL,
    IsActive BOOLEAN NULL
);

CREATE TABLE IF NOT EXISTS EventList (
    EventListId INT AUTO_INCREMENT PRIMARY KEY,
    Name VARCHAR(255) NULL,
    Description VARCHAR(255) NULL,
    CreatedBy INT NULL,
    IsActive BOOLEAN NULL
);

-- Rating tables (event tables) and their cover groups; nothing in the library saves them. CoverFlag:
-- 1 public and employer liability, 2 cancellation and non-appearance, 3 property, 4 prize (HNO).
CREATE TABLE IF NOT EXISTS RatingMatrix (
    RatingMatrixId INT AUTO_INCREMENT PRIMARY KEY,
    TableName VARCHAR(255) NULL,
    TableDescription VARCHAR(255) NULL
);

CREATE TABLE IF NOT EXISTS CoverGroup (
    CoverGroupId INT AUTO_INCREMENT PRIMARY KEY,
    RatingMatrixId INT NULL,
    CoverFlag INT NULL,
    GroupName VARCHAR(255) NULL,
    IsReferral BOOLEAN NOT NULL DEFAULT FALSE
);

-- Saved by spSaveEventTableMapping: per policy, each event's rating table and its group for each cover.
CREATE TABLE IF NOT EXISTS EventTableMapping (
    EventTableMappingId INT AUTO_INCREMENT PRIMARY KEY,
    RatingMatrixId INT NULL,
    PolicyMasterId INT NULL,
    EventListId INT NULL,
    PublicEmployerGroup INT NULL,
    CancellationGroup INT NULL,
    PropertyGroup INT NULL,
    PriceHNOGroup INT NULL,
    UNIQUE KEY (PolicyMasterId, EventListId)
);

-- Saved by spSaveSchemeEventMapping: the events a policy (scheme) offers.
CREATE TABLE IF NOT EXISTS SchemeEvent (
    SchemeEventId INT AUTO_INCREMENT PRIMARY KEY,
    PolicyMasterId INT NULL,
    EventListId INT NULL,
    UNIQUE KEY (PolicyMasterId, EventListId)
);

-- Attendance bands and liability levels (spCreate/spUpdate...).
CREATE TABLE IF NOT EXISTS Attendance (
    AttendanceId INT AUTO_INCREMENT PRIMARY KEY,
    Value VARCHAR(255) NULL,
    Description VARCHAR(255) NULL,
    IsActive BOOLEAN NULL,
    IsPublicLiability BOOLEAN NULL,
    IsEmployerLiability BOOLEAN NULL,
    CreatedBy INT NULL,
    LastEditedBy INT NULL
);

CREATE TABLE IF NOT EXISTS LiabilityLevel (
    LiabilityLevelId INT AUTO_INCREMENT PRIMARY KEY,
    Value VARCHAR(255) NULL,
    Description VARCHAR(255) NULL,
    IsActive BOOLEAN NULL,
    IsPublicLiability BOOLEAN NULL,
    IsEmployerLiability BOOLEAN NULL,
    CreatedBy INT NULL,
    LastEditedBy INT NULL
);

-- Saved by spSavePublicEmployerPremium; read by the public-liability rating. LiabilityTypeId: 1 public,
-- 2 employer.
CREATE TABLE IF NOT EXISTS LiabilityPremium (
    LiabilityPremiumId INT AUTO_INCREMENT PRIMARY KEY,
    PolicyMasterId INT NULL,
    CoverGroupId INT NULL,
    LiabilityTypeId INT NULL,
    LiabilityLevelId INT NULL,
    AttendanceId INT NULL,
    Premium DECIMAL(18,2) NULL,
    UNIQUE KEY (PolicyMasterId, CoverGroupId, LiabilityTypeId, LiabilityLevelId, AttendanceId)
);

-- Saved by spSaveSchemeAttendanceMapping and spSaveSchemeLiabilityLevelMapping.
CREATE TABLE IF NOT EXISTS SchemeAttendance (
    SchemeAttendanceId INT AUTO_INCREMENT PRIMARY KEY,
    PolicyMasterId INT NULL,
    AttendanceId INT NULL,
    UNIQUE KEY (PolicyMasterId, AttendanceId)
);

CREATE TABLE IF NOT EXISTS SchemeLiabilityLevel (
    SchemeLiabilityLevelId INT AUTO_INCREMENT PRIMARY KEY,
    PolicyMasterId INT NULL,
    LiabilityLevelId INT NULL,
    UNIQUE KEY (PolicyMasterId, LiabilityLevelId)
);

-- Rating tables that nothing in the library saves, each keyed by the cover group that
-- EventTableMapping gives an event under a policy. ItemId: the property item being rated.
CREATE TABLE IF NOT EXISTS PropertyRate (
    PropertyRateId INT AUTO_INCREMENT PRIMARY KEY,
    CoverGroupId INT NULL,
    ItemId INT NULL,
    Rate DECIMAL(18,4) NULL,
    Excess DECIMAL(18,2) NULL
);

-- CancellationType: the caller's cancellationTypeFlag; EventMonth 1 to 12.
CREATE TABLE IF NOT EXISTS CancellationRate (
    CancellationRateId INT AUTO_INCREMENT PRIMARY KEY,
    CoverGroupId INT NULL,
    CancellationType INT NULL,
    EventMonth INT NULL,
    Rate DECIMAL(18,4) NULL
);

CREATE TABLE IF NOT EXISTS NonAppearanceRate (
    NonAppearanceRateId INT AUTO_INCREMENT PRIMARY KEY,
    CoverGroupId INT NULL,
    NoOfPersons INT NULL,
    Rate DECIMAL(18,4) NULL
);

-- Prize (hole-in-one) rates by main hole length band (MinHoleLength to MaxHoleLength, in yards).
CREATE TABLE IF NOT EXISTS PrizeHNOLiability (
    PrizeHNOLiabilityId INT AUTO_INCREMENT PRIMARY KEY,
    CoverGroupId INT NULL,
    MinHoleLength INT NULL,
    MaxHoleLength INT NULL,
    RatingPerShot DECIMAL(18,4) NULL,
    MultipleForAmateurs DECIMAL(18,4) NULL,
    MultipleForClubProfessionals DECIMAL(18,4) NULL,
    MultipleForTourProfessionals DECIMAL(18,4) NULL
);

-- The cover sections a quote may take for an insured country and an event-location country.
CREATE TABLE IF NOT EXISTS AllowedCategory (
    AllowedCategoryId INT AUTO_INCREMENT PRIMARY KEY,
    InsuredCountryId INT NULL,
    EventLocationCountryId INT NULL,
    IsPublicLiability BOOLEAN NOT NULL DEFAULT FALSE,
    IsEmployerLiability BOOLEAN NOT NULL DEFAULT FALSE,
    IsPropertyLiability BOOLEAN NOT NULL DEFAULT FALSE,
    IsCancellation BOOLEAN NOT NULL DEFAULT FALSE,
    IsNonAppearance BOOLEAN NOT NULL DEFAULT FALSE,
    UNIQUE KEY (InsuredCountryId, EventLocationCountryId)
);

-- The online aggregate limit of a venue postcode and the aggregation online quotes have reached there.
CREATE TABLE IF NOT EXISTS PostCodeLimit (
    PostCodeLimitId INT AUTO_INCREMENT PRIMARY KEY,
    PostCode VARCHAR(255) NULL,
    OnlineAggregateLimit DECIMAL(18,2) NULL,
    CurrentOnlineAggregation DECIMAL(18,2) NULL,
    UNIQUE KEY (PostCode)
);

-- ==== end ====



-- ==== Master policies (issue 5) ====


-- ==== end ====



-- ==== Declarations: quotation assignment, hole-in-one, entries, support services, underwriter allocation (issue 6) ====


-- ==== end ====



-- ==== Web quote look-ups, saved answers, status (issue 8) ====


-- ==== end ====



-- ==== Web quote screens, sign orders, documents, e-mail record (issue 9) ====


-- ==== end ====


