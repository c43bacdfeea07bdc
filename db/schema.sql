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

-- ==== Quotation and its answers ====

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

-- Flags that the underwriter, referral, offline-payment and cancel saves set on a quotation
ALTER TABLE Quotation ADD COLUMN IF NOT EXISTS AllowSAExceedLimit BOOLEAN NULL;
ALTER TABLE Quotation ADD COLUMN IF NOT EXISTS IsReferred BOOLEAN NULL;
ALTER TABLE Quotation ADD COLUMN IF NOT EXISTS IsOfflinePayment BOOLEAN NULL;
ALTER TABLE Quotation ADD COLUMN IF NOT EXISTS IsOfflineUpgradePayment BOOLEAN NULL;
ALTER TABLE Quotation ADD COLUMN IF NOT EXISTS ApprovedUnderwriter VARCHAR(255) NULL;
ALTER TABLE Quotation ADD COLUMN IF NOT EXISTS IsUpgradeSignChecked BOOLEAN NULL;
ALTER TABLE Quotation ADD COLUMN IF NOT EXISTS IsCancelQuote BOOLEAN NOT NULL DEFAULT FALSE;
-- The sign order's cancel checkbox (spSaveCancelCheckboxValue)
ALTER TABLE Quotation ADD COLUMN IF NOT EXISTS IsCancel BOOLEAN NULL;
-- Set when the quotation's policy is bought; read as OUT @IsPolicyPurchased
ALTER TABLE Quotation ADD COLUMN IF NOT EXISTS IsPolicyPurchased BOOLEAN NOT NULL DEFAULT FALSE;

-- Saved by spSaveNonAppearanceDetails: the key persons of a non-appearance cover
CREATE TABLE IF NOT EXISTS NonAppearanceQuestion (
    NonAppearanceId INT AUTO_INCREMENT PRIMARY KEY,
    QuotationId INT NULL,
    PersonName VARCHAR(255) NULL,
    Description VARCHAR(255) NULL
);

-- Saved by spSaveUnderwriterReferrals: why a quotation was referred to an underwriter
CREATE TABLE IF NOT EXISTS UnderwriterReferral (
    UnderwriterReferralId INT AUTO_INCREMENT PRIMARY KEY,
    QuotationId INT NULL,
    ReferralReason TEXT NULL
);

-- Saved by spSaveSpecialConditions: the special conditions attached to a quotation
CREATE TABLE IF NOT EXISTS QuotationSpecialCondition (
    QuotationSpecialConditionId INT AUTO_INCREMENT PRIMARY KEY,
    QuotationId INT NULL,
    SpecialConditionId INT NULL,
    SpecialConditionDescription TEXT NULL
);

-- ==== Country master ====

-- Countries, saved by spSaveCountryDetails. IsInsuredCountry / IsEventLocationCountry make up the
-- insured and event-location country lists; Currency is the code that ChangeExchangeRate matches.
CREATE TABLE IF NOT EXISTS Country (
    CountryId INT AUTO_INCREMENT PRIMARY KEY,
    CountryName VARCHAR(255) NULL,
    CountryCode VARCHAR(255) NULL,
    Currency VARCHAR(255) NULL,
    CurrencyId INT NULL,
    ExchangeRate DECIMAL(18,4) NULL,
    TaxRate DECIMAL(18,4) NULL,
    IsInsuredCountry BOOLEAN NOT NULL DEFAULT FALSE,
    IsEventLocationCountry BOOLEAN NOT NULL DEFAULT FALSE,
    IsActive BOOLEAN NOT NULL DEFAULT TRUE,
    CreatedBy INT NULL
);

-- Currencies listed by spPopulateCurrency (nothing in the library saves them).
CREATE TABLE IF NOT EXISTS Currency (
    CurrencyId INT AUTO_INCREMENT PRIMARY KEY,
    Currency VARCHAR(255) NOT NULL
);

-- Venues, saved by spCreateVenueDetails (or started from a code alone by spCreateVenueCodeDetails).
CREATE TABLE IF NOT EXISTS Venue (
    VenueId INT AUTO_INCREMENT PRIMARY KEY,
    CountryId INT NULL,
    VenueName VARCHAR(255) NULL,
    Address1 VARCHAR(255) NULL,
    Address2 VARCHAR(255) NULL,
    Address3 VARCHAR(255) NULL,
    City VARCHAR(255) NULL,
    County VARCHAR(255) NULL,
    PostCode VARCHAR(255) NULL,
    VenueContact VARCHAR(255) NULL,
    IsActive BOOLEAN NOT NULL DEFAULT TRUE,
    VenueCode INT NULL
);

