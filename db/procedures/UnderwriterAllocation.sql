-- Procedures called by src/Windows/UnderwriterAllocation.cs.
DELIMITER //

-- The underwriter allocations of one entry, with the reference and risk type names.
CREATE OR REPLACE PROCEDURE spPopulateUnderwriterAllocation(IN EntryId INT)
BEGIN
    SELECT a.*, r.UnderwriterReference, t.RiskType AS RiskTypeName
    FROM UnderwriterAllocation a
    LEFT JOIN UnderwriterReference r ON r.UnderwriterReferenceId = a.UnderwriterReferenceId
    LEFT JOIN RiskType t ON t.RiskTypeId = a.RiskType
    WHERE a.EntryId = EntryId
    ORDER BY a.UnderwriterAllocationId;
END //

-- The risk types of the declaration's underwriter references, one row per reference.
CREATE OR REPLACE PROCEDURE spPopulateRiskType(IN DeclarationId INT)
BEGIN
    SELECT t.RiskTypeId, t.RiskType, r.UnderwriterReferenceId, r.UnderwriterReference, r.UnderwriterId, r.RiskPercentage
    FROM UnderwriterReference r
    JOIN RiskType t ON t.RiskTypeId = r.RiskTypeId
    WHERE r.DeclarationId = DeclarationId
    ORDER BY t.RiskType, r.UnderwriterReference;
END //

-- Per risk type, the total allocated over the declaration's entries.
CREATE OR REPLACE PROCEDURE spPopulateRiskTypeForAggregate(IN DeclarationId INT)
BEGIN
    SELECT t.RiskTypeId, t.RiskType, SUM(a.UnderwriterPremium) AS UnderwriterPremium, COUNT(*) AS AllocationCount
    FROM UnderwriterAllocation a
    JOIN Entry e ON e.EntryId = a.EntryId
    JOIN RiskType t ON t.RiskTypeId = a.RiskType
    WHERE e.DeclarationId = DeclarationId
    GROUP BY t.RiskTypeId, t.RiskType
    ORDER BY t.RiskType;
END //

-- For one risk type, the total allocated to each underwriter reference over the declaration's entries.
CREATE OR REPLACE PROCEDURE PopulateRiskTypeForAggregateByRiskType(IN DeclarationId INT, IN RiskTypeId INT)
BEGIN
    SELECT a.UnderwriterReferenceId, r.UnderwriterReference, SUM(a.UnderwriterPremium) AS UnderwriterPremium, COUNT(*) AS AllocationCount
    FROM UnderwriterAllocation a
    JOIN Entry e ON e.EntryId = a.EntryId
    LEFT JOIN UnderwriterReference r ON r.UnderwriterReferenceId = a.UnderwriterReferenceId
    WHERE e.DeclarationId = DeclarationId AND a.RiskType = RiskTypeId
    GROUP BY a.UnderwriterReferenceId, r.UnderwriterReference
    ORDER BY r.UnderwriterReference;
END //

-- Inserts an allocation when no id is given, else updates it. IsExists is 1, and nothing is
-- saved, when another allocation of the entry has the same reference and risk type; else 0.
CREATE OR REPLACE PROCEDURE spCreateUnderwriterAllocation(
    IN UnderwriterAllocationId INT, IN UnderwriterReferenceId INT, IN EntryId INT, IN RiskType INT,
    IN RiskPercentage DECIMAL(18,2), IN UnderwriterPremium DECIMAL(18,2), IN WSRCommission DECIMAL(18,2),
    IN ServiceCompanyCommission DECIMAL(18,2), IN PC BOOLEAN, IN ReferredToUnderwriters BOOLEAN,
    OUT IsExists INT, IN UnderwriterId INT)
