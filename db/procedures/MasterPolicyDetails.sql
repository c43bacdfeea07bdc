-- Procedures called by src/Windows/MasterPolicyDetails.cs (and spPopulatePolicyDetailsById by
-- QuestionTransaction.SignOrdersAndDocuments.cs).
DELIMITER //

-- Inserts a new policy when no id is given, else updates that policy; NewMasterPolicyId is its id.
-- A certificate number that another policy already has saves nothing and sets IsExists to 1.
CREATE OR REPLACE PROCEDURE spCreateMasterPolicyDetails(IN MasterPolicyId INT, IN CertificateNo VARCHAR(255), IN SOBTypeId INT, IN SOBBrokerId INT,
    IN SOBContactId INT, IN SOBForeignBrokerId INT, IN ReassuranceTypeId INT, IN PolicyTypeId INT, IN RenewalTypeId INT, IN InvoiceMethodId INT,
    IN InvoiceCompanyId INT, IN IntroducerId INT, IN InvoiceBrokerId INT, IN InvoiceIntroducerId INT, IN InvoiceAssuredId INT,
    IN StartDate DATETIME, IN EndDate DATETIME, IN TotalSumInsured DECIMAL(18,2), IN CancellationAmount DECIMAL(18,2),
    IN NonAppearanceAmount DECIMAL(18,2), IN AllRisksAmount DECIMAL(18,2), IN PublicLiabilityAmount DECIMAL(18,2),
    IN EmployersLiabilityAmount DECIMAL(18,2), IN ContractBonusAmount DECIMAL(18,2), IN ConsultantId INT, IN DivisionId INT, IN UMR VARCHAR(255),
    IN ClassOfBusinessId INT, IN BusinessStreamId INT, IN RenewedAnnual BOOLEAN, IN PrizeAmount DECIMAL(18,2), IN CoverholderID INT,
    IN PromoCode VARCHAR(255), IN ApplicationSourceId INT, IN GCLID VARCHAR(255), IN AdvertiseLinkId INT, IN MarketingCampaignKeywords VARCHAR(255),
    IN NonRenewalID INT, IN SurplusLinesLicence VARCHAR(255), OUT IsExists INT, OUT NewMasterPolicyId INT, IN PolicyBasisId INT)