-- Invoice companies, saved by spCreateInvoiceCompanyDetails.
CREATE TABLE IF NOT EXISTS InvoiceCompany (
    InvoiceId INT AUTO_INCREMENT PRIMARY KEY,
    CountryId INT NULL,
    SuperOfficeNumber INT NULL,
    Name VARCHAR(255) NULL,
    Address1 VARCHAR(255) NULL,
    Address2 VARCHAR(255) NULL,
    Address3 VARCHAR(255) NULL,
    City VARCHAR(255) NULL,
    County VARCHAR(255) NULL,
    PostCode VARCHAR(255) NULL,
    IsActive BOOLEAN NOT NULL DEFAULT TRUE
);

-- The countries of each policy's scheme (PolicyMasterId of the master policy), saved by
-- spSaveSchemeCountryMapping.
CREATE TABLE IF NOT EXISTS SchemeCountryMapping (
    SchemeCountryMappingId INT AUTO_INCREMENT PRIMARY KEY,
    PolicyMasterId INT NOT NULL,
    CountryId INT NOT NULL,
    UNIQUE KEY (PolicyMasterId, CountryId)
);

-- The rating matrix (rating table) that each country uses under a policy, saved by
-- spSaveCountryRatingMapping.
CREATE TABLE IF NOT EXISTS CountryRatingMapping (
    CountryRatingMappingId INT AUTO_INCREMENT PRIMARY KEY,
    PolicyMasterId INT NOT NULL,
    CountryId INT NOT NULL,
    RatingMatrixId INT NULL,
    UNIQUE KEY (PolicyMasterId, CountryId)
);

-- ==== Event and liability masters, rating tables ====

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

-- Saved by spSaveEventTableMapping: per policy and rating table, each event's group for each cover.
CREATE TABLE IF NOT EXISTS EventTableMapping (
    EventTableMappingId INT AUTO_INCREMENT PRIMARY KEY,
    RatingMatrixId INT NULL,
    PolicyMasterId INT NULL,
    EventListId INT NULL,
    PublicEmployerGroup INT NULL,
    CancellationGroup INT NULL,
    PropertyGroup INT NULL,
    PriceHNOGroup INT NULL,
    UNIQUE KEY PolicyRatingEvent (PolicyMasterId, RatingMatrixId, EventListId)
);
-- A database made when the key was (PolicyMasterId, EventListId) gets the new key in place.
ALTER TABLE EventTableMapping DROP INDEX IF EXISTS PolicyMasterId,
    ADD UNIQUE KEY IF NOT EXISTS PolicyRatingEvent (PolicyMasterId, RatingMatrixId, EventListId);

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

-- ==== Master policies ====

-- Saved by spCreateMasterPolicyDetails, spCreateMasterPolicyDetailsForWeb and spCopyMasterPolicyDetails
CREATE TABLE IF NOT EXISTS MasterPolicy (
    MasterPolicyId INT AUTO_INCREMENT PRIMARY KEY,
    CertificateNo VARCHAR(255) NULL,
    SOBTypeId INT NULL,
    SOBBrokerId INT NULL,
    SOBContactId INT NULL,
    SOBForeignBrokerId INT NULL,
    ReassuranceTypeId INT NULL,
    PolicyTypeId INT NULL,
    RenewalTypeId INT NULL,
    InvoiceMethodId INT NULL,
    InvoiceCompanyId INT NULL,
    IntroducerId INT NULL,
    InvoiceBrokerId INT NULL,
    InvoiceIntroducerId INT NULL,
    InvoiceAssuredId INT NULL,
    StartDate DATETIME NULL,
    EndDate DATETIME NULL,
    TotalSumInsured DECIMAL(18,2) NULL,
    CancellationAmount DECIMAL(18,2) NULL,
    NonAppearanceAmount DECIMAL(18,2) NULL,
    AllRisksAmount DECIMAL(18,2) NULL,
    PublicLiabilityAmount DECIMAL(18,2) NULL,
    EmployersLiabilityAmount DECIMAL(18,2) NULL,
    ContractBonusAmount DECIMAL(18,2) NULL,
    ConsultantId INT NULL,
    DivisionId INT NULL,
    UMR VARCHAR(255) NULL,
    ClassOfBusinessId INT NULL,
    BusinessStreamId INT NULL,
    RenewedAnnual BOOLEAN NULL,
    PrizeAmount DECIMAL(18,2) NULL,
    CoverholderID INT NULL,
    PromoCode VARCHAR(255) NULL,
    ApplicationSourceId INT NULL,
    GCLID VARCHAR(255) NULL,
    AdvertiseLinkId INT NULL,
    MarketingCampaignKeywords VARCHAR(255) NULL,
    NonRenewalID INT NULL,
    SurplusLinesLicence VARCHAR(255) NULL,
    PolicyBasisId INT NULL,
    GeneralQuestion TEXT NULL,
    QuotationId INT NULL
);

