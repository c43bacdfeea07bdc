-- Procedures called by src/QuestionTransaction.cs and its pieces .2 to .5.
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

DELIMITER ;
