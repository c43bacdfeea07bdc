-- Procedures called by the partial files of src/QuestionTransaction.cs.
-- Start a quote and save the proposal sections
DELIMITER //

-- Starts a quote: inserts the quotation; QuotationId is its new id. IssuedFrom is the quotation number a
-- reissued quote replaces.
CREATE OR REPLACE PROCEDURE spSaveQuotationDetails(
    IN QuotationNo VARCHAR(255),
    IN CopiedFrom VARCHAR(255),
    IN AssignedTo CHAR(36),
    IN PolicyMasterId INT,
    IN UserId CHAR(36),
    IN QuoteDate DATETIME,
    IN QuoteValidDate DATETIME,
    IN PublicLiabilityGroup INT,
    IN EmployerLiabilityGroup INT,
    IN PropertyLiabilityGroup INT,
    IN CancellationLiabilityGroup INT,
    IN IsPublicLiability BOOLEAN,
    IN IsEmployerLiability BOOLEAN,
    IN IsPropertyLiability BOOLEAN,
    IN IsCancellation BOOLEAN,
    IN IsNonAppearance BOOLEAN,
    IN PublicLiabilityLevelOfCover VARCHAR(255),
    IN PublicLiabilityExcess DECIMAL(18,2),
    IN PublicLiabilityInsurancePremium DECIMAL(18,2),
    IN EmpoyerLiabilityLevelOfCover VARCHAR(255),
    IN EmpoyerLiabilityExcess DECIMAL(18,2),
    IN EmployerLiabilityInsurancePremium DECIMAL(18,2),
    IN CancellationSumInsured DECIMAL(18,2),
    IN CancellationPremium DECIMAL(18,2),
    IN NonAppearancePremium DECIMAL(18,2),
    IN AudioVisualLevelofCover DECIMAL(18,2),
    IN AudioVisualExcess DECIMAL(18,2),
    IN AudioVisualPremium DECIMAL(18,2),
    IN TemporaryStructureLevelofCover DECIMAL(18,2),
    IN TemporaryStructureExcess DECIMAL(18,2),
    IN TemporaryStructurePremium DECIMAL(18,2),
    IN FurnishingLevelofCover DECIMAL(18,2),
    IN FurnishingExcess DECIMAL(18,2),
    IN FurnishingPremium DECIMAL(18,2),
    IN MiscellaneousLevelofCover DECIMAL(18,2),
    IN MiscellaneousExcess DECIMAL(18,2),
    IN MiscellaneousPremium DECIMAL(18,2),
    IN BasicCashLevelofCover DECIMAL(18,2),
    IN BasicCashExcess DECIMAL(18,2),
    IN BasicCashPremium DECIMAL(18,2),
    IN AdditionalCashLevelofCover DECIMAL(18,2),
    IN AdditionalCashExcess DECIMAL(18,2),
    IN AdditionalCashPremium DECIMAL(18,2),
    IN TotalPropertyPremium DECIMAL(18,2),
    IN TotalInsurancePremium DECIMAL(18,2),
    IN PremiumTax DECIMAL(18,2),
    IN TotalPayableInsurance DECIMAL(18,2),
    IN IsSubjectTo BOOLEAN,
    IN IsUnderWriterRefer BOOLEAN,
    IN IsCurrent BOOLEAN,
    IN IsActive BOOLEAN,
    OUT QuotationId INT,
    IN CoverGroupId INT,
    IN TotalPropertySumInsuredValue DECIMAL(18,2),
    IN IssuedFrom VARCHAR(255))
BEGIN
    INSERT INTO Quotation (QuotationNo, CopiedFrom, AssignedTo, PolicyMasterId, UserId, QuoteDate, QuoteValidDate, PublicLiabilityGroup, EmployerLiabilityGroup, PropertyLiabilityGroup, CancellationLiabilityGroup, IsPublicLiability, IsEmployerLiability, IsPropertyLiability, IsCancellation, IsNonAppearance, PublicLiabilityLevelOfCover, PublicLiabilityExcess, PublicLiabilityInsurancePremium, EmpoyerLiabilityLevelOfCover, EmpoyerLiabilityExcess, EmployerLiabilityInsurancePremium, CancellationSumInsured, CancellationPremium, NonAppearancePremium, AudioVisualLevelofCover, AudioVisualExcess, AudioVisualPremium, TemporaryStructureLevelofCover, TemporaryStructureExcess, TemporaryStructurePremium, FurnishingLevelofCover, FurnishingExcess, FurnishingPremium, MiscellaneousLevelofCover, MiscellaneousExcess, MiscellaneousPremium, BasicCashLevelofCover, BasicCashExcess, BasicCashPremium, AdditionalCashLevelofCover, AdditionalCashExcess, AdditionalCashPremium, TotalPropertyPremium, TotalInsurancePremium, PremiumTax, TotalPayableInsurance, IsSubjectTo, IsUnderWriterRefer, IsCurrent, IsActive, CoverGroupId, TotalPropertySumInsuredValue, IssuedFrom)
    VALUES (QuotationNo, CopiedFrom, AssignedTo, PolicyMasterId, UserId, QuoteDate, QuoteValidDate, PublicLiabilityGroup, EmployerLiabilityGroup, PropertyLiabilityGroup, CancellationLiabilityGroup, IsPublicLiability, IsEmployerLiability, IsPropertyLiability, IsCancellation, IsNonAppearance, PublicLiabilityLevelOfCover, PublicLiabilityExcess, PublicLiabilityInsurancePremium, EmpoyerLiabilityLevelOfCover, EmpoyerLiabilityExcess, EmployerLiabilityInsurancePremium, CancellationSumInsured, CancellationPremium, NonAppearancePremium, AudioVisualLevelofCover, AudioVisualExcess, AudioVisualPremium, TemporaryStructureLevelofCover, TemporaryStructureExcess, TemporaryStructurePremium, FurnishingLevelofCover, FurnishingExcess, FurnishingPremium, MiscellaneousLevelofCover, MiscellaneousExcess, MiscellaneousPremium, BasicCashLevelofCover, BasicCashExcess, BasicCashPremium, AdditionalCashLevelofCover, AdditionalCashExcess, AdditionalCashPremium, TotalPropertyPremium, TotalInsurancePremium, PremiumTax, TotalPayableInsurance, IsSubjectTo, IsUnderWriterRefer, IsCurrent, IsActive, CoverGroupId, TotalPropertySumInsuredValue, IssuedFrom);
    SET QuotationId = LAST_INSERT_ID();
END //

-- Starts a firework quote (public and employer liability only); QuotationId is its new id.
CREATE OR REPLACE PROCEDURE spSaveQuotationFireworkDetails(
    IN QuotationNo VARCHAR(255), IN CopiedFrom VARCHAR(255), IN AssignedTo CHAR(36), IN PolicyMasterId INT,
    IN UserId CHAR(36), IN QuoteDate DATETIME, IN QuoteValidDate DATETIME, IN PublicLiabilityGroup INT,
    IN EmployerLiabilityGroup INT, IN IsPublicLiability BOOLEAN, IN IsEmployerLiability BOOLEAN,
    IN PublicLiabilityLevelOfCover VARCHAR(255), IN PublicLiabilityExcess DECIMAL(18,2),
    IN PublicLiabilityInsurancePremium DECIMAL(18,2), IN EmpoyerLiabilityLevelOfCover VARCHAR(255),
    IN EmpoyerLiabilityExcess DECIMAL(18,2), IN EmployerLiabilityInsurancePremium DECIMAL(18,2),
    IN TotalInsurancePremium DECIMAL(18,2), IN PremiumTax DECIMAL(18,2), IN TotalPayableInsurance DECIMAL(18,2),
    IN IsSubjectTo BOOLEAN, IN IsUnderWriterRefer BOOLEAN, IN IsCurrent BOOLEAN, IN IsActive BOOLEAN,
    OUT QuotationId INT,
    IN CoverGroupId INT)
BEGIN
    INSERT INTO Quotation (QuotationNo, CopiedFrom, AssignedTo, PolicyMasterId, UserId, QuoteDate, QuoteValidDate, PublicLiabilityGroup,
        EmployerLiabilityGroup, IsPublicLiability, IsEmployerLiability, PublicLiabilityLevelOfCover,
        PublicLiabilityExcess, PublicLiabilityInsurancePremium, EmpoyerLiabilityLevelOfCover, EmpoyerLiabilityExcess,
        EmployerLiabilityInsurancePremium, TotalInsurancePremium, PremiumTax, TotalPayableInsurance, IsSubjectTo,
        IsUnderWriterRefer, IsCurrent, IsActive, CoverGroupId)
    VALUES (QuotationNo, CopiedFrom, AssignedTo, PolicyMasterId, UserId, QuoteDate, QuoteValidDate, PublicLiabilityGroup,
        EmployerLiabilityGroup, IsPublicLiability, IsEmployerLiability, PublicLiabilityLevelOfCover,
        PublicLiabilityExcess, PublicLiabilityInsurancePremium, EmpoyerLiabilityLevelOfCover, EmpoyerLiabilityExcess,
        EmployerLiabilityInsurancePremium, TotalInsurancePremium, PremiumTax, TotalPayableInsurance, IsSubjectTo,
        IsUnderWriterRefer, IsCurrent, IsActive, CoverGroupId);
    SET QuotationId = LAST_INSERT_ID();
END //

-- The underwriter's pricing (premium screen, rate and bind): sets the quotation's valid date, levels of
-- cover, excesses, premiums and totals.
CREATE OR REPLACE PROCEDURE spSaveQuotationDetailsForUnderwriter(
    IN QuotationId INT, IN QuotationNo VARCHAR(255), IN QuoteValidDate DATETIME,
    IN PublicLiabilityLevelOfCover VARCHAR(255), IN PublicLiabilityExcess DECIMAL(18,2),
    IN PublicLiabilityInsurancePremium DECIMAL(18,2), IN EmpoyerLiabilityLevelOfCover VARCHAR(255),
    IN EmpoyerLiabilityExcess DECIMAL(18,2), IN EmployerLiabilityInsurancePremium DECIMAL(18,2),
    IN CancellationSumInsured DECIMAL(18,2), IN CancellationPremium DECIMAL(18,2),
    IN NonAppearancePremium DECIMAL(18,2), IN AudioVisualLevelofCover DECIMAL(18,2),
    IN AudioVisualExcess DECIMAL(18,2), IN AudioVisualPremium DECIMAL(18,2),
    IN TemporaryStructureLevelofCover DECIMAL(18,2), IN TemporaryStructureExcess DECIMAL(18,2),
    IN TemporaryStructurePremium DECIMAL(18,2), IN FurnishingLevelofCover DECIMAL(18,2),
    IN FurnishingExcess DECIMAL(18,2), IN FurnishingPremium DECIMAL(18,2),
    IN MiscellaneousLevelofCover DECIMAL(18,2), IN MiscellaneousExcess DECIMAL(18,2),
    IN MiscellaneousPremium DECIMAL(18,2), IN BasicCashLevelofCover DECIMAL(18,2),
    IN BasicCashExcess DECIMAL(18,2), IN BasicCashPremium DECIMAL(18,2),
    IN AdditionalCashLevelofCover DECIMAL(18,2), IN AdditionalCashExcess DECIMAL(18,2),
    IN AdditionalCashPremium DECIMAL(18,2), IN TotalPropertyPremium DECIMAL(18,2),
    IN TotalInsurancePremium DECIMAL(18,2), IN PremiumTax DECIMAL(18,2), IN TotalPayableInsurance DECIMAL(18,2),
    IN AllowSAExceedLimit BOOLEAN)