-- Policy-form look-ups; nothing in the library saves them
CREATE TABLE IF NOT EXISTS AdvertiseLink (
    AdvertiseLinkId INT AUTO_INCREMENT PRIMARY KEY,
    AdvertiseLinkName VARCHAR(255) NOT NULL
);

CREATE TABLE IF NOT EXISTS NonRenewalReason (
    NonRenewalID INT AUTO_INCREMENT PRIMARY KEY,
    NonRenewalReason VARCHAR(255) NOT NULL,
    IsActive BOOLEAN NOT NULL DEFAULT TRUE
);

CREATE TABLE IF NOT EXISTS ApplicationSource (
    ApplicationSourceId INT AUTO_INCREMENT PRIMARY KEY,
    ApplicationSourceName VARCHAR(255) NOT NULL,
    IsActive BOOLEAN NOT NULL DEFAULT TRUE
);

CREATE TABLE IF NOT EXISTS CoverHolder (
    CoverholderID INT AUTO_INCREMENT PRIMARY KEY,
    CoverholderName VARCHAR(255) NOT NULL,
    IsActive BOOLEAN NOT NULL DEFAULT TRUE
);

CREATE TABLE IF NOT EXISTS ClassOfBusiness (
    ClassOfBusinessId INT AUTO_INCREMENT PRIMARY KEY,
    ClassOfBusinessName VARCHAR(255) NOT NULL,
    IsActive BOOLEAN NOT NULL DEFAULT TRUE
);

CREATE TABLE IF NOT EXISTS Consultant (
    ConsultantId INT AUTO_INCREMENT PRIMARY KEY,
    ConsultantName VARCHAR(255) NOT NULL
);

-- ==== Declarations: quotation assignment, hole-in-one, entries, support services, underwriter allocation ====

-- Who a quotation is assigned (referred) to: AssignedTo holds the user's Guid.
ALTER TABLE Quotation ADD COLUMN IF NOT EXISTS AssignedUserName VARCHAR(255) NULL;
ALTER TABLE Quotation ADD COLUMN IF NOT EXISTS RefferedDate DATETIME NULL;

-- Declarations are made outside this library; an entry of a web quote belongs to the declaration of
-- its quotation.
CREATE TABLE IF NOT EXISTS Declaration (
    DeclarationId INT AUTO_INCREMENT PRIMARY KEY,
    QuotationId INT NULL
);

CREATE TABLE IF NOT EXISTS HoleInOneDetails (
    HoleInOneDetailsId INT AUTO_INCREMENT PRIMARY KEY,
    DeclarationId INT NULL,
    NoOfPlayers INT NULL,
    NoOfRound INT NULL,
    NoOfAmateurs INT NULL,
    NoOfClub INT NULL,
    NoOfTour INT NULL,
    FirstTeeTime VARCHAR(255) NULL,
    MainHoleNumber INT NULL,
    MainHoleLength INT NULL,
    MainHolePrizeValue VARCHAR(255) NULL,
    MainHolePrizeDescription VARCHAR(255) NULL,
    SecondHoleNumber INT NULL,
    SecondHoleLength INT NULL,
    SecondPrizeValue VARCHAR(255) NULL,
    SecondPrizeDescription VARCHAR(255) NULL,
    Hole1HoleNumber INT NULL,
    Hole1HoleLenght INT NULL,
    Hole1PrizeValue VARCHAR(255) NULL,
    Hole1AncillaryPrizeId INT NULL,
    Hole2HoleNumber INT NULL,
    Hole2HoleLenght INT NULL,
    Hole2PrizeValue VARCHAR(255) NULL,
    Hole2AncillaryPrizeId INT NULL,
    Hole3HoleNumber INT NULL,
    Hole3HoleLenght INT NULL,
    Hole3PrizeValue VARCHAR(255) NULL,
    Hole3AncillaryPrizeId INT NULL,
    Hole4HoleNumber INT NULL,
    Hole4HoleLenght INT NULL,
    Hole4PrizeValue VARCHAR(255) NULL,
    Hole4AncillaryPrizeId INT NULL,
    Hole5HoleNumber INT NULL,
    Hole5HoleLenght INT NULL,
    Hole5PrizeValue VARCHAR(255) NULL,
    Hole5AncillaryPrizeId INT NULL,
    SignRequired CHAR(1) NULL,
    SignPackageVersionId INT NULL,
    LogoPath VARCHAR(255) NULL,
    InvoiceBrokerId INT NULL,
    InvoiceAssuredId INT NULL,
    InvoiceVenueId INT NULL,
    SignOrdered CHAR(1) NULL,
    SignOrderDate DATETIME NULL,
    AHNODate DATETIME NULL
);