BEGIN
    IF EXISTS (SELECT 1 FROM MasterPolicy m WHERE m.CertificateNo = CertificateNo AND (MasterPolicyId IS NULL OR m.MasterPolicyId <> MasterPolicyId)) THEN
        SET IsExists = 1;
    ELSEIF MasterPolicyId IS NULL OR MasterPolicyId <= 0 THEN
        INSERT INTO MasterPolicy (CertificateNo, SOBTypeId, SOBBrokerId, SOBContactId, SOBForeignBrokerId, ReassuranceTypeId, PolicyTypeId, RenewalTypeId,
            InvoiceMethodId, InvoiceCompanyId, IntroducerId, InvoiceBrokerId, InvoiceIntroducerId, InvoiceAssuredId, StartDate, EndDate, TotalSumInsured,
            CancellationAmount, NonAppearanceAmount, AllRisksAmount, PublicLiabilityAmount, EmployersLiabilityAmount, ContractBonusAmount, ConsultantId,
            DivisionId, UMR, ClassOfBusinessId, BusinessStreamId, RenewedAnnual, PrizeAmount, CoverholderID, PromoCode, ApplicationSourceId, GCLID,
            AdvertiseLinkId, MarketingCampaignKeywords, NonRenewalID, SurplusLinesLicence, PolicyBasisId)
        VALUES (CertificateNo, SOBTypeId, SOBBrokerId, SOBContactId, SOBForeignBrokerId, ReassuranceTypeId, PolicyTypeId, RenewalTypeId,
            InvoiceMethodId, InvoiceCompanyId, IntroducerId, InvoiceBrokerId, InvoiceIntroducerId, InvoiceAssuredId, StartDate, EndDate, TotalSumInsured,
            CancellationAmount, NonAppearanceAmount, AllRisksAmount, PublicLiabilityAmount, EmployersLiabilityAmount, ContractBonusAmount, ConsultantId,
            DivisionId, UMR, ClassOfBusinessId, BusinessStreamId, RenewedAnnual, PrizeAmount, CoverholderID, PromoCode, ApplicationSourceId, GCLID,
            AdvertiseLinkId, MarketingCampaignKeywords, NonRenewalID, SurplusLinesLicence, PolicyBasisId);
        SET IsExists = 0, NewMasterPolicyId = LAST_INSERT_ID();
    ELSE
        UPDATE MasterPolicy m SET m.CertificateNo = CertificateNo, m.SOBTypeId = SOBTypeId, m.SOBBrokerId = SOBBrokerId, m.SOBContactId = SOBContactId,
            m.SOBForeignBrokerId = SOBForeignBrokerId, m.ReassuranceTypeId = ReassuranceTypeId, m.PolicyTypeId = PolicyTypeId,
            m.RenewalTypeId = RenewalTypeId, m.InvoiceMethodId = InvoiceMethodId, m.InvoiceCompanyId = InvoiceCompanyId, m.IntroducerId = IntroducerId,
            m.InvoiceBrokerId = InvoiceBrokerId, m.InvoiceIntroducerId = InvoiceIntroducerId, m.InvoiceAssuredId = InvoiceAssuredId,
            m.StartDate = StartDate, m.EndDate = EndDate, m.TotalSumInsured = TotalSumInsured, m.CancellationAmount = CancellationAmount,
            m.NonAppearanceAmount = NonAppearanceAmount, m.AllRisksAmount = AllRisksAmount, m.PublicLiabilityAmount = PublicLiabilityAmount,
            m.EmployersLiabilityAmount = EmployersLiabilityAmount, m.ContractBonusAmount = ContractBonusAmount, m.ConsultantId = ConsultantId,
            m.DivisionId = DivisionId, m.UMR = UMR, m.ClassOfBusinessId = ClassOfBusinessId, m.BusinessStreamId = BusinessStreamId,
            m.RenewedAnnual = RenewedAnnual, m.PrizeAmount = PrizeAmount, m.CoverholderID = CoverholderID, m.PromoCode = PromoCode,
            m.ApplicationSourceId = ApplicationSourceId, m.GCLID = GCLID, m.AdvertiseLinkId = AdvertiseLinkId,
            m.MarketingCampaignKeywords = MarketingCampaignKeywords, m.NonRenewalID = NonRenewalID, m.SurplusLinesLicence = SurplusLinesLicence,
            m.PolicyBasisId = PolicyBasisId
        WHERE m.MasterPolicyId = MasterPolicyId;
        SET IsExists = 0, NewMasterPolicyId = MasterPolicyId;
    END IF;
END //

-- Inserts a policy made from a web quote; MasterPolicyId is its id.
CREATE OR REPLACE PROCEDURE spCreateMasterPolicyDetailsForWeb(IN CertificateNo VARCHAR(255), IN SOBTypeId INT, IN SOBBrokerId INT, IN SOBContactId INT,
    IN SOBForeignBrokerId INT, IN ReassuranceTypeId INT, IN PolicyTypeId INT, IN RenewalTypeId INT, IN InvoiceMethodId INT, IN InvoiceCompanyId INT,
    IN ConsultantId INT, IN DivisionId INT, IN GeneralQuestion TEXT, IN QuotationId INT, OUT MasterPolicyId INT)
BEGIN
    INSERT INTO MasterPolicy (CertificateNo, SOBTypeId, SOBBrokerId, SOBContactId, SOBForeignBrokerId, ReassuranceTypeId, PolicyTypeId, RenewalTypeId,
        InvoiceMethodId, InvoiceCompanyId, ConsultantId, DivisionId, GeneralQuestion, QuotationId)
    VALUES (CertificateNo, SOBTypeId, SOBBrokerId, SOBContactId, SOBForeignBrokerId, ReassuranceTypeId, PolicyTypeId, RenewalTypeId,
        InvoiceMethodId, InvoiceCompanyId, ConsultantId, DivisionId, GeneralQuestion, QuotationId);
    SET MasterPolicyId = LAST_INSERT_ID();
END //

