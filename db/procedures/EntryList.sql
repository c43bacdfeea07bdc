-- Procedures called by src/Windows/EntryList.cs.
DELIMITER //

-- The entries of one declaration.
CREATE OR REPLACE PROCEDURE spPopulateEntry(IN DeclarationId INT)
BEGIN
    SELECT e.* FROM Entry e WHERE e.DeclarationId = DeclarationId ORDER BY e.EntryId;
END //

-- One entry of the declaration.
CREATE OR REPLACE PROCEDURE spGetEntryDetailsById(IN EntryId INT, IN DeclarationId INT)
BEGIN
    SELECT e.* FROM Entry e WHERE e.EntryId = EntryId AND e.DeclarationId = DeclarationId;
END //

-- Inserts a new entry when no id is given, else updates that entry; EntryIdOutput is its id.
CREATE OR REPLACE PROCEDURE spCreateEntryDetails(
    IN EntryId INT, OUT EntryIdOutput INT, IN DeclarationId INT, IN CreationDate DATETIME, IN EntryTypeId INT, IN CountryId INT,
    IN ExchangeRate DOUBLE, IN EarntPremiumMonths INT, IN Premium DECIMAL(18,2), IN Settled BOOLEAN,
    IN TaxRate DECIMAL(18,2), IN TaxAmount DECIMAL(18,2), IN chkTaxDuetoUW BOOLEAN,
    IN TaxAmountDuetoUW DECIMAL(18,2), IN TaxAmountDue DECIMAL(18,2), IN PolicyFeeId INT,
    IN PolicyFeeAmount DECIMAL(18,2), IN CommissionRate DECIMAL(18,2), IN CommissionAmount DECIMAL(18,2),
    IN AdditionalPaymentId INT, IN AdditionalPaymentAmount DECIMAL(18,2), IN TotalDuetoFENNORO DECIMAL(18,2),
    IN PaymentDueDate DATETIME, IN PremiumPaymentWarrenty BOOLEAN, IN CancellationAmount DECIMAL(18,2),
    IN AllRisksAmount DECIMAL(18,2), IN TerrorismAmount DECIMAL(18,2),
    IN PublicLiabilityAmount DECIMAL(18,2), IN EmployersLiabilityAmount DECIMAL(18,2),
    IN NationalMourning DECIMAL(18,2), IN CommunicableDiseases DECIMAL(18,2), IN Aggregate DECIMAL(18,2),
    IN NonAppearanceAmount DECIMAL(18,2), IN ContractBonusAmount DECIMAL(18,2), IN Cyber DECIMAL(18,2),
    IN Revision DECIMAL(18,2), IN PropertyAmount DECIMAL(18,2), IN QuotationDate DATETIME,
    IN OrderDate DATETIME, IN ConfirmationOrderDate DATETIME, IN PolicyIssueDate DATETIME, IN CurrencyId INT,
    IN TransactionCurrencyId INT, IN USDExchangeRate DOUBLE, IN TaxOnInsurersRate DECIMAL(18,2),
    IN TaxOnInsurersAmount DECIMAL(18,2), IN TaxOnInsurersUW BOOLEAN, IN TaxOnInsurersUWAmount DECIMAL(18,2),
    IN TotalInsuranceDue DECIMAL(18,2), IN CancellationId INT, IN CancelledDate DATETIME,
    IN WindAmount DECIMAL(18,2), IN EarthquakeAmount DECIMAL(18,2), IN NCBRAmount DECIMAL(18,2),
    IN PrizeAmount DECIMAL(18,2), IN AssetProtectionAmount DECIMAL(18,2), IN RiskCodeId INT,
    IN Comments TEXT, IN InstalmentNumber VARCHAR(255), IN UserId INT, IN SignPackageVersionId INT,
    IN SignCost DECIMAL(18,2), IN ProductCodeId INT, IN LloydRiskCodeId INT, IN CurrentEntryId INT,
    IN TransactionTypeId INT, IN EURExchangeRate DECIMAL(18,6), IN TotalGWP DECIMAL(18,2),
    IN ExcessDeductible DECIMAL(18,2), IN ExcessDedBasisId INT, IN AHOnePerson DECIMAL(18,2),
    IN AHDealth DECIMAL(18,2), IN AHPTDBenefit DECIMAL(18,2), IN AHTTDBenefit DECIMAL(18,2),
    IN AHMEBenefit DECIMAL(18,2), IN APRAProductTypeId INT, IN SACoverTypeIdLevel1 INT,
    IN SACoverTypeIdLevel2 INT, IN SACoverTypeIdLevel3 INT, IN IntroducerRate DECIMAL(18,2),
    IN IntroducerAmount DECIMAL(18,2), IN Wildfire DECIMAL(18,2), IN RiotCivilCommotion DECIMAL(18,2),
    IN PoliticalViolence DECIMAL(18,2), IN IsFromCreditDebitCancel BOOLEAN)