CREATE TABLE IF NOT EXISTS SupportServices (
    SupportServicesId INT AUTO_INCREMENT PRIMARY KEY,
    DeclarationId INT NULL,
    EnvelopeRequired CHAR(1) NULL,
    EnvelopeDeliveryAdderss VARCHAR(255) NULL,
    EnvelopeSendByDate DATETIME NULL,
    EnvelopeSent BOOLEAN NULL,
    EnvelopeSentDate DATETIME NULL,
    EquipmentRequired BOOLEAN NULL,
    EquipmentType INT NULL,
    EquipmentDeliveryAddress VARCHAR(255) NULL,
    EquipmentSendByDate DATETIME NULL,
    EquipmentSent BOOLEAN NULL,
    EquipmentSentDate DATETIME NULL,
    EquipmentCollectionDate DATETIME NULL,
    WitnessRequired BOOLEAN NULL,
    WitnessType INT NULL,
    WitnessDuty INT NULL,
    WitnessDetails VARCHAR(255) NULL,
    WitnessBooked BOOLEAN NULL,
    CallTime DATETIME NULL,
    InvoiceBrokerId INT NULL,
    InvoiceAssuredId INT NULL,
    InvoiceVenueId INT NULL,
    EquipmentInvoiceBrokerId INT NULL,
    EquipmentInvoiceAssuredId INT NULL,
    EquipmentInvoiceVenueId INT NULL,
    WitnessInvoiceBrokerId INT NULL,
    WitnessInvoiceAssuredId INT NULL,
    WitnessInvoiceVenueId INT NULL,
    SignRequired CHAR(1) NULL,
    SignPackageVersionId INT NULL,
    LogoPath VARCHAR(255) NULL,
    SignBrokerId INT NULL,
    SignAssuredId INT NULL,
    SignVenueId INT NULL,
    SignOrdered CHAR(1) NULL,
    SignOrderDate DATETIME NULL,
    AHNODate DATETIME NULL,
    ContactBrokerId INT NULL,
    ContactAssuredId INT NULL,
    ContactVenueId INT NULL,
    WitnessBrokerId INT NULL,
    WitnessAssuredId INT NULL,
    WitnessVenueId INT NULL,
    SponsorName VARCHAR(255) NULL
);