-- Copies a policy into a new one without its certificate number, which is unique; result is the new policy's id.
CREATE OR REPLACE PROCEDURE spCopyMasterPolicyDetails(IN masterPolicyId INT, OUT result INT)
BEGIN
    INSERT INTO MasterPolicy (SOBTypeId, SOBBrokerId, SOBContactId, SOBForeignBrokerId, ReassuranceTypeId, PolicyTypeId, RenewalTypeId,
        InvoiceMethodId, InvoiceCompanyId, IntroducerId, InvoiceBrokerId, InvoiceIntroducerId, InvoiceAssuredId, StartDate, EndDate, TotalSumInsured,
        CancellationAmount, NonAppearanceAmount, AllRisksAmount, PublicLiabilityAmount, EmployersLiabilityAmount, ContractBonusAmount, ConsultantId,
        DivisionId, UMR, ClassOfBusinessId, BusinessStreamId, RenewedAnnual, PrizeAmount, CoverholderID, PromoCode, ApplicationSourceId, GCLID,
        AdvertiseLinkId, MarketingCampaignKeywords, NonRenewalID, SurplusLinesLicence, PolicyBasisId, GeneralQuestion, QuotationId)
    SELECT m.SOBTypeId, m.SOBBrokerId, m.SOBContactId, m.SOBForeignBrokerId, m.ReassuranceTypeId, m.PolicyTypeId, m.RenewalTypeId,
        m.InvoiceMethodId, m.InvoiceCompanyId, m.IntroducerId, m.InvoiceBrokerId, m.InvoiceIntroducerId, m.InvoiceAssuredId, m.StartDate, m.EndDate,
        m.TotalSumInsured, m.CancellationAmount, m.NonAppearanceAmount, m.AllRisksAmount, m.PublicLiabilityAmount, m.EmployersLiabilityAmount,
        m.ContractBonusAmount, m.ConsultantId, m.DivisionId, m.UMR, m.ClassOfBusinessId, m.BusinessStreamId, m.RenewedAnnual, m.PrizeAmount,
        m.CoverholderID, m.PromoCode, m.ApplicationSourceId, m.GCLID, m.AdvertiseLinkId, m.MarketingCampaignKeywords, m.NonRenewalID,
        m.SurplusLinesLicence, m.PolicyBasisId, m.GeneralQuestion, m.QuotationId
    FROM MasterPolicy m WHERE m.MasterPolicyId = masterPolicyId;
    SET result = IF(ROW_COUNT() > 0, LAST_INSERT_ID(), NULL);
END //

-- Result is the number of policies deleted.
CREATE OR REPLACE PROCEDURE spDeleteMasterPolicyDetails(IN MasterPolicyId INT, OUT Result INT)
BEGIN
    DELETE m FROM MasterPolicy m WHERE m.MasterPolicyId = MasterPolicyId;
    SET Result = ROW_COUNT();
END //

-- One policy: the one with PolicyMasterId (MasterPolicyDetails.cs), or the policy of quotation QuotationNo
-- (QuestionTransaction.SignOrdersAndDocuments.cs).
CREATE OR REPLACE PROCEDURE spPopulatePolicyDetailsByID(IN PolicyMasterId INT, IN QuotationNo VARCHAR(255))
BEGIN
    SELECT m.* FROM MasterPolicy m
    WHERE m.MasterPolicyId = COALESCE(PolicyMasterId, (SELECT q.PolicyMasterId FROM Quotation q WHERE q.QuotationNo = QuotationNo));
END //