BEGIN
    SELECT IF(COUNT(*) > 0, 1, 0) INTO IsExists FROM UnderwriterAllocation a
    WHERE a.EntryId = EntryId AND a.UnderwriterReferenceId = UnderwriterReferenceId AND a.RiskType = RiskType
      AND a.UnderwriterAllocationId <> IFNULL(UnderwriterAllocationId, 0);
    IF IsExists = 0 THEN
        IF UnderwriterAllocationId IS NULL OR UnderwriterAllocationId <= 0 THEN
            INSERT INTO UnderwriterAllocation (UnderwriterReferenceId, EntryId, RiskType, RiskPercentage, UnderwriterPremium, WSRCommission, ServiceCompanyCommission, PC, ReferredToUnderwriters, UnderwriterId)
            VALUES (UnderwriterReferenceId, EntryId, RiskType, RiskPercentage, UnderwriterPremium, WSRCommission, ServiceCompanyCommission, PC, ReferredToUnderwriters, UnderwriterId);
        ELSE
            UPDATE UnderwriterAllocation a SET a.UnderwriterReferenceId = UnderwriterReferenceId, a.EntryId = EntryId, a.RiskType = RiskType,
                a.RiskPercentage = RiskPercentage, a.UnderwriterPremium = UnderwriterPremium, a.WSRCommission = WSRCommission,
                a.ServiceCompanyCommission = ServiceCompanyCommission, a.PC = PC, a.ReferredToUnderwriters = ReferredToUnderwriters,
                a.UnderwriterId = UnderwriterId
            WHERE a.UnderwriterAllocationId = UnderwriterAllocationId;
        END IF;
    END IF;
END //

-- Allocates the entry to the underwriter reference for every risk type in Xml, updating an
-- allocation the entry already has for that reference and risk type. Xml shape:
-- <Root><Row><RiskTypeId>1</RiskTypeId></Row>...</Root>. ReturnValue is the number of risk types.
CREATE OR REPLACE PROCEDURE spAssignAllRiskType(
    IN UnderwriterReferenceId INT, IN EntryId INT, IN RiskPercentage DECIMAL(18,2), IN UnderwriterPremium DECIMAL(18,2),
    IN WSRCommission DECIMAL(18,2), IN ServiceCompanyCommission DECIMAL(18,2), IN Xml TEXT, IN PC BOOLEAN,
    IN ReferredToUnderwriters BOOLEAN, IN UnderwriterId INT, OUT ReturnValue INT)
BEGIN
    DECLARE i INT DEFAULT 1;
    DECLARE n INT DEFAULT ExtractValue(Xml, 'count(/Root/Row)');
    DECLARE riskTypeId INT;
    WHILE i <= n DO
        SET riskTypeId = ExtractValue(Xml, '/Root/Row[$i]/RiskTypeId');
        UPDATE UnderwriterAllocation a SET a.RiskPercentage = RiskPercentage, a.UnderwriterPremium = UnderwriterPremium,
            a.WSRCommission = WSRCommission, a.ServiceCompanyCommission = ServiceCompanyCommission, a.PC = PC,
            a.ReferredToUnderwriters = ReferredToUnderwriters, a.UnderwriterId = UnderwriterId
        WHERE a.EntryId = EntryId AND a.UnderwriterReferenceId = UnderwriterReferenceId AND a.RiskType = riskTypeId;
        IF NOT EXISTS (SELECT 1 FROM UnderwriterAllocation a WHERE a.EntryId = EntryId AND a.UnderwriterReferenceId = UnderwriterReferenceId AND a.RiskType = riskTypeId) THEN
            INSERT INTO UnderwriterAllocation (UnderwriterReferenceId, EntryId, RiskType, RiskPercentage, UnderwriterPremium, WSRCommission, ServiceCompanyCommission, PC, ReferredToUnderwriters, UnderwriterId)
            VALUES (UnderwriterReferenceId, EntryId, riskTypeId, RiskPercentage, UnderwriterPremium, WSRCommission, ServiceCompanyCommission, PC, ReferredToUnderwriters, UnderwriterId);
        END IF;
        SET i = i + 1;
    END WHILE;
    SET ReturnValue = n;
END //

-- Deletes every allocation of the entry; ReturnValue is the number deleted.
CREATE OR REPLACE PROCEDURE spDeleteAllUnderwriterAllocation(IN EntryId INT, OUT ReturnValue INT)
BEGIN
    DELETE a FROM UnderwriterAllocation a WHERE a.EntryId = EntryId;
    SET ReturnValue = ROW_COUNT();