CREATE TABLE IF NOT EXISTS Entry (
    EntryId INT AUTO_INCREMENT PRIMARY KEY,
    DeclarationId INT NULL,
    CreationDate DATETIME NULL,
    EntryTypeId INT NULL,
    CountryId INT NULL,
    ExchangeRate DOUBLE NULL,
    EarntPremiumMonths INT NULL,
    Premium DECIMAL(18,2) NULL,
    Settled BOOLEAN NULL,
    TaxRate DECIMAL(18,2) NULL,
    TaxAmount DECIMAL(18,2) NULL,
    chkTaxDuetoUW BOOLEAN NULL,
    TaxAmountDuetoUW DECIMAL(18,2) NULL,
    TaxAmountDue DECIMAL(18,2) NULL,
    PolicyFeeId INT NULL,
    PolicyFeeAmount DECIMAL(18,2) NULL,
    CommissionRate DECIMAL(18,2) NULL,
    CommissionAmount DECIMAL(18,2) NULL,
    AdditionalPaymentId INT NULL,
    AdditionalPaymentAmount DECIMAL(18,2) NULL,
    TotalDuetoFENNORO DECIMAL(18,2) NULL,
    PaymentDueDate DATETIME NULL,
    PremiumPaymentWarrenty BOOLEAN NULL,
    CancellationAmount DECIMAL(18,2) NULL,
    AllRisksAmount DECIMAL(18,2) NULL,
    TerrorismAmount DECIMAL(18,2) NULL,
    PublicLiabilityAmount DECIMAL(18,2) NULL,
    EmployersLiabilityAmount DECIMAL(18,2) NULL,
    NationalMourning DECIMAL(18,2) NULL,
    CommunicableDiseases DECIMAL(18,2) NULL,
    Aggregate DECIMAL(18,2) NULL,
    NonAppearanceAmount DECIMAL(18,2) NULL,
    ContractBonusAmount DECIMAL(18,2) NULL,
    Cyber DECIMAL(18,2) NULL,
    Revision DECIMAL(18,2) NULL,
    PropertyAmount DECIMAL(18,2) NULL,
    QuotationDate DATETIME NULL,
    OrderDate DATETIME NULL,
    ConfirmationOrderDate DATETIME NULL,
    PolicyIssueDate DATETIME NULL,
    CurrencyId INT NULL,
    TransactionCurrencyId INT NULL,
    USDExchangeRate DOUBLE NULL,
    TaxOnInsurersRate DECIMAL(18,2) NULL,
    TaxOnInsurersAmount DECIMAL(18,2) NULL,
    TaxOnInsurersUW BOOLEAN NULL,
    TaxOnInsurersUWAmount DECIMAL(18,2) NULL,
    TotalInsuranceDue DECIMAL(18,2) NULL,
    CancellationId INT NULL,
    CancelledDate DATETIME NULL,
    WindAmount DECIMAL(18,2) NULL,
    EarthquakeAmount DECIMAL(18,2) NULL,
    NCBRAmount DECIMAL(18,2) NULL,
    PrizeAmount DECIMAL(18,2) NULL,
    AssetProtectionAmount DECIMAL(18,2) NULL,
    RiskCodeId INT NULL,
    Comments TEXT NULL,
    InstalmentNumber VARCHAR(255) NULL,
    UserId INT NULL,
    SignPackageVersionId INT NULL,
    SignCost DECIMAL(18,2) NULL,
    ProductCodeId INT NULL,
    LloydRiskCodeId INT NULL,
    CurrentEntryId INT NULL,
    TransactionTypeId INT NULL,
    EURExchangeRate DECIMAL(18,6) NULL,
    TotalGWP DECIMAL(18,2) NULL,
    ExcessDeductible DECIMAL(18,2) NULL,
    ExcessDedBasisId INT NULL,
    AHOnePerson DECIMAL(18,2) NULL,
    AHDealth DECIMAL(18,2) NULL,
    AHPTDBenefit DECIMAL(18,2) NULL,
    AHTTDBenefit DECIMAL(18,2) NULL,
    AHMEBenefit DECIMAL(18,2) NULL,
    APRAProductTypeId INT NULL,
    SACoverTypeIdLevel1 INT NULL,
    SACoverTypeIdLevel2 INT NULL,
    SACoverTypeIdLevel3 INT NULL,
    IntroducerRate DECIMAL(18,2) NULL,
    IntroducerAmount DECIMAL(18,2) NULL,
    Wildfire DECIMAL(18,2) NULL,
    RiotCivilCommotion DECIMAL(18,2) NULL,
    PoliticalViolence DECIMAL(18,2) NULL,
    IsFromCreditDebitCancel BOOLEAN NULL,
    KEY (DeclarationId)
);
-- A database made when SignCost was INT gets the decimal column in place.
ALTER TABLE Entry MODIFY COLUMN SignCost DECIMAL(18,2) NULL;

