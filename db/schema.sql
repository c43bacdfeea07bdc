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


-- ==== end ====



-- ==== Master policies (issue 5) ====


-- ==== end ====



-- ==== Declarations: quotation assignment, hole-in-one, entries, support services, underwriter allocation (issue 6) ====


-- ==== end ====



-- ==== Web quote look-ups, saved answers, status (issue 8) ====


-- ==== end ====



-- ==== Web quote screens, sign orders, documents, e-mail record (issue 9) ====

-- Set by spUpdateQuoteRejectionFlag; spUpdateUpgradeSignFlag sets the upgrade sign pack's cost and version
-- (its flag is IsUpgradeSignChecked).
ALTER TABLE Quotation ADD COLUMN IF NOT EXISTS IsRejected BOOLEAN NOT NULL DEFAULT FALSE;
ALTER TABLE Quotation ADD COLUMN IF NOT EXISTS SignCost DECIMAL(18,2) NULL;
ALTER TABLE Quotation ADD COLUMN IF NOT EXISTS SignPackageVersionId INT NULL;

-- The five ancillary-prize holes, set by spUpdateAdditionalQuestionsDetails. An unused hole holds 0.
ALTER TABLE HoleInOneQuestion
    ADD COLUMN IF NOT EXISTS HoleNumber1 INT NULL, ADD COLUMN IF NOT EXISTS HoleLength1 INT NULL,
    ADD COLUMN IF NOT EXISTS Hole1AncillaryPrizeId INT NULL, ADD COLUMN IF NOT EXISTS Hole1AncillaryPrizeValue VARCHAR(255) NULL,
    ADD COLUMN IF NOT EXISTS HoleNumber2 INT NULL, ADD COLUMN IF NOT EXISTS HoleLength2 INT NULL,
    ADD COLUMN IF NOT EXISTS Hole2AncillaryPrizeId INT NULL, ADD COLUMN IF NOT EXISTS Hole2AncillaryPrizeValue VARCHAR(255) NULL,
    ADD COLUMN IF NOT EXISTS HoleNumber3 INT NULL, ADD COLUMN IF NOT EXISTS HoleLength3 INT NULL,
    ADD COLUMN IF NOT EXISTS Hole3AncillaryPrizeId INT NULL, ADD COLUMN IF NOT EXISTS Hole3AncillaryPrizeValue VARCHAR(255) NULL,
    ADD COLUMN IF NOT EXISTS HoleNumber4 INT NULL, ADD COLUMN IF NOT EXISTS HoleLength4 INT NULL,
    ADD COLUMN IF NOT EXISTS Hole4AncillaryPrizeId INT NULL, ADD COLUMN IF NOT EXISTS Hole4AncillaryPrizeValue VARCHAR(255) NULL,
    ADD COLUMN IF NOT EXISTS HoleNumber5 INT NULL, ADD COLUMN IF NOT EXISTS HoleLength5 INT NULL,
    ADD COLUMN IF NOT EXISTS Hole5AncillaryPrizeId INT NULL, ADD COLUMN IF NOT EXISTS Hole5AncillaryPrizeValue VARCHAR(255) NULL;

-- Web users (registered outside this library): spGetUserGUIDFromEmailId finds a user's Guid by e-mail.
CREATE TABLE IF NOT EXISTS WebUser (
    UserId CHAR(36) PRIMARY KEY,
    Email VARCHAR(255) NOT NULL,
    KEY (Email)
);

-- The prizes an ancillary hole can carry (HoleInOneQuestion.HoleNAncillaryPrizeId); nothing in the library saves them.
CREATE TABLE IF NOT EXISTS AncillaryPrize (
    AncillaryPrizeId INT AUTO_INCREMENT PRIMARY KEY,
    AncillaryPrizeDescription VARCHAR(255) NOT NULL,
    IsActive BOOLEAN NOT NULL DEFAULT TRUE
);

-- Saved by spSignDeliveryDetails, updated by spUpdateSignDeliveryDetails: where a quotation's signs go.
-- OtherCountry holds the country id from the first save, the other country's name from the update.
CREATE TABLE IF NOT EXISTS SignDelivery (
    SignDeliveryId INT AUTO_INCREMENT PRIMARY KEY,
    QuotationId INT NULL,
    ComapnyName VARCHAR(255) NULL,
    Address1 VARCHAR(255) NULL,
    Address2 VARCHAR(255) NULL,
    Address3 VARCHAR(255) NULL,
    City VARCHAR(255) NULL,
    Country VARCHAR(255) NULL,
    PostCode VARCHAR(255) NULL,
    OtherCountry VARCHAR(255) NULL,
    InsuredBusinessTypes INT NULL,
    InsuredFSAStatus INT NULL,
    ContactName VARCHAR(255) NULL,
    ContactTelephone VARCHAR(255) NULL,
    IsSignOrderCompleted BOOLEAN NOT NULL DEFAULT FALSE,
    KEY (QuotationId)
);

-- Saved by spSaveUpgradeSignOrder, updated by spUpdateUpgradeSignOrder: the upgraded sign pack's wording and sponsor.
CREATE TABLE IF NOT EXISTS UpgradeSignOrder (
    UpgradeSignOrderId INT AUTO_INCREMENT PRIMARY KEY,
    QuotationId INT NULL,
    PrizeDescription VARCHAR(255) NULL,
    SponsorsName VARCHAR(255) NULL,
    SponsorsImagePath VARCHAR(255) NULL,
    SponsorsLogoFileName VARCHAR(255) NULL,
    SponsorsImageFileName VARCHAR(255) NULL,
    IsUpgradeSignPack BOOLEAN NULL,
    CreatedDate DATETIME NULL,
    KEY (QuotationId)
);

-- The documents (wordings, terms) sent with a quote, by policy, insured country and venue country; a NULL key
-- column applies to every value. Nothing in the library saves them.
CREATE TABLE IF NOT EXISTS DocumentLibrary (
    DocumentLibraryId INT AUTO_INCREMENT PRIMARY KEY,
    PolicyMasterId INT NULL,
    InsuredCountryId INT NULL,
    VenueCountryId INT NULL,
    DocumentName VARCHAR(255) NOT NULL,
    DocumentPath VARCHAR(255) NOT NULL
);

-- Saved by spSaveSendEmailDetails: one row per e-mail sent about a quotation.
CREATE TABLE IF NOT EXISTS OutboundEmail (
    OutboundEmailId INT AUTO_INCREMENT PRIMARY KEY,
    QuotationId INT NULL,
    FirstName VARCHAR(255) NULL,
    LastName VARCHAR(255) NULL,
    EmailTo VARCHAR(255) NULL,
    EventDate DATETIME NULL,
    EmailFrom VARCHAR(255) NULL,
    EmailSubject VARCHAR(255) NULL,
    EmailCC VARCHAR(255) NULL,
    KEY (QuotationId)
);

-- ==== end ====