-- Rows startRow to endRow (from 1, inclusive) of the policy list, filtered and sorted.
-- gridFilters: JSON array of {"ColumnName": ..., "Value": ...}; each row keeps the policies whose column contains the
-- value as text, dates as 2026-01-31T00:00:00 (an empty value keeps all). gridSort: JSON array of {"ColumnName": ..., "Direction": "ASC" or "DESC"},
-- applied in order, then MasterPolicyId. Either may be NULL. ColumnName is one of the columns this returns.
CREATE OR REPLACE PROCEDURE spPopulatePolicyList_Updated(IN startRow INT, IN endRow INT, IN gridFilters LONGTEXT, IN gridSort LONGTEXT)
BEGIN
    DECLARE orderBy TEXT;
    IF EXISTS (SELECT 1 FROM (
            SELECT f.ColumnName, 'ASC' AS Direction FROM JSON_TABLE(gridFilters, '$[*]' COLUMNS (ColumnName VARCHAR(64) PATH '$.ColumnName')) f
            UNION ALL
            SELECT s.ColumnName, COALESCE(NULLIF(s.Direction, ''), 'ASC') FROM JSON_TABLE(gridSort, '$[*]' COLUMNS (ColumnName VARCHAR(64) PATH '$.ColumnName', Direction VARCHAR(8) PATH '$.Direction')) s) c
        WHERE c.ColumnName IS NULL OR c.Direction NOT IN ('ASC', 'DESC') OR c.ColumnName NOT IN ('MasterPolicyId', 'CertificateNo', 'UMR', 'StartDate',
            'EndDate', 'TotalSumInsured', 'PolicyTypeId', 'SOBBrokerId', 'InvoiceAssuredId', 'ConsultantId', 'ClassOfBusinessId', 'CoverholderID', 'QuotationId')) THEN
        SIGNAL SQLSTATE '45000' SET MESSAGE_TEXT = 'The policy list filters and sorts only by its own columns, ASC or DESC';
    END IF;

    CREATE OR REPLACE TEMPORARY TABLE PolicyListRows AS
    SELECT m.MasterPolicyId, m.CertificateNo, m.UMR, m.StartDate, m.EndDate, m.TotalSumInsured, m.PolicyTypeId, m.SOBBrokerId, m.InvoiceAssuredId,
        m.ConsultantId, m.ClassOfBusinessId, m.CoverholderID, m.QuotationId
    FROM MasterPolicy m
    WHERE NOT EXISTS (SELECT 1 FROM JSON_TABLE(gridFilters, '$[*]' COLUMNS (ColumnName VARCHAR(64) PATH '$.ColumnName', Value VARCHAR(255) PATH '$.Value')) f
        WHERE COALESCE(f.Value, '') <> '' AND NOT COALESCE(CASE f.ColumnName
            WHEN 'MasterPolicyId' THEN m.MasterPolicyId WHEN 'CertificateNo' THEN m.CertificateNo WHEN 'UMR' THEN m.UMR
            WHEN 'StartDate' THEN DATE_FORMAT(m.StartDate, '%Y-%m-%dT%T') WHEN 'EndDate' THEN DATE_FORMAT(m.EndDate, '%Y-%m-%dT%T')
            WHEN 'TotalSumInsured' THEN m.TotalSumInsured
            WHEN 'PolicyTypeId' THEN m.PolicyTypeId WHEN 'SOBBrokerId' THEN m.SOBBrokerId WHEN 'InvoiceAssuredId' THEN m.InvoiceAssuredId
            WHEN 'ConsultantId' THEN m.ConsultantId WHEN 'ClassOfBusinessId' THEN m.ClassOfBusinessId WHEN 'CoverholderID' THEN m.CoverholderID
            WHEN 'QuotationId' THEN m.QuotationId END LIKE CONCAT('%', f.Value, '%'), FALSE));

    -- The column names were checked against the list above; the bounds go as parameters.
    SELECT GROUP_CONCAT(CONCAT('r.`', s.ColumnName, '` ', COALESCE(NULLIF(s.Direction, ''), 'ASC'), ', ') ORDER BY s.n SEPARATOR '') INTO orderBy
    FROM JSON_TABLE(gridSort, '$[*]' COLUMNS (n FOR ORDINALITY, ColumnName VARCHAR(64) PATH '$.ColumnName', Direction VARCHAR(8) PATH '$.Direction')) s;
    PREPARE policyPage FROM CONCAT('SELECT r.* FROM PolicyListRows r ORDER BY ', COALESCE(orderBy, ''), 'r.MasterPolicyId LIMIT ?, ?');
    EXECUTE policyPage USING GREATEST(startRow - 1, 0), GREATEST(endRow - GREATEST(startRow, 1) + 1, 0);
    DEALLOCATE PREPARE policyPage;
    DROP TEMPORARY TABLE PolicyListRows;
END //

-- PolicyCount: the number of policies.
CREATE OR REPLACE PROCEDURE GetTotalPolicyCount()
BEGIN
    SELECT COUNT(*) AS PolicyCount FROM MasterPolicy m;
END //