END //

-- The claim-entry risk types: every one for the grid, else the active ones.
CREATE OR REPLACE PROCEDURE spPopulateClaimEntryRiskType(IN IsFromGrid BOOLEAN)
BEGIN
    SELECT t.RiskTypeId, t.RiskType, t.IsActive FROM RiskType t WHERE IsFromGrid OR t.IsActive ORDER BY t.RiskType;
END //

-- The underwriter references of one risk type.
CREATE OR REPLACE PROCEDURE spPopulateClaimEntryRiskTypeForEntrys(IN RiskTypeId INT)
BEGIN
    SELECT r.UnderwriterReferenceId, r.UnderwriterReference, r.UnderwriterId, r.RiskTypeId, r.DeclarationId, r.RiskPercentage
    FROM UnderwriterReference r
    WHERE r.RiskTypeId = RiskTypeId
    ORDER BY r.UnderwriterReference;
END //

-- The underwriter allocations of one claim entry, with the reference and risk type names.
CREATE OR REPLACE PROCEDURE spPopulateClaimEntryUnderwriterAllocation(IN ClaimEntryId INT)
BEGIN
    SELECT a.*, r.UnderwriterReference, t.RiskType AS RiskTypeName
    FROM ClaimEntryUnderwriterAllocation a
    LEFT JOIN UnderwriterReference r ON r.UnderwriterReferenceId = a.UnderwriterReferenceId
    LEFT JOIN RiskType t ON t.RiskTypeId = a.RiskType
    WHERE a.ClaimEntryId = ClaimEntryId
    ORDER BY a.ClaimEntryUnderwriterAllocationId;
END //

-- Inserts a claim-entry allocation when the id is 0, else updates it. IsExists is 1, and nothing
-- is saved, when another allocation of the claim entry has the same reference and risk type; else 0.
CREATE OR REPLACE PROCEDURE spCreateClaimEntryUnderwriterAllocation(
    IN ClaimEntryUnderwriterAllocationId INT, IN UnderwriterReferenceId INT, IN ClaimEntryId INT, IN RiskType INT,
    IN RiskPercentage DECIMAL(18,2), IN UWClaimReference VARCHAR(255), IN UCR VARCHAR(255), IN TPAId INT,
    IN TPAAgreementNumberId INT, IN ReferredToUnderwriters BOOLEAN, OUT IsExists INT)
BEGIN
    SELECT IF(COUNT(*) > 0, 1, 0) INTO IsExists FROM ClaimEntryUnderwriterAllocation a
    WHERE a.ClaimEntryId = ClaimEntryId AND a.UnderwriterReferenceId = UnderwriterReferenceId AND a.RiskType = RiskType
      AND a.ClaimEntryUnderwriterAllocationId <> IFNULL(ClaimEntryUnderwriterAllocationId, 0);
    IF IsExists = 0 THEN
        IF ClaimEntryUnderwriterAllocationId IS NULL OR ClaimEntryUnderwriterAllocationId <= 0 THEN
            INSERT INTO ClaimEntryUnderwriterAllocation (UnderwriterReferenceId, ClaimEntryId, RiskType, RiskPercentage, UWClaimReference, UCR, TPAId, TPAAgreementNumberId, ReferredToUnderwriters)
            VALUES (UnderwriterReferenceId, ClaimEntryId, RiskType, RiskPercentage, UWClaimReference, UCR, TPAId, TPAAgreementNumberId, ReferredToUnderwriters);
        ELSE
            UPDATE ClaimEntryUnderwriterAllocation a SET a.UnderwriterReferenceId = UnderwriterReferenceId, a.ClaimEntryId = ClaimEntryId,
                a.RiskType = RiskType, a.RiskPercentage = RiskPercentage, a.UWClaimReference = UWClaimReference, a.UCR = UCR,
                a.TPAId = TPAId, a.TPAAgreementNumberId = TPAAgreementNumberId, a.ReferredToUnderwriters = ReferredToUnderwriters
            WHERE a.ClaimEntryUnderwriterAllocationId = ClaimEntryUnderwriterAllocationId;
        END IF;
    END IF;