BEGIN
    UPDATE Quotation q SET q.QuoteValidDate = QuoteValidDate, q.PublicLiabilityLevelOfCover = PublicLiabilityLevelOfCover,
        q.PublicLiabilityExcess = PublicLiabilityExcess,
        q.PublicLiabilityInsurancePremium = PublicLiabilityInsurancePremium,
        q.EmpoyerLiabilityLevelOfCover = EmpoyerLiabilityLevelOfCover,
        q.EmpoyerLiabilityExcess = EmpoyerLiabilityExcess,
        q.EmployerLiabilityInsurancePremium = EmployerLiabilityInsurancePremium,
        q.CancellationSumInsured = CancellationSumInsured, q.CancellationPremium = CancellationPremium,
        q.NonAppearancePremium = NonAppearancePremium, q.AudioVisualLevelofCover = AudioVisualLevelofCover,
        q.AudioVisualExcess = AudioVisualExcess, q.AudioVisualPremium = AudioVisualPremium,
        q.TemporaryStructureLevelofCover = TemporaryStructureLevelofCover,
        q.TemporaryStructureExcess = TemporaryStructureExcess, q.TemporaryStructurePremium = TemporaryStructurePremium,
        q.FurnishingLevelofCover = FurnishingLevelofCover, q.FurnishingExcess = FurnishingExcess,
        q.FurnishingPremium = FurnishingPremium, q.MiscellaneousLevelofCover = MiscellaneousLevelofCover,
        q.MiscellaneousExcess = MiscellaneousExcess, q.MiscellaneousPremium = MiscellaneousPremium,
        q.BasicCashLevelofCover = BasicCashLevelofCover, q.BasicCashExcess = BasicCashExcess,
        q.BasicCashPremium = BasicCashPremium, q.AdditionalCashLevelofCover = AdditionalCashLevelofCover,
        q.AdditionalCashExcess = AdditionalCashExcess, q.AdditionalCashPremium = AdditionalCashPremium,
        q.TotalPropertyPremium = TotalPropertyPremium, q.TotalInsurancePremium = TotalInsurancePremium,
        q.PremiumTax = PremiumTax, q.TotalPayableInsurance = TotalPayableInsurance,
        q.AllowSAExceedLimit = AllowSAExceedLimit
    WHERE q.QuotationId = QuotationId;
END //

-- Sets the valid-until date of the quotation QuotationNo.
CREATE OR REPLACE PROCEDURE spChangeQuoteValidDate(IN QuotationNo VARCHAR(255), IN QuoteValidDate DATETIME)
BEGIN
    UPDATE Quotation q SET q.QuoteValidDate = QuoteValidDate WHERE q.QuotationNo = QuotationNo;
END //

-- Sets whether the quotation QuotationNo may exceed the sum-insured limit and whether it is referred.
CREATE OR REPLACE PROCEDURE spUpdateSALimitExceedFlag(IN QuotationNo VARCHAR(255), IN AllowSAExceedLimit BOOLEAN, IN IsReferred BOOLEAN)
BEGIN
    UPDATE Quotation q SET q.AllowSAExceedLimit = AllowSAExceedLimit, q.IsReferred = IsReferred WHERE q.QuotationNo = QuotationNo;
END //

-- Sets the referral flags of the quotation QuotationNo.
CREATE OR REPLACE PROCEDURE spUpdateQuoteReferrelFlag(
    IN QuotationNo VARCHAR(255), IN AllowSAExceedLimit BOOLEAN, IN IsReferred BOOLEAN, IN IsUnderWriterRefer BOOLEAN)
BEGIN
    UPDATE Quotation q SET q.AllowSAExceedLimit = AllowSAExceedLimit, q.IsReferred = IsReferred, q.IsUnderWriterRefer = IsUnderWriterRefer
    WHERE q.QuotationNo = QuotationNo;
END //

-- Sets the underwriter-referral and current flags of the quotation QuotationNo, to refer it again.
CREATE OR REPLACE PROCEDURE spUpdateQuoteForRerefer(IN QuotationNo VARCHAR(255), IN IsUnderWriterRefer BOOLEAN, IN IsCurrent BOOLEAN)
BEGIN
    UPDATE Quotation q SET q.IsUnderWriterRefer = IsUnderWriterRefer, q.IsCurrent = IsCurrent WHERE q.QuotationNo = QuotationNo;
END //

-- Sets the insured company and address in the general answers of the quotation QuotationId.
CREATE OR REPLACE PROCEDURE spUpdateInsuredCompanyDetails(
    IN QuotationId INT, IN insuredCompany VARCHAR(255), IN insuredAddress1 VARCHAR(255), IN insuredAddress2 VARCHAR(255),
    IN insuredAddress3 VARCHAR(255), IN insuredCity VARCHAR(255), IN insuredCounty VARCHAR(255), IN insuredPostcode VARCHAR(255))
BEGIN
    UPDATE GeneralQuestion g SET g.InsuredCompany = insuredCompany, g.InsuredAddress1 = insuredAddress1,
        g.InsuredAddress2 = insuredAddress2, g.InsuredAddress3 = insuredAddress3, g.InsuredCity = insuredCity,
        g.InsuredCounty = insuredCounty, g.InsuredPostcode = insuredPostcode
    WHERE g.QuotationId = QuotationId;
END //

-- Saves the general answers (insured, contact) of a quotation.
CREATE OR REPLACE PROCEDURE spSaveGeneralQuestionDetails(
    IN QuotationId INT, IN UserType VARCHAR(255), IN AdvertisingLinkId INT, IN AffiliateCode VARCHAR(255),
    IN InsuredCompany VARCHAR(255), IN InsuredAddress1 VARCHAR(255), IN InsuredAddress2 VARCHAR(255),
    IN InsuredAddress3 VARCHAR(255), IN InsuredCity VARCHAR(255), IN InsuredCounty VARCHAR(255),
    IN InsuredPostcode VARCHAR(255), IN InsuredCountryId INT, IN FirstName VARCHAR(255), IN LastName VARCHAR(255),
    IN Telephone VARCHAR(255), IN Email VARCHAR(255), IN OtherField VARCHAR(255))
BEGIN
    INSERT INTO GeneralQuestion (QuotationId, UserType, AdvertisingLinkId, AffiliateCode, InsuredCompany, InsuredAddress1, InsuredAddress2,
        InsuredAddress3, InsuredCity, InsuredCounty, InsuredPostcode, InsuredCountryId, FirstName, LastName, Telephone,
        Email, OtherField)
    VALUES (QuotationId, UserType, AdvertisingLinkId, AffiliateCode, InsuredCompany, InsuredAddress1, InsuredAddress2,
        InsuredAddress3, InsuredCity, InsuredCounty, InsuredPostcode, InsuredCountryId, FirstName, LastName, Telephone,
        Email, OtherField);
END //

-- Updates the general answers of the quotation QuotationId.
CREATE OR REPLACE PROCEDURE spUpdateGeneralQuestionDetails(
    IN QuotationId INT, IN UserType VARCHAR(255), IN AdvertisingLinkId INT, IN AffiliateCode VARCHAR(255),
    IN InsuredCompany VARCHAR(255), IN InsuredAddress1 VARCHAR(255), IN InsuredAddress2 VARCHAR(255),
    IN InsuredAddress3 VARCHAR(255), IN InsuredCity VARCHAR(255), IN InsuredCounty VARCHAR(255),
    IN InsuredPostcode VARCHAR(255), IN InsuredCountryId INT, IN FirstName VARCHAR(255), IN LastName VARCHAR(255),
    IN Telephone VARCHAR(255), IN Email VARCHAR(255), IN OtherField VARCHAR(255))
BEGIN
    UPDATE GeneralQuestion g SET g.UserType = UserType, g.AdvertisingLinkId = AdvertisingLinkId, g.AffiliateCode = AffiliateCode,
        g.InsuredCompany = InsuredCompany, g.InsuredAddress1 = InsuredAddress1, g.InsuredAddress2 = InsuredAddress2,
        g.InsuredAddress3 = InsuredAddress3, g.InsuredCity = InsuredCity, g.InsuredCounty = InsuredCounty,
        g.InsuredPostcode = InsuredPostcode, g.InsuredCountryId = InsuredCountryId, g.FirstName = FirstName,
        g.LastName = LastName, g.Telephone = Telephone, g.Email = Email, g.OtherField = OtherField
    WHERE g.QuotationId = QuotationId;
END //

-- Updates the event answers of the quotation QuotationId; the venue dates stay as saved.
CREATE OR REPLACE PROCEDURE spUpdateEventDetails(
    IN QuotationId INT, IN EventTypeId INT, IN EventTypeOther VARCHAR(255), IN EventName VARCHAR(255),
    IN EventFromDate DATETIME, IN EventToDate DATETIME, IN VenueName VARCHAR(255), IN VenueAddress1 VARCHAR(255),
    IN VenueAddress2 VARCHAR(255), IN VenueAddress3 VARCHAR(255), IN VenueCity VARCHAR(255),
    IN VenueCounty VARCHAR(255), IN VenuePostcode VARCHAR(255), IN VenueCountryId INT, IN IsIndoorType BOOLEAN,
    IN IsOutDoorType BOOLEAN, IN IsTemporaryStructure BOOLEAN)
BEGIN
    UPDATE EventQuestion e SET e.EventTypeId = EventTypeId, e.EventTypeOther = EventTypeOther, e.EventName = EventName,
        e.EventFromDate = EventFromDate, e.EventToDate = EventToDate, e.VenueName = VenueName,
        e.VenueAddress1 = VenueAddress1, e.VenueAddress2 = VenueAddress2, e.VenueAddress3 = VenueAddress3,
        e.VenueCity = VenueCity, e.VenueCounty = VenueCounty, e.VenuePostcode = VenuePostcode,
        e.VenueCountryId = VenueCountryId, e.IsIndoorType = IsIndoorType, e.IsOutDoorType = IsOutDoorType,
        e.IsTemporaryStructure = IsTemporaryStructure
    WHERE e.QuotationId = QuotationId;