-- Risk types, underwriter references (the underwriters' lines on a declaration, per risk type) and
-- claim entries are kept outside this library.
CREATE TABLE IF NOT EXISTS RiskType (
    RiskTypeId INT AUTO_INCREMENT PRIMARY KEY,
    RiskType VARCHAR(255) NOT NULL,
    IsActive BOOLEAN NOT NULL DEFAULT TRUE
);

CREATE TABLE IF NOT EXISTS UnderwriterReference (
    UnderwriterReferenceId INT AUTO_INCREMENT PRIMARY KEY,
    UnderwriterReference VARCHAR(255) NOT NULL,
    UnderwriterId INT NULL,
    RiskTypeId INT NULL,
    DeclarationId INT NULL,
    RiskPercentage DECIMAL(18,2) NULL
);

CREATE TABLE IF NOT EXISTS UnderwriterAllocation (
    UnderwriterAllocationId INT AUTO_INCREMENT PRIMARY KEY,
    UnderwriterReferenceId INT NULL,
    EntryId INT NULL,
    RiskType INT NULL,
    RiskPercentage DECIMAL(18,2) NULL,
    UnderwriterPremium DECIMAL(18,2) NULL,
    WSRCommission DECIMAL(18,2) NULL,
    ServiceCompanyCommission DECIMAL(18,2) NULL,
    PC BOOLEAN NULL,
    ReferredToUnderwriters BOOLEAN NULL,
    UnderwriterId INT NULL,
    KEY (EntryId)
);

CREATE TABLE IF NOT EXISTS ClaimEntry (
    ClaimEntryId INT AUTO_INCREMENT PRIMARY KEY,
    ClaimId INT NULL
);

CREATE TABLE IF NOT EXISTS ClaimEntryUnderwriterAllocation (
    ClaimEntryUnderwriterAllocationId INT AUTO_INCREMENT PRIMARY KEY,
    UnderwriterReferenceId INT NULL,
    ClaimEntryId INT NULL,
    RiskType INT NULL,
    RiskPercentage DECIMAL(18,2) NULL,
    UWClaimReference VARCHAR(255) NULL,
    UCR VARCHAR(255) NULL,
    TPAId INT NULL,
    TPAAgreementNumberId INT NULL,
    ReferredToUnderwriters BOOLEAN NULL,
    KEY (ClaimEntryId)
);

-- ==== Web quote look-ups, saved answers, status ====

-- Quotation state read and set by the look-ups, status updates and lists: IsExpired (spUpdateExpiredQuotationDetails),
-- IsPolicyPurchased and CertificateNo (set when a quote is bought, outside this library; a policy is a purchased
-- quotation), IsCancelQuote (spSaveCancelQuoteValue), EmployeeReferenceNumber (UpdateCoverDetails). IsPolicyPurchased
-- and IsCancelQuote are also added, the same way, in the Quotation section above.
ALTER TABLE Quotation ADD COLUMN IF NOT EXISTS IsExpired BOOLEAN NULL;
ALTER TABLE Quotation ADD COLUMN IF NOT EXISTS IsPolicyPurchased BOOLEAN NOT NULL DEFAULT FALSE;
ALTER TABLE Quotation ADD COLUMN IF NOT EXISTS CertificateNo VARCHAR(255) NULL;
ALTER TABLE Quotation ADD COLUMN IF NOT EXISTS IsCancelQuote BOOLEAN NOT NULL DEFAULT FALSE;
ALTER TABLE Quotation ADD COLUMN IF NOT EXISTS EmployeeReferenceNumber VARCHAR(255) NULL;

-- The master list of special conditions an underwriter can attach to a quotation.
CREATE TABLE IF NOT EXISTS SpecialCondition (
    SpecialConditionId INT AUTO_INCREMENT PRIMARY KEY,
    SpecialConditionName VARCHAR(255) NULL,
    SpecialConditionDescription TEXT NULL,
    IsActive BOOLEAN NOT NULL DEFAULT TRUE
);

-- Saved by spSaveSubjectToList (IsFirework false) and spSaveSubjectToListFirework (IsFirework true): the
-- conditions a quotation is subject to, one row per quotation.
CREATE TABLE IF NOT EXISTS SubjectToList (
    SubjectToListId INT AUTO_INCREMENT PRIMARY KEY,
    QuotationId INT NULL,
    IsFirework BOOLEAN NULL,
    VenueName VARCHAR(255) NULL,
    VenueAddress1 VARCHAR(255) NULL,
    VenueAddress2 VARCHAR(255) NULL,
    VenueAddress3 VARCHAR(255) NULL,
    VenueCity VARCHAR(255) NULL,
    VenueCounty VARCHAR(255) NULL,
    VenuePostcode VARCHAR(255) NULL,
    PublicLiabilitySuppliersPL INT NULL,
    FireworkCompanyName VARCHAR(255) NULL,
    InsurancIndemnityLimit VARCHAR(255) NULL,
    UNIQUE KEY (QuotationId)
);

-- ==== Web quote screens, sign orders, documents, e-mail record ====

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