BEGIN
    IF EntryId IS NULL OR EntryId <= 0 THEN
        INSERT INTO Entry (DeclarationId, CreationDate, EntryTypeId, CountryId, ExchangeRate, EarntPremiumMonths, Premium,
            Settled, TaxRate, TaxAmount, chkTaxDuetoUW, TaxAmountDuetoUW, TaxAmountDue, PolicyFeeId,
            PolicyFeeAmount, CommissionRate, CommissionAmount, AdditionalPaymentId, AdditionalPaymentAmount,
            TotalDuetoFENNORO, PaymentDueDate, PremiumPaymentWarrenty, CancellationAmount, AllRisksAmount,
            TerrorismAmount, PublicLiabilityAmount, EmployersLiabilityAmount, NationalMourning,
            CommunicableDiseases, Aggregate, NonAppearanceAmount, ContractBonusAmount, Cyber, Revision,
            PropertyAmount, QuotationDate, OrderDate, ConfirmationOrderDate, PolicyIssueDate, CurrencyId,
            TransactionCurrencyId, USDExchangeRate, TaxOnInsurersRate, TaxOnInsurersAmount, TaxOnInsurersUW,
            TaxOnInsurersUWAmount, TotalInsuranceDue, CancellationId, CancelledDate, WindAmount,
            EarthquakeAmount, NCBRAmount, PrizeAmount, AssetProtectionAmount, RiskCodeId, Comments,
            InstalmentNumber, UserId, SignPackageVersionId, SignCost, ProductCodeId, LloydRiskCodeId,
            CurrentEntryId, TransactionTypeId, EURExchangeRate, TotalGWP, ExcessDeductible, ExcessDedBasisId,
            AHOnePerson, AHDealth, AHPTDBenefit, AHTTDBenefit, AHMEBenefit, APRAProductTypeId,
            SACoverTypeIdLevel1, SACoverTypeIdLevel2, SACoverTypeIdLevel3, IntroducerRate, IntroducerAmount,
            Wildfire, RiotCivilCommotion, PoliticalViolence, IsFromCreditDebitCancel)
        VALUES (DeclarationId, CreationDate, EntryTypeId, CountryId, ExchangeRate, EarntPremiumMonths, Premium,
            Settled, TaxRate, TaxAmount, chkTaxDuetoUW, TaxAmountDuetoUW, TaxAmountDue, PolicyFeeId,
            PolicyFeeAmount, CommissionRate, CommissionAmount, AdditionalPaymentId, AdditionalPaymentAmount,
            TotalDuetoFENNORO, PaymentDueDate, PremiumPaymentWarrenty, CancellationAmount, AllRisksAmount,
            TerrorismAmount, PublicLiabilityAmount, EmployersLiabilityAmount, NationalMourning,
            CommunicableDiseases, Aggregate, NonAppearanceAmount, ContractBonusAmount, Cyber, Revision,
            PropertyAmount, QuotationDate, OrderDate, ConfirmationOrderDate, PolicyIssueDate, CurrencyId,
            TransactionCurrencyId, USDExchangeRate, TaxOnInsurersRate, TaxOnInsurersAmount, TaxOnInsurersUW,
            TaxOnInsurersUWAmount, TotalInsuranceDue, CancellationId, CancelledDate, WindAmount,
            EarthquakeAmount, NCBRAmount, PrizeAmount, AssetProtectionAmount, RiskCodeId, Comments,
            InstalmentNumber, UserId, SignPackageVersionId, SignCost, ProductCodeId, LloydRiskCodeId,
            CurrentEntryId, TransactionTypeId, EURExchangeRate, TotalGWP, ExcessDeductible, ExcessDedBasisId,
            AHOnePerson, AHDealth, AHPTDBenefit, AHTTDBenefit, AHMEBenefit, APRAProductTypeId,
            SACoverTypeIdLevel1, SACoverTypeIdLevel2, SACoverTypeIdLevel3, IntroducerRate, IntroducerAmount,
            Wildfire, RiotCivilCommotion, PoliticalViolence, IsFromCreditDebitCancel);
        SET EntryIdOutput = LAST_INSERT_ID();
    ELSE
        UPDATE Entry t SET
            t.DeclarationId = DeclarationId, t.CreationDate = CreationDate, t.EntryTypeId = EntryTypeId,
            t.CountryId = CountryId, t.ExchangeRate = ExchangeRate,
            t.EarntPremiumMonths = EarntPremiumMonths, t.Premium = Premium, t.Settled = Settled,
            t.TaxRate = TaxRate, t.TaxAmount = TaxAmount, t.chkTaxDuetoUW = chkTaxDuetoUW,
            t.TaxAmountDuetoUW = TaxAmountDuetoUW, t.TaxAmountDue = TaxAmountDue,
            t.PolicyFeeId = PolicyFeeId, t.PolicyFeeAmount = PolicyFeeAmount,
            t.CommissionRate = CommissionRate, t.CommissionAmount = CommissionAmount,
            t.AdditionalPaymentId = AdditionalPaymentId, t.AdditionalPaymentAmount = AdditionalPaymentAmount,
            t.TotalDuetoFENNORO = TotalDuetoFENNORO, t.PaymentDueDate = PaymentDueDate,
            t.PremiumPaymentWarrenty = PremiumPaymentWarrenty, t.CancellationAmount = CancellationAmount,
            t.AllRisksAmount = AllRisksAmount, t.TerrorismAmount = TerrorismAmount,
            t.PublicLiabilityAmount = PublicLiabilityAmount,
            t.EmployersLiabilityAmount = EmployersLiabilityAmount, t.NationalMourning = NationalMourning,
            t.CommunicableDiseases = CommunicableDiseases, t.Aggregate = Aggregate,
            t.NonAppearanceAmount = NonAppearanceAmount, t.ContractBonusAmount = ContractBonusAmount,
            t.Cyber = Cyber, t.Revision = Revision, t.PropertyAmount = PropertyAmount,
            t.QuotationDate = QuotationDate, t.OrderDate = OrderDate,
            t.ConfirmationOrderDate = ConfirmationOrderDate, t.PolicyIssueDate = PolicyIssueDate,
            t.CurrencyId = CurrencyId, t.TransactionCurrencyId = TransactionCurrencyId,
            t.USDExchangeRate = USDExchangeRate, t.TaxOnInsurersRate = TaxOnInsurersRate,
            t.TaxOnInsurersAmount = TaxOnInsurersAmount, t.TaxOnInsurersUW = TaxOnInsurersUW,
            t.TaxOnInsurersUWAmount = TaxOnInsurersUWAmount, t.TotalInsuranceDue = TotalInsuranceDue,
            t.CancellationId = CancellationId, t.CancelledDate = CancelledDate, t.WindAmount = WindAmount,
            t.EarthquakeAmount = EarthquakeAmount, t.NCBRAmount = NCBRAmount, t.PrizeAmount = PrizeAmount,
            t.AssetProtectionAmount = AssetProtectionAmount, t.RiskCodeId = RiskCodeId,
            t.Comments = Comments, t.InstalmentNumber = InstalmentNumber, t.UserId = UserId,
            t.SignPackageVersionId = SignPackageVersionId, t.SignCost = SignCost,
            t.ProductCodeId = ProductCodeId, t.LloydRiskCodeId = LloydRiskCodeId,
            t.CurrentEntryId = CurrentEntryId, t.TransactionTypeId = TransactionTypeId,
            t.EURExchangeRate = EURExchangeRate, t.TotalGWP = TotalGWP,
            t.ExcessDeductible = ExcessDeductible, t.ExcessDedBasisId = ExcessDedBasisId,
            t.AHOnePerson = AHOnePerson, t.AHDealth = AHDealth, t.AHPTDBenefit = AHPTDBenefit,
            t.AHTTDBenefit = AHTTDBenefit, t.AHMEBenefit = AHMEBenefit,
            t.APRAProductTypeId = APRAProductTypeId, t.SACoverTypeIdLevel1 = SACoverTypeIdLevel1,
            t.SACoverTypeIdLevel2 = SACoverTypeIdLevel2, t.SACoverTypeIdLevel3 = SACoverTypeIdLevel3,
            t.IntroducerRate = IntroducerRate, t.IntroducerAmount = IntroducerAmount, t.Wildfire = Wildfire,
            t.RiotCivilCommotion = RiotCivilCommotion, t.PoliticalViolence = PoliticalViolence,
            t.IsFromCreditDebitCancel = IsFromCreditDebitCancel
        WHERE t.EntryId = EntryId;
        SET EntryIdOutput = EntryId;
    END IF;