END //

-- Allocates the claim entry (with IsAssignAllEntryUW, every claim entry of ClaimId) to the
-- underwriter reference for every risk type in Xml, updating an allocation that already has that
-- reference and risk type. Xml shape: <Root><Row><RiskTypeId>1</RiskTypeId></Row>...</Root>.
CREATE OR REPLACE PROCEDURE spClaimEntryAssignAllRiskType(
    IN UnderwriterReferenceId INT, IN ClaimEntryId INT, IN RiskPercentage DECIMAL(18,2), IN UWClaimReference VARCHAR(255),
    IN UCR VARCHAR(255), IN TPAId INT, IN TPAAgreementNumberId INT, IN Xml TEXT, IN ReferredToUnderwriters BOOLEAN,
    IN IsAssignAllEntryUW BOOLEAN, IN ClaimId INT)
BEGIN
    DECLARE i INT DEFAULT 1;
    DECLARE n INT DEFAULT ExtractValue(Xml, 'count(/Root/Row)');
    DECLARE riskTypeId INT;
    WHILE i <= n DO
        SET riskTypeId = ExtractValue(Xml, '/Root/Row[$i]/RiskTypeId');
        UPDATE ClaimEntryUnderwriterAllocation a JOIN ClaimEntry c ON c.ClaimEntryId = a.ClaimEntryId
        SET a.RiskPercentage = RiskPercentage, a.UWClaimReference = UWClaimReference, a.UCR = UCR, a.TPAId = TPAId,
            a.TPAAgreementNumberId = TPAAgreementNumberId, a.ReferredToUnderwriters = ReferredToUnderwriters
        WHERE IF(IsAssignAllEntryUW, c.ClaimId = ClaimId, c.ClaimEntryId = ClaimEntryId)
          AND a.UnderwriterReferenceId = UnderwriterReferenceId AND a.RiskType = riskTypeId;
        INSERT INTO ClaimEntryUnderwriterAllocation (UnderwriterReferenceId, ClaimEntryId, RiskType, RiskPercentage, UWClaimReference, UCR, TPAId, TPAAgreementNumberId, ReferredToUnderwriters)
        SELECT UnderwriterReferenceId, c.ClaimEntryId, riskTypeId, RiskPercentage, UWClaimReference, UCR, TPAId, TPAAgreementNumberId, ReferredToUnderwriters
        FROM ClaimEntry c
        WHERE IF(IsAssignAllEntryUW, c.ClaimId = ClaimId, c.ClaimEntryId = ClaimEntryId)
          AND NOT EXISTS (SELECT 1 FROM ClaimEntryUnderwriterAllocation a
                          WHERE a.ClaimEntryId = c.ClaimEntryId AND a.UnderwriterReferenceId = UnderwriterReferenceId AND a.RiskType = riskTypeId);
        SET i = i + 1;
    END WHILE;
END //

-- Deletes every allocation of the claim entry; ReturnValue is the number deleted.
CREATE OR REPLACE PROCEDURE spDeleteAllClaimEntryUnderwriterAllocation(IN ClaimEntryId INT, OUT ReturnValue INT)
BEGIN
    DELETE a FROM ClaimEntryUnderwriterAllocation a WHERE a.ClaimEntryId = ClaimEntryId;
    SET ReturnValue = ROW_COUNT();
END //

-- Deletes every allocation of the claim's entries; ReturnValue is the number deleted.
CREATE OR REPLACE PROCEDURE ClearAllClaimEntryUnderwriterReferencesForClaims(IN ClaimId INT, OUT ReturnValue INT)
BEGIN
    DELETE a FROM ClaimEntryUnderwriterAllocation a JOIN ClaimEntry c ON c.ClaimEntryId = a.ClaimEntryId WHERE c.ClaimId = ClaimId;
    SET ReturnValue = ROW_COUNT();
END //

DELIMITER ;