END //

-- Saves the round, player and main-hole answers of a quotation.
CREATE OR REPLACE PROCEDURE spSaveHoleInOneDetails(
    IN QuotationId INT, IN NoOfRound INT, IN NoOfPlayers INT, IN NoOfAmateurs INT, IN NoOfClub INT,
    IN NoOfTour INT, IN MainHoleNumber INT, IN MainHoleLength INT, IN MainHolePrizeValue VARCHAR(255),
    IN MainHolePrizeDescription VARCHAR(255))
BEGIN
    INSERT INTO HoleInOneQuestion (QuotationId, NoOfRound, NoOfPlayers, NoOfAmateurs, NoOfClub, NoOfTour, MainHoleNumber, MainHoleLength,
        MainHolePrizeValue, MainHolePrizeDescription)
    VALUES (QuotationId, NoOfRound, NoOfPlayers, NoOfAmateurs, NoOfClub, NoOfTour, MainHoleNumber, MainHoleLength,
        MainHolePrizeValue, MainHolePrizeDescription);
END //

-- Updates the hole-in-one answers of the quotation QuotationId.
CREATE OR REPLACE PROCEDURE spUpdateHoleInOneDetails(
    IN QuotationId INT, IN NoOfRound INT, IN NoOfPlayers INT, IN NoOfAmateurs INT, IN NoOfClub INT,
    IN NoOfTour INT, IN MainHoleNumber INT, IN MainHoleLength INT, IN MainHolePrizeValue VARCHAR(255),
    IN MainHolePrizeDescription VARCHAR(255))
BEGIN
    UPDATE HoleInOneQuestion h SET h.NoOfRound = NoOfRound, h.NoOfPlayers = NoOfPlayers, h.NoOfAmateurs = NoOfAmateurs, h.NoOfClub = NoOfClub,
        h.NoOfTour = NoOfTour, h.MainHoleNumber = MainHoleNumber, h.MainHoleLength = MainHoleLength,
        h.MainHolePrizeValue = MainHolePrizeValue, h.MainHolePrizeDescription = MainHolePrizeDescription
    WHERE h.QuotationId = QuotationId;
END //

-- Saves the prize, aggregate and money totals of a quotation.
CREATE OR REPLACE PROCEDURE spSaveEntryDetails(
    IN QuotationId INT, IN PrizeAmount DECIMAL(18,2), IN Aggregate DECIMAL(18,2),
    IN InsurancePremium DECIMAL(18,2), IN PolicyFeeAmount DECIMAL(18,2), IN InsurancePremiumtax DECIMAL(18,2),
    IN CommissionRate DECIMAL(18,2), IN CommissionValue DECIMAL(18,2), IN TotalDuetoFENNORO DECIMAL(18,2))
BEGIN
    INSERT INTO EntryQuestion (QuotationId, PrizeAmount, Aggregate, InsurancePremium, PolicyFeeAmount, InsurancePremiumtax, CommissionRate,
        CommissionValue, TotalDuetoFENNORO)
    VALUES (QuotationId, PrizeAmount, Aggregate, InsurancePremium, PolicyFeeAmount, InsurancePremiumtax, CommissionRate,
        CommissionValue, TotalDuetoFENNORO);
END //

-- Updates the prize, aggregate and money totals of the quotation QuotationId.
CREATE OR REPLACE PROCEDURE spUpdateEntryDetails(
    IN QuotationId INT, IN PrizeAmount DECIMAL(18,2), IN Aggregate DECIMAL(18,2),
    IN InsurancePremium DECIMAL(18,2), IN PolicyFeeAmount DECIMAL(18,2), IN InsurancePremiumtax DECIMAL(18,2),
    IN CommissionRate DECIMAL(18,2), IN CommissionValue DECIMAL(18,2), IN TotalDuetoFENNORO DECIMAL(18,2))
BEGIN
    UPDATE EntryQuestion e SET e.PrizeAmount = PrizeAmount, e.Aggregate = Aggregate, e.InsurancePremium = InsurancePremium,
        e.PolicyFeeAmount = PolicyFeeAmount, e.InsurancePremiumtax = InsurancePremiumtax,
        e.CommissionRate = CommissionRate, e.CommissionValue = CommissionValue,
        e.TotalDuetoFENNORO = TotalDuetoFENNORO
    WHERE e.QuotationId = QuotationId;
END //

-- Saves the public liability answers of a quotation.
CREATE OR REPLACE PROCEDURE spSavePublicLiabilityDetails(
    IN QuotationId INT, IN LiabilityLevelId INT, IN PublicLiabilitySumInsured VARCHAR(255), IN AttendanceId INT,
    IN chkPublicLiablityYes BOOLEAN, IN AttendanceValue INT, IN IsPublicLiabilityBouncyCastle BOOLEAN,
    IN IsPublicLiabilityFairground BOOLEAN, IN IsPublicLiabilityMotorisedActivities BOOLEAN,
    IN IsPublicLiabilityMotorisedActivitiesStatic BOOLEAN, IN IsTemporarySeating BOOLEAN,
    IN TemporarySeatingCapacity INT, IN IsTemporarySeatingSurveyor BOOLEAN, IN PublicLiabilitySuppliersPL INT,
    IN IsCelebrities BOOLEAN, IN CelebritiesInformation VARCHAR(255), IN IsYourStandGreaterThan40 BOOLEAN,
    IN IsYouStallAreaGreaterThan20 BOOLEAN, IN IsFirerAttendedEventLastTwoYear BOOLEAN,
    IN IsFirerAttendedPublicFireworkDisplaySafetyCourse BOOLEAN, IN IsFirerMadeClaim BOOLEAN,
    IN ClaimExplanation VARCHAR(255), IN IsDTIRegulation BOOLEAN, IN IsCategoryFirework BOOLEAN,
    IN IsRiskAssessmentFirework BOOLEAN, IN IsRiskAssessmentProduced BOOLEAN, IN IsFirstAidProvided BOOLEAN,
    IN IsThirdPartyFirework BOOLEAN, IN HasOwnInsurance BOOLEAN)
BEGIN
    INSERT INTO PublicLiabilityQuestion (QuotationId, LiabilityLevelId, PublicLiabilitySumInsured, AttendanceId, chkPublicLiablityYes, AttendanceValue,
        IsPublicLiabilityBouncyCastle, IsPublicLiabilityFairground, IsPublicLiabilityMotorisedActivities,
        IsPublicLiabilityMotorisedActivitiesStatic, IsTemporarySeating, TemporarySeatingCapacity,
        IsTemporarySeatingSurveyor, PublicLiabilitySuppliersPL, IsCelebrities, CelebritiesInformation,
        IsYourStandGreaterThan40, IsYouStallAreaGreaterThan20, IsFirerAttendedEventLastTwoYear,
        IsFirerAttendedPublicFireworkDisplaySafetyCourse, IsFirerMadeClaim, ClaimExplanation, IsDTIRegulation,
        IsCategoryFirework, IsRiskAssessmentFirework, IsRiskAssessmentProduced, IsFirstAidProvided,
        IsThirdPartyFirework, HasOwnInsurance)
    VALUES (QuotationId, LiabilityLevelId, PublicLiabilitySumInsured, AttendanceId, chkPublicLiablityYes, AttendanceValue,
        IsPublicLiabilityBouncyCastle, IsPublicLiabilityFairground, IsPublicLiabilityMotorisedActivities,
        IsPublicLiabilityMotorisedActivitiesStatic, IsTemporarySeating, TemporarySeatingCapacity,
        IsTemporarySeatingSurveyor, PublicLiabilitySuppliersPL, IsCelebrities, CelebritiesInformation,
        IsYourStandGreaterThan40, IsYouStallAreaGreaterThan20, IsFirerAttendedEventLastTwoYear,
        IsFirerAttendedPublicFireworkDisplaySafetyCourse, IsFirerMadeClaim, ClaimExplanation, IsDTIRegulation,
        IsCategoryFirework, IsRiskAssessmentFirework, IsRiskAssessmentProduced, IsFirstAidProvided,
        IsThirdPartyFirework, HasOwnInsurance);
END //

-- Saves the employer liability answers of a quotation.
CREATE OR REPLACE PROCEDURE spSaveEmployerLiabilityDetails(
    IN QuotationId INT, IN LiabilityLevelId INT, IN SumInsured VARCHAR(255), IN NumberOfEmployee INT,
    IN NumberOfPaidEmployee INT)
BEGIN
    INSERT INTO EmployerLiabilityQuestion (QuotationId, LiabilityLevelId, SumInsured, NumberOfEmployee, NumberOfPaidEmployee)
    VALUES (QuotationId, LiabilityLevelId, SumInsured, NumberOfEmployee, NumberOfPaidEmployee);
END //

-- Saves the firework additional event answers of a quotation.
CREATE OR REPLACE PROCEDURE spSaveAdditionalEventDetails(
    IN QuotationId INT, IN DdlThirdPartyFirewall INT, IN IsPublicLiabilityInsurance BOOLEAN,
    IN FireworkCompanyName VARCHAR(255), IN InsurancIndemnityLimit VARCHAR(255), IN IsDisplayLast2Years BOOLEAN,
    IN IsPubliLast5Years BOOLEAN, IN IsFireClaim BOOLEAN, IN IsHSEAgreed BOOLEAN, IN IsFireworkCategory3 BOOLEAN,
    IN IsSafetyStandard BOOLEAN, IN IsRiskAssessment BOOLEAN, IN IsBouncyCastles BOOLEAN, IN IsFairground BOOLEAN,
    IN IsMotorised BOOLEAN, IN IsMotorisedStaticActivity BOOLEAN, IN IsGrandstands BOOLEAN,
    IN SeatingCapacity VARCHAR(255), IN IsInspected BOOLEAN, IN Is3rdPartySuppliers INT, IN IsUnknownEvent BOOLEAN,
    IN IsCelebrityEvent BOOLEAN, IN TxtPeriod VARCHAR(255), IN IsBonfireEvent BOOLEAN)
BEGIN
    INSERT INTO FireworkAdditionalEventQuestion (QuotationId, DdlThirdPartyFirewall, IsPublicLiabilityInsurance, FireworkCompanyName, InsurancIndemnityLimit,
        IsDisplayLast2Years, IsPubliLast5Years, IsFireClaim, IsHSEAgreed, IsFireworkCategory3, IsSafetyStandard,
        IsRiskAssessment, IsBouncyCastles, IsFairground, IsMotorised, IsMotorisedStaticActivity, IsGrandstands,
        SeatingCapacity, IsInspected, Is3rdPartySuppliers, IsUnknownEvent, IsCelebrityEvent, TxtPeriod, IsBonfireEvent)
    VALUES (QuotationId, DdlThirdPartyFirewall, IsPublicLiabilityInsurance, FireworkCompanyName, InsurancIndemnityLimit,
        IsDisplayLast2Years, IsPubliLast5Years, IsFireClaim, IsHSEAgreed, IsFireworkCategory3, IsSafetyStandard,
        IsRiskAssessment, IsBouncyCastles, IsFairground, IsMotorised, IsMotorisedStaticActivity, IsGrandstands,
        SeatingCapacity, IsInspected, Is3rdPartySuppliers, IsUnknownEvent, IsCelebrityEvent, TxtPeriod, IsBonfireEvent);
