-- Procedures called by src/QuestionTransaction.cs and its pieces .2 to .5.
DELIMITER //

-- Starts a quote: inserts the quotation; QuotationId is its new id.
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

DELIMITER ;