END //

-- Deletes the entry; Result is the number of entries deleted.
CREATE OR REPLACE PROCEDURE spDeleteEntryDetails(IN EntryId INT, OUT Result INT)
BEGIN
    DELETE e FROM Entry e WHERE e.EntryId = EntryId;
    SET Result = ROW_COUNT();
END //

-- Inserts an entry from the web quote; the fields it does not send stay NULL.
CREATE OR REPLACE PROCEDURE spCreateEntryDetailsForWeb(
    IN DeclarationId INT, IN CreationDate DATETIME, IN EntryTypeId INT, IN CountryId INT,
    IN ExchangeRate DOUBLE, IN EarntPremiumMonths INT, IN Premium DECIMAL(18,2), IN Settled BOOLEAN,
    IN TaxRate DECIMAL(18,2), IN TaxAmount DECIMAL(18,2), IN TaxAmountDuetoUW DECIMAL(18,2),
    IN TaxAmountDue DECIMAL(18,2), IN PolicyFeeId INT, IN PolicyFeeAmount DECIMAL(18,2),
    IN CommissionRate DECIMAL(18,2), IN CommissionAmount DECIMAL(18,2), IN AdditionalPaymentId INT,
    IN AdditionalPaymentAmount DECIMAL(18,2), IN TotalDuetoFENNORO DECIMAL(18,2), IN PaymentDueDate DATETIME,
    IN PremiumPaymentWarrenty BOOLEAN, IN CancellationAmount DECIMAL(18,2), IN AllRisksAmount DECIMAL(18,2),
    IN TerrorismAmount DECIMAL(18,2), IN PublicLiabilityAmount DECIMAL(18,2),
    IN EmployersLiabilityAmount DECIMAL(18,2), IN NationalMourning DECIMAL(18,2),
    IN CommunicableDiseases DECIMAL(18,2), IN Aggregate DECIMAL(18,2), IN NonAppearanceAmount DECIMAL(18,2),
    IN ContractBonusAmount DECIMAL(18,2), IN PropertyAmount DECIMAL(18,2))