END //

-- Saves the cancellation answers of a quotation.
CREATE OR REPLACE PROCEDURE spSaveCancellationDetails(
    IN QuotationId INT, IN SumInsured VARCHAR(255), IN BasisForCancellation VARCHAR(255), IN Question53a BOOLEAN,
    IN Question53b BOOLEAN, IN Question53c BOOLEAN, IN Question53d BOOLEAN, IN Question53e BOOLEAN,
    IN CostAndExpenses VARCHAR(255), IN Profit VARCHAR(255), IN IsInsuringRevenue BOOLEAN, IN Question54 BOOLEAN,
    IN IsVenueFlooded BOOLEAN, IN FloodDescription VARCHAR(255), IN chkCancellationYes BOOLEAN)
BEGIN
    INSERT INTO CancellationQuestion (QuotationId, SumInsured, BasisForCancellation, Question53a, Question53b, Question53c, Question53d, Question53e,
        CostAndExpenses, Profit, IsInsuringRevenue, Question54, IsVenueFlooded, FloodDescription, chkCancellationYes)
    VALUES (QuotationId, SumInsured, BasisForCancellation, Question53a, Question53b, Question53c, Question53d, Question53e,
        CostAndExpenses, Profit, IsInsuringRevenue, Question54, IsVenueFlooded, FloodDescription, chkCancellationYes);
END //

-- Saves the property answers of a quotation.
CREATE OR REPLACE PROCEDURE spSavePropertyLiabilityDetails(
    IN QuotationId INT, IN AudioVisualAggregate DECIMAL(18,2), IN AudioVisualSingleArticleLimit DECIMAL(18,2),
    IN AudioVisualDescription VARCHAR(255), IN TemporaryStructure DECIMAL(18,2),
    IN TemporaryStructureSingleArticleLimit DECIMAL(18,2), IN TemporaryStructureDescription VARCHAR(255),
    IN Furnishing DECIMAL(18,2), IN FurnishingSingleArticleLimit DECIMAL(18,2),
    IN FurnishingDescription VARCHAR(255), IN MiscillaneousProperty DECIMAL(18,2),
    IN MiscillaneousSingleArticleLimit DECIMAL(18,2), IN MiscillaneousDescription VARCHAR(255),
    IN IsBasicCashValue BOOLEAN, IN BasicCashValue DECIMAL(18,2), IN AdditionalCashValue DECIMAL(18,2),
    IN AdditionalCashDescription VARCHAR(255))
BEGIN
    INSERT INTO PropertyQuestion (QuotationId, AudioVisualAggregate, AudioVisualSingleArticleLimit, AudioVisualDescription, TemporaryStructure,
        TemporaryStructureSingleArticleLimit, TemporaryStructureDescription, Furnishing, FurnishingSingleArticleLimit,
        FurnishingDescription, MiscillaneousProperty, MiscillaneousSingleArticleLimit, MiscillaneousDescription,
        IsBasicCashValue, BasicCashValue, AdditionalCashValue, AdditionalCashDescription)
    VALUES (QuotationId, AudioVisualAggregate, AudioVisualSingleArticleLimit, AudioVisualDescription, TemporaryStructure,
        TemporaryStructureSingleArticleLimit, TemporaryStructureDescription, Furnishing, FurnishingSingleArticleLimit,
        FurnishingDescription, MiscillaneousProperty, MiscillaneousSingleArticleLimit, MiscillaneousDescription,
        IsBasicCashValue, BasicCashValue, AdditionalCashValue, AdditionalCashDescription);
END //

-- Saves the summary (loss history, declaration) answers of a quotation.
CREATE OR REPLACE PROCEDURE spSaveLiabilitySummary(
    IN QuotationId INT, IN IsLossHistroy BOOLEAN, IN ReasonForLoss VARCHAR(255), IN IsInsurerDeclination BOOLEAN,
    IN InsurerDeclinationReasonForLoss VARCHAR(255), IN IsOffence BOOLEAN, IN OffenceInformation VARCHAR(255),
    IN IsFutureLoss BOOLEAN, IN FutureLossInformation VARCHAR(255), IN IsDeclaration BOOLEAN)
BEGIN
    INSERT INTO SummaryQuestion (QuotationId, IsLossHistroy, ReasonForLoss, IsInsurerDeclination, InsurerDeclinationReasonForLoss, IsOffence,
        OffenceInformation, IsFutureLoss, FutureLossInformation, IsDeclaration)
    VALUES (QuotationId, IsLossHistroy, ReasonForLoss, IsInsurerDeclination, InsurerDeclinationReasonForLoss, IsOffence,
        OffenceInformation, IsFutureLoss, FutureLossInformation, IsDeclaration);
END //

-- Updates the summary answers of the quotation QuotationId.
CREATE OR REPLACE PROCEDURE spUpdateLiabilitySummary(
    IN QuotationId INT, IN IsLossHistroy BOOLEAN, IN ReasonForLoss VARCHAR(255), IN IsInsurerDeclination BOOLEAN,
    IN InsurerDeclinationReasonForLoss VARCHAR(255), IN IsOffence BOOLEAN, IN OffenceInformation VARCHAR(255),
    IN IsFutureLoss BOOLEAN, IN FutureLossInformation VARCHAR(255), IN IsDeclaration BOOLEAN)
BEGIN
    UPDATE SummaryQuestion s SET s.IsLossHistroy = IsLossHistroy, s.ReasonForLoss = ReasonForLoss,
        s.IsInsurerDeclination = IsInsurerDeclination,
        s.InsurerDeclinationReasonForLoss = InsurerDeclinationReasonForLoss, s.IsOffence = IsOffence,
        s.OffenceInformation = OffenceInformation, s.IsFutureLoss = IsFutureLoss,
        s.FutureLossInformation = FutureLossInformation, s.IsDeclaration = IsDeclaration
    WHERE s.QuotationId = QuotationId;
END //