-- The policies sold through broker CompanyId. UnderwriterId and UnderwriterReferenceId, when given, keep the
-- policies with a declaration (of one of their quotations) that has an underwriter reference of that
-- underwriter and with that id; NULL narrows nothing.
CREATE OR REPLACE PROCEDURE spPopulatePolicyDetailsByBrokerId(IN CompanyId INT, IN UnderwriterId SMALLINT, IN UnderwriterReferenceId INT)
BEGIN
    SELECT m.* FROM MasterPolicy m WHERE m.SOBBrokerId = CompanyId
      AND (UnderwriterId IS NULL AND UnderwriterReferenceId IS NULL OR EXISTS (SELECT 1
           FROM Quotation q JOIN Declaration d ON d.QuotationId = q.QuotationId JOIN UnderwriterReference u ON u.DeclarationId = d.DeclarationId
           WHERE q.PolicyMasterId = m.MasterPolicyId AND (UnderwriterId IS NULL OR u.UnderwriterId = UnderwriterId)
             AND (UnderwriterReferenceId IS NULL OR u.UnderwriterReferenceId = UnderwriterReferenceId)))
    ORDER BY m.MasterPolicyId;
END //

-- The policies of assured CompanyId (the policy's InvoiceAssuredId), narrowed by UnderwriterId and
-- UnderwriterReferenceId as for the broker.
CREATE OR REPLACE PROCEDURE spPopulatePolicyDetailsByAssuredId(IN CompanyId INT, IN UnderwriterId SMALLINT, IN UnderwriterReferenceId INT)
BEGIN
    SELECT m.* FROM MasterPolicy m WHERE m.InvoiceAssuredId = CompanyId
      AND (UnderwriterId IS NULL AND UnderwriterReferenceId IS NULL OR EXISTS (SELECT 1
           FROM Quotation q JOIN Declaration d ON d.QuotationId = q.QuotationId JOIN UnderwriterReference u ON u.DeclarationId = d.DeclarationId
           WHERE q.PolicyMasterId = m.MasterPolicyId AND (UnderwriterId IS NULL OR u.UnderwriterId = UnderwriterId)
             AND (UnderwriterReferenceId IS NULL OR u.UnderwriterReferenceId = UnderwriterReferenceId)))
    ORDER BY m.MasterPolicyId;
END //

-- Every advertisement link.
CREATE OR REPLACE PROCEDURE spPopulateAdvertisementDetails()
BEGIN
    SELECT a.AdvertiseLinkId, a.AdvertiseLinkName FROM AdvertiseLink a ORDER BY a.AdvertiseLinkName;
END //

-- The grid form (PopulateOnGrid) lists every reason; the drop-down form lists the active ones.
CREATE OR REPLACE PROCEDURE spPopulateNonRenewalReason(IN PopulateOnGrid BOOLEAN)
BEGIN
    SELECT n.NonRenewalID, n.NonRenewalReason, n.IsActive FROM NonRenewalReason n WHERE PopulateOnGrid OR n.IsActive ORDER BY n.NonRenewalReason;
END //

-- As for the non-renewal reasons.
CREATE OR REPLACE PROCEDURE spPopulateApplicationSource(IN PopulateOnGrid BOOLEAN)
BEGIN
    SELECT a.ApplicationSourceId, a.ApplicationSourceName, a.IsActive FROM ApplicationSource a WHERE PopulateOnGrid OR a.IsActive
    ORDER BY a.ApplicationSourceName;
END //

-- As for the non-renewal reasons; a CoverholderID keeps that one cover holder.
CREATE OR REPLACE PROCEDURE spPopulateCoverHolder(IN PopulateOnGrid BOOLEAN, IN CoverholderID INT)
BEGIN
    SELECT h.CoverholderID, h.CoverholderName, h.IsActive FROM CoverHolder h
    WHERE (PopulateOnGrid OR h.IsActive) AND (CoverholderID IS NULL OR h.CoverholderID = CoverholderID)
    ORDER BY h.CoverholderName;
END //

-- As for the non-renewal reasons.
CREATE OR REPLACE PROCEDURE spPopulateClassofBusiness(IN PopulateOnGrid BOOLEAN)
BEGIN
    SELECT b.ClassOfBusinessId, b.ClassOfBusinessName, b.IsActive FROM ClassOfBusiness b WHERE PopulateOnGrid OR b.IsActive
    ORDER BY b.ClassOfBusinessName;
END //

-- Every consultant.
CREATE OR REPLACE PROCEDURE spPopulateConsultantList()
BEGIN
    SELECT c.ConsultantId, c.ConsultantName FROM Consultant c ORDER BY c.ConsultantName;
END //

DELIMITER ;