BEGIN
    INSERT INTO Entry (DeclarationId, CreationDate, EntryTypeId, CountryId, ExchangeRate, EarntPremiumMonths, Premium,
        Settled, TaxRate, TaxAmount, TaxAmountDuetoUW, TaxAmountDue, PolicyFeeId, PolicyFeeAmount,
        CommissionRate, CommissionAmount, AdditionalPaymentId, AdditionalPaymentAmount, TotalDuetoFENNORO,
        PaymentDueDate, PremiumPaymentWarrenty, CancellationAmount, AllRisksAmount, TerrorismAmount,
        PublicLiabilityAmount, EmployersLiabilityAmount, NationalMourning, CommunicableDiseases, Aggregate,
        NonAppearanceAmount, ContractBonusAmount, PropertyAmount)
    VALUES (DeclarationId, CreationDate, EntryTypeId, CountryId, ExchangeRate, EarntPremiumMonths, Premium,
        Settled, TaxRate, TaxAmount, TaxAmountDuetoUW, TaxAmountDue, PolicyFeeId, PolicyFeeAmount,
        CommissionRate, CommissionAmount, AdditionalPaymentId, AdditionalPaymentAmount, TotalDuetoFENNORO,
        PaymentDueDate, PremiumPaymentWarrenty, CancellationAmount, AllRisksAmount, TerrorismAmount,
        PublicLiabilityAmount, EmployersLiabilityAmount, NationalMourning, CommunicableDiseases, Aggregate,
        NonAppearanceAmount, ContractBonusAmount, PropertyAmount);