-- The text of an XML element as ExtractValue gives it, with the five XML entities decoded (MariaDB's
-- ExtractValue leaves them as written); NULL when empty.
CREATE OR REPLACE FUNCTION XmlText(Value TEXT) RETURNS TEXT DETERMINISTIC
RETURN NULLIF(REPLACE(REPLACE(REPLACE(REPLACE(REPLACE(Value, '&lt;', '<'), '&gt;', '>'), '&quot;', '"'), '&apos;', ''''), '&amp;', '&'), '') //

-- Replaces the key persons of a quotation's non-appearance cover. Reads
-- <Root><QuotationId>7</QuotationId><Row><PersonName>..</PersonName><Description>..</Description></Row>...</Root>
CREATE OR REPLACE PROCEDURE spSaveNonAppearanceDetails(IN XMLNonAppearance TEXT)
BEGIN
    DECLARE quote INT DEFAULT NULLIF(ExtractValue(XMLNonAppearance, '/Root/QuotationId'), '');
    DECLARE n INT DEFAULT ExtractValue(XMLNonAppearance, 'count(/Root/Row)');
    DECLARE i INT DEFAULT 1;
    DELETE a FROM NonAppearanceQuestion a WHERE a.QuotationId = quote;
    WHILE i <= n DO
        INSERT INTO NonAppearanceQuestion (QuotationId, PersonName, Description)
        VALUES (quote, XmlText(ExtractValue(XMLNonAppearance, '/Root/Row[$i]/PersonName')),
            XmlText(ExtractValue(XMLNonAppearance, '/Root/Row[$i]/Description')));
        SET i = i + 1;
    END WHILE;
END //

-- Replaces the reasons a quotation is referred to an underwriter. Reads
-- <Root><QuotationId>7</QuotationId><Row><ReferralReason>..</ReferralReason></Row>...</Root>
CREATE OR REPLACE PROCEDURE spSaveUnderwriterReferrals(IN XMLReferrals TEXT)
BEGIN
    DECLARE quote INT DEFAULT NULLIF(ExtractValue(XMLReferrals, '/Root/QuotationId'), '');
    DECLARE n INT DEFAULT ExtractValue(XMLReferrals, 'count(/Root/Row)');
    DECLARE i INT DEFAULT 1;
    DELETE r FROM UnderwriterReferral r WHERE r.QuotationId = quote;
    WHILE i <= n DO
        INSERT INTO UnderwriterReferral (QuotationId, ReferralReason)
        VALUES (quote, XmlText(ExtractValue(XMLReferrals, '/Root/Row[$i]/ReferralReason')));
        SET i = i + 1;
    END WHILE;
END //

-- Replaces the special conditions attached to a quotation. Reads
-- <Root><QuotationId>7</QuotationId><Row><SpecialConditionId>3</SpecialConditionId><SpecialConditionDescription>..</SpecialConditionDescription></Row>...</Root>
CREATE OR REPLACE PROCEDURE spSaveSpecialConditions(IN XMLSpecialConditions TEXT)
BEGIN
    DECLARE quote INT DEFAULT NULLIF(ExtractValue(XMLSpecialConditions, '/Root/QuotationId'), '');
    DECLARE n INT DEFAULT ExtractValue(XMLSpecialConditions, 'count(/Root/Row)');
    DECLARE i INT DEFAULT 1;
    DELETE c FROM QuotationSpecialCondition c WHERE c.QuotationId = quote;
    WHILE i <= n DO
        INSERT INTO QuotationSpecialCondition (QuotationId, SpecialConditionId, SpecialConditionDescription)
        VALUES (quote, NULLIF(ExtractValue(XMLSpecialConditions, '/Root/Row[$i]/SpecialConditionId'), ''),
            XmlText(ExtractValue(XMLSpecialConditions, '/Root/Row[$i]/SpecialConditionDescription')));
        SET i = i + 1;
    END WHILE;
END //

-- Sets the offline-payment and upgrade-sign flags of the quotation QuotationNo.
CREATE OR REPLACE PROCEDURE spSaveOfflinePaymentCheckboxValue(IN QuotationNo VARCHAR(255), IN IsOfflinePayment BOOLEAN, IN IsUpgradeSignChecked BOOLEAN)
BEGIN
    UPDATE Quotation q SET q.IsOfflinePayment = IsOfflinePayment, q.IsUpgradeSignChecked = IsUpgradeSignChecked
    WHERE q.QuotationNo = QuotationNo;
END //

-- Sets the offline upgrade-payment flag, its approving underwriter and the upgrade-sign flag of the
-- quotation QuotationNo.
CREATE OR REPLACE PROCEDURE spSaveOfflineUpgradePayment(
    IN QuotationNo VARCHAR(255), IN IsOfflineUpgradePayment BOOLEAN, IN ApprovedUnderwriter VARCHAR(255), IN IsUpgradeSignChecked BOOLEAN)
BEGIN
    UPDATE Quotation q SET q.IsOfflineUpgradePayment = IsOfflineUpgradePayment, q.ApprovedUnderwriter = ApprovedUnderwriter,
        q.IsUpgradeSignChecked = IsUpgradeSignChecked
    WHERE q.QuotationNo = QuotationNo;
END //

-- Sets whether the underwriter cancelled the quotation QuotationId.
CREATE OR REPLACE PROCEDURE spSaveCancelQuoteValue(IN QuotationId INT, IN IsCancelQuote BOOLEAN)
BEGIN
    UPDATE Quotation q SET q.IsCancelQuote = IsCancelQuote WHERE q.QuotationId = QuotationId;
END //

-- Sets the sign order's cancel checkbox of the quotation QuotationId.
CREATE OR REPLACE PROCEDURE spSaveCancelCheckboxValue(IN QuotationId INT, IN isCancel BOOLEAN)
BEGIN
    UPDATE Quotation q SET q.IsCancel = isCancel WHERE q.QuotationId = QuotationId;
END //

-- Whether the underwriter cancelled the quotation QuotationId.
CREATE OR REPLACE PROCEDURE spGetQuotationCancelValue(IN QuotationId INT)
BEGIN
    SELECT q.QuotationId, q.QuotationNo, q.IsCancelQuote FROM Quotation q WHERE q.QuotationId = QuotationId;
END //

-- The quotation QuotationNo, to reissue it; IsPolicyPurchased tells whether its policy was bought (NULL
-- when there is no such quotation).
CREATE OR REPLACE PROCEDURE spGetQuotationNoForReissueQuote(IN QuotationNo VARCHAR(255), OUT IsPolicyPurchased BOOLEAN)
BEGIN
    SET IsPolicyPurchased = (SELECT q.IsPolicyPurchased FROM Quotation q WHERE q.QuotationNo = QuotationNo);
    SELECT q.* FROM Quotation q WHERE q.QuotationNo = QuotationNo;
END //

-- ==== Look-ups, saved answers, quote lists, user links and status ====

-- Quote look-ups and numbers

-- The quotation with that number or that id; IsPolicyPurchased tells whether it was bought (NULL when there
-- is no such quotation).
CREATE OR REPLACE PROCEDURE spGetQuotationDetails(IN QuotationNo VARCHAR(255), IN QuotationId INT, OUT IsPolicyPurchased BOOLEAN)
BEGIN
    SELECT MAX(q.IsPolicyPurchased) INTO IsPolicyPurchased
    FROM Quotation q WHERE q.QuotationNo = QuotationNo OR q.QuotationId = QuotationId;
    SELECT q.* FROM Quotation q WHERE q.QuotationNo = QuotationNo OR q.QuotationId = QuotationId;
END //

-- The quotation with that id.
CREATE OR REPLACE PROCEDURE spGetQuotationDetailsById(IN QuotationId INT)
BEGIN
    SELECT q.* FROM Quotation q WHERE q.QuotationId = QuotationId;
END //

-- A firework quotation, found by id, number or certificate number, with its firework answers.
CREATE OR REPLACE PROCEDURE spGetFireworkQuotationDetails(IN QuotationId INT, IN QuotationNo VARCHAR(255), IN CertificateNo VARCHAR(255))
BEGIN
    SELECT * FROM Quotation q LEFT JOIN FireworkAdditionalEventQuestion f USING (QuotationId)
    WHERE q.QuotationId = QuotationId OR q.QuotationNo = QuotationNo OR q.CertificateNo = CertificateNo;
END //

-- The number of the quotation with that id.
CREATE OR REPLACE PROCEDURE spGetQuotationNoByQuotationId(IN QuotationId INT)
BEGIN
    SELECT q.QuotationNo FROM Quotation q WHERE q.QuotationId = QuotationId;
END //

-- Result is 1 when a quotation has that number, else 0.
CREATE OR REPLACE PROCEDURE spCheckIfQuotationExists(IN QuotationNo VARCHAR(255), OUT Result INT)
BEGIN
    SET Result = EXISTS (SELECT 1 FROM Quotation q WHERE q.QuotationNo = QuotationNo);
END //

-- The next quotation number: Q and at least six digits, one above the highest stored number of that form.
-- Reads only.
CREATE OR REPLACE PROCEDURE spGetQuotationNumber()
BEGIN
    SELECT CONCAT('Q', LPAD(n, GREATEST(6, LENGTH(n)), '0')) AS QuotationNo
    FROM (SELECT IFNULL(MAX(CAST(SUBSTRING(q.QuotationNo, 2) AS UNSIGNED)), 0) + 1 AS n
          FROM Quotation q WHERE q.QuotationNo REGEXP '^Q[0-9]+$') t;
END //

-- The number for an edited quotation: its base number (before any '-') with the next free revision suffix,
-- e.g. Q000123 -> Q000123-1 -> Q000123-2. Reads only.
CREATE OR REPLACE PROCEDURE spGetEditedQuotationNumber(IN QuotationNo VARCHAR(255), OUT NextQuotationNo VARCHAR(50))
BEGIN
    DECLARE base VARCHAR(255) DEFAULT SUBSTRING_INDEX(QuotationNo, '-', 1);
    SELECT CONCAT(base, '-', IFNULL(MAX(CAST(SUBSTRING(q.QuotationNo, LENGTH(base) + 2) AS UNSIGNED)), 0) + 1)
    INTO NextQuotationNo
    FROM Quotation q WHERE q.QuotationNo REGEXP CONCAT('^', base, '-[0-9]+$');
END //

-- Saved answers of one quotation

-- General answers of the quotation with that id or number, with its number.
CREATE OR REPLACE PROCEDURE spGetGeneralQuestionDetails(IN QuotationId INT, IN QuotationNo VARCHAR(255))
BEGIN
    SELECT g.*, q.QuotationNo FROM GeneralQuestion g JOIN Quotation q ON q.QuotationId = g.QuotationId
    WHERE q.QuotationId = QuotationId OR q.QuotationNo = QuotationNo;
END //

CREATE OR REPLACE PROCEDURE spGetGeneralQuestionDetailsByQuotationId(IN QuotationId INT)
BEGIN
    SELECT g.* FROM GeneralQuestion g WHERE g.QuotationId = QuotationId;
END //

-- Entry answers; the caller spells the parameter quatationId.
CREATE OR REPLACE PROCEDURE spGetEntryDetails(IN quatationId INT)
BEGIN
    SELECT e.* FROM EntryQuestion e WHERE e.QuotationId = quatationId;
END //

CREATE OR REPLACE PROCEDURE spGetEventQuestionDetails(IN QuotationId INT)
BEGIN
    SELECT e.* FROM EventQuestion e WHERE e.QuotationId = QuotationId;
END //

CREATE OR REPLACE PROCEDURE spGetPublicLiabilityQuestionDetails(IN QuotationId INT)
BEGIN
    SELECT p.* FROM PublicLiabilityQuestion p WHERE p.QuotationId = QuotationId;
END //

CREATE OR REPLACE PROCEDURE spGetFireworkQuestionDetails(IN QuotationId INT)
BEGIN
    SELECT f.* FROM FireworkAdditionalEventQuestion f WHERE f.QuotationId = QuotationId;
END //

CREATE OR REPLACE PROCEDURE spGetEmployersLiabilityQuestionDetails(IN QuotationId INT)
BEGIN
    SELECT e.* FROM EmployerLiabilityQuestion e WHERE e.QuotationId = QuotationId;
END //

CREATE OR REPLACE PROCEDURE spGetCancellationLiabilityQuestionDetails(IN QuotationId INT)
BEGIN
    SELECT c.* FROM CancellationQuestion c WHERE c.QuotationId = QuotationId;
END //

CREATE OR REPLACE PROCEDURE spGetPropertyLiabilityQuestionDetails(IN QuotationId INT)
BEGIN
    SELECT p.* FROM PropertyQuestion p WHERE p.QuotationId = QuotationId;
END //

CREATE OR REPLACE PROCEDURE spGetSummaryQuestionDetails(IN QuotationId INT)
BEGIN
    SELECT s.* FROM SummaryQuestion s WHERE s.QuotationId = QuotationId;
END //

-- Non-appearance rows saved by spSaveNonAppearanceDetails.
CREATE OR REPLACE PROCEDURE spGetNonAppearanceQuestionDetails(IN QuotationId INT)
BEGIN
    SELECT n.* FROM NonAppearanceQuestion n WHERE n.QuotationId = QuotationId;
END //

-- Special conditions

-- The active special conditions (third column: the description).
CREATE OR REPLACE PROCEDURE spPopulateSpecialConditions()
BEGIN
    SELECT s.SpecialConditionId, s.SpecialConditionName, s.SpecialConditionDescription
    FROM SpecialCondition s WHERE s.IsActive ORDER BY s.SpecialConditionName;
END //

CREATE OR REPLACE PROCEDURE spPopulateSpecialConditionsById(IN SpecialConditionId INT)
BEGIN
    SELECT s.SpecialConditionId, s.SpecialConditionName, s.SpecialConditionDescription
    FROM SpecialCondition s WHERE s.SpecialConditionId = SpecialConditionId;
END //

-- The special conditions saved for a quotation by spSaveSpecialConditions.
CREATE OR REPLACE PROCEDURE spGetSpecialConditions(IN QuotationId INT)
BEGIN
    SELECT c.* FROM QuotationSpecialCondition c WHERE c.QuotationId = QuotationId;
END //

-- Status

CREATE OR REPLACE PROCEDURE spUpdateQuotationDetails(IN QuotationId INT, IN IsUnderWriterRefer BOOLEAN, IN IsCurrent BOOLEAN)
BEGIN
    UPDATE Quotation q SET q.IsUnderWriterRefer = IsUnderWriterRefer, q.IsCurrent = IsCurrent WHERE q.QuotationId = QuotationId;
END //

CREATE OR REPLACE PROCEDURE spUpdateExpiredQuotationDetails(IN QuotationNo VARCHAR(255), IN IsExpired BOOLEAN)
BEGIN
    UPDATE Quotation q SET q.IsExpired = IsExpired WHERE q.QuotationNo = QuotationNo;
END //

-- Replaces the quotation's subject-to row and marks the quotation subject to it.
CREATE OR REPLACE PROCEDURE spSaveSubjectTo(IN IsFirework BOOLEAN, IN QuotationId INT, IN VenueName VARCHAR(255), IN VenueAddress1 VARCHAR(255),
    IN VenueAddress2 VARCHAR(255), IN VenueAddress3 VARCHAR(255), IN VenueCity VARCHAR(255), IN VenueCounty VARCHAR(255),
    IN VenuePostcode VARCHAR(255), IN PublicLiabilitySuppliersPL INT, IN FireworkCompanyName VARCHAR(255), IN InsurancIndemnityLimit VARCHAR(255))
BEGIN
    REPLACE INTO SubjectToList (QuotationId, IsFirework, VenueName, VenueAddress1, VenueAddress2, VenueAddress3, VenueCity, VenueCounty, VenuePostcode, PublicLiabilitySuppliersPL, FireworkCompanyName, InsurancIndemnityLimit)
    VALUES (QuotationId, IsFirework, VenueName, VenueAddress1, VenueAddress2, VenueAddress3, VenueCity, VenueCounty, VenuePostcode, PublicLiabilitySuppliersPL, FireworkCompanyName, InsurancIndemnityLimit);
    UPDATE Quotation q SET q.IsSubjectTo = TRUE WHERE q.QuotationId = QuotationId;
END //

CREATE OR REPLACE PROCEDURE spSaveSubjectToList(IN QuotationId INT, IN VenueName VARCHAR(255), IN VenueAddress1 VARCHAR(255),
    IN VenueAddress2 VARCHAR(255), IN VenueAddress3 VARCHAR(255), IN VenueCity VARCHAR(255), IN VenueCounty VARCHAR(255),
    IN VenuePostcode VARCHAR(255), IN PublicLiabilitySuppliersPL INT, IN FireworkCompanyName VARCHAR(255), IN InsurancIndemnityLimit VARCHAR(255))
BEGIN
    CALL spSaveSubjectTo(FALSE, QuotationId, VenueName, VenueAddress1, VenueAddress2, VenueAddress3, VenueCity, VenueCounty, VenuePostcode, PublicLiabilitySuppliersPL, FireworkCompanyName, InsurancIndemnityLimit);
END //

CREATE OR REPLACE PROCEDURE spSaveSubjectToListFirework(IN QuotationId INT, IN VenueName VARCHAR(255), IN VenueAddress1 VARCHAR(255),
    IN VenueAddress2 VARCHAR(255), IN VenueAddress3 VARCHAR(255), IN VenueCity VARCHAR(255), IN VenueCounty VARCHAR(255),
    IN VenuePostcode VARCHAR(255), IN PublicLiabilitySuppliersPL INT, IN FireworkCompanyName VARCHAR(255), IN InsurancIndemnityLimit VARCHAR(255))
BEGIN
    CALL spSaveSubjectTo(TRUE, QuotationId, VenueName, VenueAddress1, VenueAddress2, VenueAddress3, VenueCity, VenueCounty, VenuePostcode, PublicLiabilitySuppliersPL, FireworkCompanyName, InsurancIndemnityLimit);
END //

-- Links between quotations and users (a user is known by a guid; a guest by the insured e-mail)

-- QuotationId is a comma-separated list of quotation ids, e.g. '12,15,17'; each gets the user.
CREATE OR REPLACE PROCEDURE spInsertUserGUIDIntoQuotation(IN UserGUID CHAR(36), IN QuotationId TEXT)
BEGIN
    UPDATE Quotation q SET q.UserId = UserGUID WHERE FIND_IN_SET(q.QuotationId, REPLACE(QuotationId, ' ', ''));
END //

CREATE OR REPLACE PROCEDURE spUpdateUserGUIDForRegistredUser(IN QuotationNo VARCHAR(255), IN UserID CHAR(36))
BEGIN
    UPDATE Quotation q SET q.UserId = UserID WHERE q.QuotationNo = QuotationNo;
END //

-- Gives the user the guest quotations (no user yet) whose insured e-mail is that e-mail.
CREATE OR REPLACE PROCEDURE spUpdateUserIDForUnLogedUser(IN Email VARCHAR(255), IN UserID CHAR(36))
BEGIN
    UPDATE Quotation q JOIN GeneralQuestion g ON g.QuotationId = q.QuotationId
    SET q.UserId = UserID WHERE g.Email = Email AND q.UserId IS NULL;
END //

CREATE OR REPLACE PROCEDURE spUpdateUserIDForQuotation(IN QuotationID INT, IN UserID CHAR(36))
BEGIN
    UPDATE Quotation q SET q.UserId = UserID WHERE q.QuotationId = QuotationID;
END //

-- Flag is 1 when the quotation with that number belongs to the user or has that insured e-mail, else 0.
CREATE OR REPLACE PROCEDURE spCheckQuotationByUserId(IN UserId CHAR(36), IN QuotationNo VARCHAR(255), IN EmailId VARCHAR(255), OUT Flag INT)
BEGIN
    SET Flag = EXISTS (SELECT 1 FROM Quotation q LEFT JOIN GeneralQuestion g ON g.QuotationId = q.QuotationId
                       WHERE q.QuotationNo = QuotationNo AND (q.UserId = UserId OR g.Email = EmailId));
END //

-- Flag is 1 when the quotation with that number has that insured e-mail, else 0.
CREATE OR REPLACE PROCEDURE spCheckQuotationForUnloggedUser(IN EmailId VARCHAR(255), IN QuotationNo VARCHAR(255), OUT Flag INT)
BEGIN
    SET Flag = EXISTS (SELECT 1 FROM Quotation q JOIN GeneralQuestion g ON g.QuotationId = q.QuotationId
                       WHERE q.QuotationNo = QuotationNo AND g.Email = EmailId);
END //

-- Flag is 1 when the insured e-mail already belongs to a registered user (a quotation with that insured
-- e-mail has a user), else 0.
CREATE OR REPLACE PROCEDURE spValidateInsuredEmailID(IN EmailId VARCHAR(255), OUT Flag INT)
BEGIN
    SET Flag = EXISTS (SELECT 1 FROM Quotation q JOIN GeneralQuestion g ON g.QuotationId = q.QuotationId
                       WHERE g.Email = EmailId AND q.UserId IS NOT NULL);
END //

-- Quote and policy lists (a policy is a purchased quotation)

-- A user's quotations (by user or insured e-mail) that are neither bought nor cancelled: IsLiveQuotes 1 lists
-- the live ones, 0 the expired ones (marked expired or past their valid date).
CREATE OR REPLACE PROCEDURE spPopulateQuotationByUserId(IN UserIdGuid CHAR(36), IN RoleId INT, IN Email VARCHAR(255), IN IsLiveQuotes INT)
BEGIN
    SELECT q.*, g.InsuredCompany, g.FirstName, g.LastName, g.Email
    FROM Quotation q LEFT JOIN GeneralQuestion g ON g.QuotationId = q.QuotationId
    WHERE (q.UserId = UserIdGuid OR g.Email = Email)
      AND NOT IFNULL(q.IsPolicyPurchased, FALSE) AND NOT IFNULL(q.IsCancelQuote, FALSE)
      AND (IFNULL(q.IsExpired, FALSE) OR IFNULL(q.QuoteValidDate < CURDATE(), FALSE)) = (IsLiveQuotes = 0)
    ORDER BY q.QuotationId DESC;
END //

-- A user's quotations (by user or insured e-mail) whose cancel flag is IsCancelQuote.
CREATE OR REPLACE PROCEDURE spPopulateCancelledQuotationByUserId(IN UserIdGuid CHAR(36), IN Email VARCHAR(255), IN IsCancelQuote INT)
BEGIN
    SELECT q.*, g.InsuredCompany, g.FirstName, g.LastName, g.Email
    FROM Quotation q LEFT JOIN GeneralQuestion g ON g.QuotationId = q.QuotationId
    WHERE (q.UserId = UserIdGuid OR g.Email = Email) AND IFNULL(q.IsCancelQuote, FALSE) = IsCancelQuote
    ORDER BY q.QuotationId DESC;
END //

CREATE OR REPLACE PROCEDURE spPopulateAllQuotatios()
BEGIN
    SELECT q.*, g.InsuredCompany, g.FirstName, g.LastName, g.Email
    FROM Quotation q LEFT JOIN GeneralQuestion g ON g.QuotationId = q.QuotationId
    ORDER BY q.QuotationId DESC;
END //

CREATE OR REPLACE PROCEDURE spPopulateAllPolicys()
BEGIN
    SELECT q.*, g.InsuredCompany, g.FirstName, g.LastName, g.Email
    FROM Quotation q LEFT JOIN GeneralQuestion g ON g.QuotationId = q.QuotationId
    WHERE q.IsPolicyPurchased
    ORDER BY q.QuotationId DESC;
END //

CREATE OR REPLACE PROCEDURE spPopulatePolicyByUserId(IN UserIdGuid CHAR(36))
BEGIN
    SELECT q.*, g.InsuredCompany, g.FirstName, g.LastName, g.Email
    FROM Quotation q LEFT JOIN GeneralQuestion g ON g.QuotationId = q.QuotationId
    WHERE q.UserId = UserIdGuid AND q.IsPolicyPurchased
    ORDER BY q.QuotationId DESC;
END //

-- Cover page: the insured company and address (general answers), the employee reference (quotation) and the
-- firework-category and risk-assessment answers (public liability answers).
CREATE OR REPLACE PROCEDURE UpdateCoverDetails(IN QuotationId INT, IN insuredCompany VARCHAR(255), IN insuredAddress1 VARCHAR(255),
    IN insuredAddress2 VARCHAR(255), IN insuredAddress3 VARCHAR(255), IN insuredCity VARCHAR(255), IN insuredCounty VARCHAR(255),
    IN insuredPostcode VARCHAR(255), IN employeeReferenceNumber VARCHAR(255), IN isCategoryFirework BOOLEAN, IN IsRiskAssessmentProduced BOOLEAN)
BEGIN
    UPDATE GeneralQuestion g SET g.InsuredCompany = insuredCompany, g.InsuredAddress1 = insuredAddress1, g.InsuredAddress2 = insuredAddress2,
        g.InsuredAddress3 = insuredAddress3, g.InsuredCity = insuredCity, g.InsuredCounty = insuredCounty, g.InsuredPostcode = insuredPostcode
    WHERE g.QuotationId = QuotationId;
    UPDATE Quotation q SET q.EmployeeReferenceNumber = employeeReferenceNumber WHERE q.QuotationId = QuotationId;
    UPDATE PublicLiabilityQuestion p SET p.IsCategoryFirework = isCategoryFirework, p.IsRiskAssessmentProduced = IsRiskAssessmentProduced
    WHERE p.QuotationId = QuotationId;
END //

-- ==== Quote screens, sign orders, documents and the outbound e-mail record; spPopulatePolicyDetailsById is in MasterPolicyDetails.sql ====

-- Users and rejection

-- UserId is the Guid of the web user with that e-mail, NULL when there is none.
CREATE OR REPLACE PROCEDURE spGetUserGUIDFromEmailId(IN EmailId VARCHAR(255), OUT UserId CHAR(36))
BEGIN
    SET UserId = (SELECT u.UserId FROM WebUser u WHERE u.Email = EmailId LIMIT 1);
END //

CREATE OR REPLACE PROCEDURE spUpdateQuoteRejectionFlag(IN QuotationId INT)
BEGIN
    UPDATE Quotation q SET q.IsRejected = TRUE WHERE q.QuotationId = QuotationId;
END //

-- Quote screens and documents

-- One row: the quotation with its insured (general answers) and its event and venue, with the names of the
-- insured country, venue country and event type. Shared by the screens and documents below.
CREATE OR REPLACE PROCEDURE spGetQuotationOverview(IN QuotationId INT)
BEGIN
    SELECT q.*, g.UserType, g.InsuredCompany, g.InsuredAddress1, g.InsuredAddress2, g.InsuredAddress3, g.InsuredCity,
        g.InsuredCounty, g.InsuredPostcode, g.InsuredCountryId, ic.CountryName AS InsuredCountryName,
        g.FirstName, g.LastName, g.Telephone, g.Email,
        e.EventTypeId, et.Name AS EventTypeName, e.EventTypeOther, e.EventName, e.VenueFromDate, e.VenueToDate,
        e.EventFromDate, e.EventToDate, e.VenueName, e.VenueAddress1, e.VenueAddress2, e.VenueAddress3, e.VenueCity,
        e.VenueCounty, e.VenuePostcode, e.VenueCountryId, vc.CountryName AS VenueCountryName
    FROM Quotation q
    LEFT JOIN GeneralQuestion g ON g.QuotationId = q.QuotationId
    LEFT JOIN EventQuestion e ON e.QuotationId = q.QuotationId
    LEFT JOIN Country ic ON ic.CountryId = g.InsuredCountryId
    LEFT JOIN Country vc ON vc.CountryId = e.VenueCountryId
    LEFT JOIN EventList et ON et.EventListId = e.EventTypeId
    WHERE q.QuotationId = QuotationId;
END //

CREATE OR REPLACE PROCEDURE spGetViewQuoteDetails(IN quatationId INT)
BEGIN
    CALL spGetQuotationOverview(quatationId);
END //

CREATE OR REPLACE PROCEDURE spGetCertificateDetailsByQuotationId(IN QuotationId INT)
BEGIN
    CALL spGetQuotationOverview(QuotationId);
END //

-- The event name and venue that the additional-questions screen edits.
CREATE OR REPLACE PROCEDURE spGetVenueDetails(IN quatationId INT)
BEGIN
    SELECT e.QuotationId, e.EventName, e.VenueName, e.VenueAddress1, e.VenueAddress2, e.VenueAddress3, e.VenueCity,
        e.VenueCounty, e.VenuePostcode, e.VenueCountryId, c.CountryName AS VenueCountryName
    FROM EventQuestion e LEFT JOIN Country c ON c.CountryId = e.VenueCountryId
    WHERE e.QuotationId = quatationId;
END //

-- The hole-in-one answers of the quotation, all columns.
CREATE OR REPLACE PROCEDURE spGetHoleInOneDetails(IN QuotationId INT)
BEGIN
    SELECT h.* FROM HoleInOneQuestion h WHERE h.QuotationId = QuotationId;
END //

CREATE OR REPLACE PROCEDURE spGetMainHoleDetails(IN QuotationId INT)
BEGIN
    SELECT h.MainHoleNumber, h.MainHoleLength, h.MainHolePrizeValue, h.MainHolePrizeDescription
    FROM HoleInOneQuestion h WHERE h.QuotationId = QuotationId;
END //

-- The main hole's and the five ancillary holes' numbers and lengths.
CREATE OR REPLACE PROCEDURE spGetHoleAndLengthDetails(IN quatationId INT)
BEGIN
    SELECT h.MainHoleNumber, h.MainHoleLength, h.HoleNumber1, h.HoleLength1, h.HoleNumber2, h.HoleLength2,
        h.HoleNumber3, h.HoleLength3, h.HoleNumber4, h.HoleLength4, h.HoleNumber5, h.HoleLength5
    FROM HoleInOneQuestion h WHERE h.QuotationId = quatationId;
END //

-- One row per ancillary hole that carries a prize (AncillaryPrizeId above 0), in hole order 1 to 5, with the
-- prize's description.
CREATE OR REPLACE PROCEDURE spGetAncillaryPrizeDescription(IN QuotationId INT)
BEGIN
    SELECT x.Hole, x.HoleNumber, x.HoleLength, x.AncillaryPrizeId, x.AncillaryPrizeValue, p.AncillaryPrizeDescription
    FROM (SELECT n.Hole,
              CASE n.Hole WHEN 1 THEN h.HoleNumber1 WHEN 2 THEN h.HoleNumber2 WHEN 3 THEN h.HoleNumber3
                  WHEN 4 THEN h.HoleNumber4 ELSE h.HoleNumber5 END AS HoleNumber,
              CASE n.Hole WHEN 1 THEN h.HoleLength1 WHEN 2 THEN h.HoleLength2 WHEN 3 THEN h.HoleLength3
                  WHEN 4 THEN h.HoleLength4 ELSE h.HoleLength5 END AS HoleLength,
              CASE n.Hole WHEN 1 THEN h.Hole1AncillaryPrizeId WHEN 2 THEN h.Hole2AncillaryPrizeId WHEN 3 THEN h.Hole3AncillaryPrizeId
                  WHEN 4 THEN h.Hole4AncillaryPrizeId ELSE h.Hole5AncillaryPrizeId END AS AncillaryPrizeId,
              CASE n.Hole WHEN 1 THEN h.Hole1AncillaryPrizeValue WHEN 2 THEN h.Hole2AncillaryPrizeValue WHEN 3 THEN h.Hole3AncillaryPrizeValue
                  WHEN 4 THEN h.Hole4AncillaryPrizeValue ELSE h.Hole5AncillaryPrizeValue END AS AncillaryPrizeValue
          FROM HoleInOneQuestion h
          CROSS JOIN (SELECT 1 AS Hole UNION ALL SELECT 2 UNION ALL SELECT 3 UNION ALL SELECT 4 UNION ALL SELECT 5) n
          WHERE h.QuotationId = QuotationId) x
    LEFT JOIN AncillaryPrize p ON p.AncillaryPrizeId = x.AncillaryPrizeId
    WHERE x.AncillaryPrizeId > 0
    ORDER BY x.Hole;
END //

-- The summary answers (loss history, declination, offences, declaration).
CREATE OR REPLACE PROCEDURE spGetSummaryDetails(IN QuotationId INT)
BEGIN
    SELECT s.* FROM SummaryQuestion s WHERE s.QuotationId = QuotationId;
END //

-- Three result sets: the quotation overview (spGetQuotationOverview; premiums and the sign upgrade's cost are
-- Quotation columns), the hole-in-one premium (entry answers), the sign delivery address.
CREATE OR REPLACE PROCEDURE spGetPaymentScreenDetails(IN quatationId INT)
BEGIN
    CALL spGetQuotationOverview(quatationId);
    SELECT n.* FROM EntryQuestion n WHERE n.QuotationId = quatationId;
    SELECT d.* FROM SignDelivery d WHERE d.QuotationId = quatationId;
END //

-- Updates the event name and venue (Country is the venue's county) and the five ancillary holes.
CREATE OR REPLACE PROCEDURE spUpdateAdditionalQuestionsDetails(IN QuotationId INT, IN EventName VARCHAR(255),
    IN VenueName VARCHAR(255), IN Address1 VARCHAR(255), IN Address2 VARCHAR(255), IN Address3 VARCHAR(255),
    IN City VARCHAR(255), IN Country VARCHAR(255), IN PostCode VARCHAR(255), IN VenueCountryId INT,
    IN HoleNumber1 INT, IN HoleNumber2 INT, IN HoleNumber3 INT, IN HoleNumber4 INT, IN HoleNumber5 INT,
    IN HoleLength1 INT, IN HoleLength2 INT, IN HoleLength3 INT, IN HoleLength4 INT, IN HoleLength5 INT,
    IN Hole1AncillaryPrizeId INT, IN Hole2AncillaryPrizeId INT, IN Hole3AncillaryPrizeId INT,
    IN Hole4AncillaryPrizeId INT, IN Hole5AncillaryPrizeId INT,
    IN Hole1AncillaryPrizeValue VARCHAR(255), IN Hole2AncillaryPrizeValue VARCHAR(255), IN Hole3AncillaryPrizeValue VARCHAR(255),
    IN Hole4AncillaryPrizeValue VARCHAR(255), IN Hole5AncillaryPrizeValue VARCHAR(255))
BEGIN
    UPDATE EventQuestion e SET e.EventName = EventName, e.VenueName = VenueName, e.VenueAddress1 = Address1,
        e.VenueAddress2 = Address2, e.VenueAddress3 = Address3, e.VenueCity = City, e.VenueCounty = Country,
        e.VenuePostcode = PostCode, e.VenueCountryId = VenueCountryId
    WHERE e.QuotationId = QuotationId;
    UPDATE HoleInOneQuestion h SET
        h.HoleNumber1 = HoleNumber1, h.HoleLength1 = HoleLength1, h.Hole1AncillaryPrizeId = Hole1AncillaryPrizeId, h.Hole1AncillaryPrizeValue = Hole1AncillaryPrizeValue,
        h.HoleNumber2 = HoleNumber2, h.HoleLength2 = HoleLength2, h.Hole2AncillaryPrizeId = Hole2AncillaryPrizeId, h.Hole2AncillaryPrizeValue = Hole2AncillaryPrizeValue,
        h.HoleNumber3 = HoleNumber3, h.HoleLength3 = HoleLength3, h.Hole3AncillaryPrizeId = Hole3AncillaryPrizeId, h.Hole3AncillaryPrizeValue = Hole3AncillaryPrizeValue,
        h.HoleNumber4 = HoleNumber4, h.HoleLength4 = HoleLength4, h.Hole4AncillaryPrizeId = Hole4AncillaryPrizeId, h.Hole4AncillaryPrizeValue = Hole4AncillaryPrizeValue,
        h.HoleNumber5 = HoleNumber5, h.HoleLength5 = HoleLength5, h.Hole5AncillaryPrizeId = Hole5AncillaryPrizeId, h.Hole5AncillaryPrizeValue = Hole5AncillaryPrizeValue
    WHERE h.QuotationId = QuotationId;
END //

-- Sign delivery and the sign-pack upgrade

CREATE OR REPLACE PROCEDURE spGetSignDeliveryDetails(IN quatationId INT)
BEGIN
    SELECT d.* FROM SignDelivery d WHERE d.QuotationId = quatationId;
END //

-- OtherCountry here is the delivery country's id.
CREATE OR REPLACE PROCEDURE spSignDeliveryDetails(IN QuotationId INT, IN ComapnyName VARCHAR(255), IN Address1 VARCHAR(255),
    IN Address2 VARCHAR(255), IN Address3 VARCHAR(255), IN City VARCHAR(255), IN Country VARCHAR(255), IN PostCode VARCHAR(255),
    IN OtherCountry INT, IN InsuredBusinessTypes SMALLINT, IN InsuredFSAStatus SMALLINT)
BEGIN
    INSERT INTO SignDelivery (QuotationId, ComapnyName, Address1, Address2, Address3, City, Country, PostCode, OtherCountry,
        InsuredBusinessTypes, InsuredFSAStatus)
    VALUES (QuotationId, ComapnyName, Address1, Address2, Address3, City, Country, PostCode, OtherCountry,
        InsuredBusinessTypes, InsuredFSAStatus);
END //

-- OtherCountry here is the name of a country outside the list.
CREATE OR REPLACE PROCEDURE spUpdateSignDeliveryDetails(IN QuotationId INT, IN ComapnyName VARCHAR(255), IN Address1 VARCHAR(255),
    IN Address2 VARCHAR(255), IN Address3 VARCHAR(255), IN City VARCHAR(255), IN Country VARCHAR(255), IN PostCode VARCHAR(255),
    IN OtherCountry VARCHAR(255), IN ContactName VARCHAR(255), IN ContactTelephone VARCHAR(255), IN IsSignOrderCompleted BOOLEAN)
BEGIN
    UPDATE SignDelivery d SET d.ComapnyName = ComapnyName, d.Address1 = Address1, d.Address2 = Address2, d.Address3 = Address3,
        d.City = City, d.Country = Country, d.PostCode = PostCode, d.OtherCountry = OtherCountry, d.ContactName = ContactName,
        d.ContactTelephone = ContactTelephone, d.IsSignOrderCompleted = IsSignOrderCompleted
    WHERE d.QuotationId = QuotationId;
END //

CREATE OR REPLACE PROCEDURE spUpdateUpgradeSignFlag(IN QuotationId INT, IN IsUpgrade BOOLEAN, IN SignCost DECIMAL(18,2), IN SignPackVersionId INT)
BEGIN
    UPDATE Quotation q SET q.IsUpgradeSignChecked = IsUpgrade, q.SignCost = SignCost, q.SignPackageVersionId = SignPackVersionId
    WHERE q.QuotationId = QuotationId;
END //

CREATE OR REPLACE PROCEDURE spGetIsUpgradeFlag(IN QuotationId INT)
BEGIN
    SELECT q.IsUpgradeSignChecked AS IsUpgrade, q.SignCost, q.SignPackageVersionId FROM Quotation q WHERE q.QuotationId = QuotationId;
END //

CREATE OR REPLACE PROCEDURE spSaveUpgradeSignOrder(IN QuotationId INT, IN PrizeDescription VARCHAR(255), IN SponsorsName VARCHAR(255),
    IN SponsorsImagePath VARCHAR(255), IN SponsorsLogoFileName VARCHAR(255), IN SponsorsImageFileName VARCHAR(255),
    IN IsUpgradeSignPack BOOLEAN, IN CreatedDate DATETIME)
BEGIN
    INSERT INTO UpgradeSignOrder (QuotationId, PrizeDescription, SponsorsName, SponsorsImagePath, SponsorsLogoFileName,
        SponsorsImageFileName, IsUpgradeSignPack, CreatedDate)
    VALUES (QuotationId, PrizeDescription, SponsorsName, SponsorsImagePath, SponsorsLogoFileName,
        SponsorsImageFileName, IsUpgradeSignPack, CreatedDate);
END //

CREATE OR REPLACE PROCEDURE spUpdateUpgradeSignOrder(IN QuotationId INT, IN PrizeDescription VARCHAR(255), IN SponsorsName VARCHAR(255),
    IN SponsorsImagePath VARCHAR(255), IN SponsorsLogoFileName VARCHAR(255), IN SponsorsImageFileName VARCHAR(255),
    IN IsUpgradeSignPack BOOLEAN, IN CreatedDate DATETIME)
BEGIN
    UPDATE UpgradeSignOrder u SET u.PrizeDescription = PrizeDescription, u.SponsorsName = SponsorsName,
        u.SponsorsImagePath = SponsorsImagePath, u.SponsorsLogoFileName = SponsorsLogoFileName,
        u.SponsorsImageFileName = SponsorsImageFileName, u.IsUpgradeSignPack = IsUpgradeSignPack, u.CreatedDate = CreatedDate
    WHERE u.QuotationId = QuotationId;
END //

CREATE OR REPLACE PROCEDURE spGetUpgradeSignDetails(IN QuotationId INT)
BEGIN
    SELECT u.* FROM UpgradeSignOrder u WHERE u.QuotationId = QuotationId;
END //

-- The sign order: the quotation's upgrade choice with its sign delivery and upgraded sign order, one row.
CREATE OR REPLACE PROCEDURE spGetSignOrderDetails(IN QuotationId INT)
BEGIN
    SELECT q.QuotationId, q.QuotationNo, q.IsUpgradeSignChecked, q.SignCost, q.SignPackageVersionId,
        d.ComapnyName, d.Address1, d.Address2, d.Address3, d.City, d.Country, d.PostCode, d.OtherCountry,
        d.ContactName, d.ContactTelephone, d.IsSignOrderCompleted,
        u.PrizeDescription, u.SponsorsName, u.SponsorsImagePath, u.SponsorsLogoFileName, u.SponsorsImageFileName,
        u.IsUpgradeSignPack, u.CreatedDate
    FROM Quotation q
    LEFT JOIN SignDelivery d ON d.QuotationId = q.QuotationId
    LEFT JOIN UpgradeSignOrder u ON u.QuotationId = q.QuotationId
    WHERE q.QuotationId = QuotationId;
END //

-- Three result sets: the quotation overview, the hole-in-one answers, the sign order (spGetSignOrderDetails).
CREATE OR REPLACE PROCEDURE spGetQuotationDetailsForSignOrder(IN QuotationId INT)
BEGIN
    CALL spGetQuotationOverview(QuotationId);
    CALL spGetHoleInOneDetails(QuotationId);
    CALL spGetSignOrderDetails(QuotationId);
END //

-- Three result sets: the quotation overview, the hole-in-one answers, the hole-in-one premium (entry answers).
CREATE OR REPLACE PROCEDURE spGetQuotationDetailsForCertificate(IN QuotationId INT)
BEGIN
    CALL spGetQuotationOverview(QuotationId);
    CALL spGetHoleInOneDetails(QuotationId);
    SELECT n.* FROM EntryQuestion n WHERE n.QuotationId = QuotationId;
END //

-- The same three result sets as spGetQuotationDetailsForCertificate, for the quotation QuotationNo.
CREATE OR REPLACE PROCEDURE spGetQuotationDetailsForQuoteEmailDocument(IN QuotationNo VARCHAR(255))
BEGIN
    CALL spGetQuotationDetailsForCertificate((SELECT q.QuotationId FROM Quotation q WHERE q.QuotationNo = QuotationNo));
END //

-- The documents for a policy, insured country and venue country (a NULL key column in the library matches any).
CREATE OR REPLACE PROCEDURE spGetDocumentsPath(IN inSuredCountryId INT, IN venueCountryId INT, IN policyMasterId INT)
BEGIN
    SELECT d.DocumentLibraryId, d.DocumentName, d.DocumentPath
    FROM DocumentLibrary d
    WHERE (d.PolicyMasterId IS NULL OR d.PolicyMasterId = policyMasterId)
      AND (d.InsuredCountryId IS NULL OR d.InsuredCountryId = inSuredCountryId)
      AND (d.VenueCountryId IS NULL OR d.VenueCountryId = venueCountryId)
    ORDER BY d.DocumentName;
END //

-- Outbound e-mail and quotation lists

CREATE OR REPLACE PROCEDURE spSaveSendEmailDetails(IN QuotationId INT, IN FirstName VARCHAR(255), IN LastName VARCHAR(255),
    IN EmailTo VARCHAR(255), IN EventDate DATETIME, IN EmailFrom VARCHAR(255), IN EmailSubject VARCHAR(255), IN EmailCC VARCHAR(255))
BEGIN
    INSERT INTO OutboundEmail (QuotationId, FirstName, LastName, EmailTo, EventDate, EmailFrom, EmailSubject, EmailCC)
    VALUES (QuotationId, FirstName, LastName, EmailTo, EventDate, EmailFrom, EmailSubject, EmailCC);
END //

-- The generated quotations still open (current, active, neither bought, cancelled nor rejected), newest first,
-- with the insured's name and e-mail and the event date.
CREATE OR REPLACE PROCEDURE spGetGeneratedQuotation()
BEGIN
    SELECT q.QuotationId, q.QuotationNo, q.QuoteDate, q.QuoteValidDate, g.FirstName, g.LastName, g.Email, e.EventName, e.EventFromDate
    FROM Quotation q
    LEFT JOIN GeneralQuestion g ON g.QuotationId = q.QuotationId
    LEFT JOIN EventQuestion e ON e.QuotationId = q.QuotationId
    WHERE q.IsCurrent AND q.IsActive AND NOT q.IsPolicyPurchased AND NOT q.IsCancelQuote AND NOT q.IsRejected
    ORDER BY q.QuotationId DESC;
END //

-- The quotations referred to an underwriter that are neither bought, cancelled nor rejected: IsLiveQuotes 1 lists
-- the live ones, 0 the expired ones (marked expired or past their valid date). Newest first.
CREATE OR REPLACE PROCEDURE spPopulateQuotationForForUnderwriter(IN IsLiveQuotes INT)
BEGIN
    SELECT q.*, g.InsuredCompany, g.FirstName, g.LastName, g.Email, e.EventName, e.EventFromDate
    FROM Quotation q
    LEFT JOIN GeneralQuestion g ON g.QuotationId = q.QuotationId
    LEFT JOIN EventQuestion e ON e.QuotationId = q.QuotationId
    WHERE q.IsUnderWriterRefer AND NOT q.IsPolicyPurchased AND NOT q.IsCancelQuote AND NOT q.IsRejected
      AND (IFNULL(q.IsExpired, FALSE) OR IFNULL(q.QuoteValidDate < CURDATE(), FALSE)) = (IsLiveQuotes = 0)
    ORDER BY q.QuotationId DESC;
END //

DELIMITER ;