END //

-- Updates the web quote's entries: those of the declaration, when it is the quotation's
-- declaration. The fields it does not send keep their values.
CREATE OR REPLACE PROCEDURE spUpdateEntryDetailsForWeb(
    IN QuotationId INT, IN DeclarationId INT, IN CreationDate DATETIME, IN EntryTypeId INT, IN CountryId INT,
    IN ExchangeRate DOUBLE, IN EarntPremiumMonths INT, IN Premium DECIMAL(18,2), IN Settled BOOLEAN,
    IN TaxRate DECIMAL(18,2), IN TaxAmountDuetoUW DECIMAL(18,2), IN PolicyFeeId INT,
    IN AdditionalPaymentId INT, IN AdditionalPaymentAmount DECIMAL(18,2), IN PaymentDueDate DATETIME,
    IN PremiumPaymentWarrenty BOOLEAN, IN CancellationAmount DECIMAL(18,2), IN AllRisksAmount DECIMAL(18,2),
    IN TerrorismAmount DECIMAL(18,2), IN PublicLiabilityAmount DECIMAL(18,2),
    IN EmployersLiabilityAmount DECIMAL(18,2), IN NationalMourning DECIMAL(18,2),
    IN CommunicableDiseases DECIMAL(18,2), IN NonAppearanceAmount DECIMAL(18,2),
    IN ContractBonusAmount DECIMAL(18,2), IN PropertyAmount DECIMAL(18,2))
BEGIN
    UPDATE Entry t JOIN Declaration d ON d.DeclarationId = t.DeclarationId SET
        t.CreationDate = CreationDate, t.EntryTypeId = EntryTypeId, t.CountryId = CountryId,
        t.ExchangeRate = ExchangeRate, t.EarntPremiumMonths = EarntPremiumMonths, t.Premium = Premium,
        t.Settled = Settled, t.TaxRate = TaxRate, t.TaxAmountDuetoUW = TaxAmountDuetoUW,
        t.PolicyFeeId = PolicyFeeId, t.AdditionalPaymentId = AdditionalPaymentId,
        t.AdditionalPaymentAmount = AdditionalPaymentAmount, t.PaymentDueDate = PaymentDueDate,
        t.PremiumPaymentWarrenty = PremiumPaymentWarrenty, t.CancellationAmount = CancellationAmount,
        t.AllRisksAmount = AllRisksAmount, t.TerrorismAmount = TerrorismAmount,
        t.PublicLiabilityAmount = PublicLiabilityAmount,
        t.EmployersLiabilityAmount = EmployersLiabilityAmount, t.NationalMourning = NationalMourning,
        t.CommunicableDiseases = CommunicableDiseases, t.NonAppearanceAmount = NonAppearanceAmount,
        t.ContractBonusAmount = ContractBonusAmount, t.PropertyAmount = PropertyAmount
    WHERE t.DeclarationId = DeclarationId AND d.QuotationId = QuotationId;
END //

DELIMITER ;
