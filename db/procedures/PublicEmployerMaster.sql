-- Procedures called by src/Windows/PublicEmployerMaster.cs.
DELIMITER //

-- Lists every attendance band.
CREATE OR REPLACE PROCEDURE spPopulateAttendance()
BEGIN
    SELECT a.AttendanceId, a.Value, a.Description, a.IsActive, a.IsPublicLiability, a.IsEmployerLiability
    FROM Attendance a ORDER BY CAST(a.Value AS SIGNED), a.AttendanceId;
END //

-- Inserts an attendance band; AttendanceResult is its id.
CREATE OR REPLACE PROCEDURE spCreateAttendance(IN Value VARCHAR(255), IN Description VARCHAR(255), IN IsActive BOOLEAN, IN IsPublicLiability BOOLEAN, IN IsEmployerLiability BOOLEAN, IN CreatedBy INT, OUT AttendanceResult INT)
BEGIN
    INSERT INTO Attendance (Value, Description, IsActive, IsPublicLiability, IsEmployerLiability, CreatedBy)
    VALUES (Value, Description, IsActive, IsPublicLiability, IsEmployerLiability, CreatedBy);
    SET AttendanceResult = LAST_INSERT_ID();
END //

-- Updates the attendance band; AttendanceResult is its id, or 0 when there is no such band.
CREATE OR REPLACE PROCEDURE spUpdateAttendance(IN AttendanceId INT, IN Value VARCHAR(255), IN Description VARCHAR(255), IN IsActive BOOLEAN, IN IsPublicLiability BOOLEAN, IN IsEmployerLiability BOOLEAN, IN LastEditedBy INT, OUT AttendanceResult INT)
BEGIN
    UPDATE Attendance a SET a.Value = Value, a.Description = Description, a.IsActive = IsActive, a.IsPublicLiability = IsPublicLiability,
        a.IsEmployerLiability = IsEmployerLiability, a.LastEditedBy = LastEditedBy
    WHERE a.AttendanceId = AttendanceId;
    SET AttendanceResult = IF(EXISTS (SELECT 1 FROM Attendance a WHERE a.AttendanceId = AttendanceId), AttendanceId, 0);
END //

-- Deletes the attendance band; the delete comes last, so the caller's ExecuteNonQuery count is the rows
-- deleted. Result is that count too.
CREATE OR REPLACE PROCEDURE spDeleteAttendance(IN AttendanceId INT, OUT Result INT)
BEGIN
    SET Result = (SELECT COUNT(*) FROM Attendance a WHERE a.AttendanceId = AttendanceId);
    DELETE a FROM Attendance a WHERE a.AttendanceId = AttendanceId;
END //

-- Result is 1 when a saved quotation's public-liability answers name the band, else 0.
CREATE OR REPLACE PROCEDURE spCheckAttendanceIdInPublicLiabilityQuestion(IN AttendanceId INT, OUT Result INT)
BEGIN
    SET Result = EXISTS (SELECT 1 FROM PublicLiabilityQuestion q WHERE q.AttendanceId = AttendanceId);
END //

-- Lists every liability level.
CREATE OR REPLACE PROCEDURE spPopulateLiabilityLevels()
BEGIN
    SELECT l.LiabilityLevelId, l.Value, l.Description, l.IsActive, l.IsPublicLiability, l.IsEmployerLiability
    FROM LiabilityLevel l ORDER BY CAST(l.Value AS SIGNED), l.LiabilityLevelId;
END //

-- Inserts a liability level; LiabilityResult is its id.
CREATE OR REPLACE PROCEDURE spCreateLiabilityLevel(IN Value VARCHAR(255), IN Description VARCHAR(255), IN IsActive BOOLEAN, IN IsPublicLiability BOOLEAN, IN IsEmployerLiability BOOLEAN, IN CreatedBy INT, OUT LiabilityResult INT)
BEGIN
    INSERT INTO LiabilityLevel (Value, Description, IsActive, IsPublicLiability, IsEmployerLiability, CreatedBy)
    VALUES (Value, Description, IsActive, IsPublicLiability, IsEmployerLiability, CreatedBy);
    SET LiabilityResult = LAST_INSERT_ID();
END //

-- Updates the liability level; LiabilityResult is its id, or 0 when there is no such level.
CREATE OR REPLACE PROCEDURE spUpdateLiabilityLevel(IN LiabilityLevelId INT, IN Value VARCHAR(255), IN Description VARCHAR(255), IN IsActive BOOLEAN, IN IsPublicLiability BOOLEAN, IN IsEmployerLiability BOOLEAN, IN LastEditedBy INT, OUT LiabilityResult INT)
BEGIN
    UPDATE LiabilityLevel l SET l.Value = Value, l.Description = Description, l.IsActive = IsActive, l.IsPublicLiability = IsPublicLiability,
        l.IsEmployerLiability = IsEmployerLiability, l.LastEditedBy = LastEditedBy
    WHERE l.LiabilityLevelId = LiabilityLevelId;
    SET LiabilityResult = IF(EXISTS (SELECT 1 FROM LiabilityLevel l WHERE l.LiabilityLevelId = LiabilityLevelId), LiabilityLevelId, 0);
END //

-- Deletes the liability level; as spDeleteAttendance, the delete's count is the caller's result.
CREATE OR REPLACE PROCEDURE spDeleteLiabilityLevel(IN LiabilityLevelId INT, OUT Result INT)
BEGIN
    SET Result = (SELECT COUNT(*) FROM LiabilityLevel l WHERE l.LiabilityLevelId = LiabilityLevelId);
    DELETE l FROM LiabilityLevel l WHERE l.LiabilityLevelId = LiabilityLevelId;
END //

-- Result is 1 when a saved quotation's public-liability answers name the level, else 0.
CREATE OR REPLACE PROCEDURE spCheckLiabilityLevelIdInPublicLiabilityQuestion(IN LiabilityLevelId INT, OUT Result INT)
BEGIN
    SET Result = EXISTS (SELECT 1 FROM PublicLiabilityQuestion q WHERE q.LiabilityLevelId = LiabilityLevelId);
END //

-- The cover groups of a rating table for one cover (CoverFlag: 1 public and employer liability,
-- 2 cancellation and non-appearance, 3 property, 4 prize).
CREATE OR REPLACE PROCEDURE spPopulatCoverGroupDetails(IN RatingMatrixId INT, IN CoverFlag INT)
BEGIN
    SELECT g.CoverGroupId, g.GroupName, g.RatingMatrixId, g.CoverFlag
    FROM CoverGroup g WHERE g.RatingMatrixId = RatingMatrixId AND g.CoverFlag = CoverFlag
    ORDER BY g.GroupName;
END //

-- The premium grid of a policy's cover group for one liability type (1 public, 2 employer): every
-- active liability level and attendance band of that type, with its saved premium (NULL when none).
CREATE OR REPLACE PROCEDURE spPopulateLiabilityPremium(IN PolicyMasterId INT, IN CoverGroupid INT, IN LiabilityTypeId INT)
BEGIN
    SELECT l.LiabilityLevelId, l.Value AS LiabilityLevelValue, a.AttendanceId, a.Value AS AttendanceValue, p.Premium
    FROM LiabilityLevel l
    JOIN Attendance a ON a.IsActive AND IF(LiabilityTypeId = 2, a.IsEmployerLiability, a.IsPublicLiability)
    LEFT JOIN LiabilityPremium p ON p.PolicyMasterId = PolicyMasterId AND p.CoverGroupId = CoverGroupid AND p.LiabilityTypeId = LiabilityTypeId
        AND p.LiabilityLevelId = l.LiabilityLevelId AND p.AttendanceId = a.AttendanceId
    WHERE l.IsActive AND IF(LiabilityTypeId = 2, l.IsEmployerLiability, l.IsPublicLiability)
    ORDER BY CAST(l.Value AS SIGNED), l.LiabilityLevelId, CAST(a.Value AS SIGNED), a.AttendanceId;
END //

-- Saves each row's premium (replacing an earlier one with the same keys); Result is the rows saved.
-- XML: <Root><Row><PolicyMasterId/><CoverGroupId/><LiabilityTypeId/><LiabilityLevelId/><AttendanceId/><Premium/></Row>...</Root>
CREATE OR REPLACE PROCEDURE spSavePublicEmployerPremium(IN XMLPremium TEXT, OUT Result INT)
BEGIN
    DECLARE i INT DEFAULT 1;
    DECLARE n INT DEFAULT ExtractValue(XMLPremium, 'count(/Root/Row)');
    WHILE i <= n DO
        INSERT INTO LiabilityPremium (PolicyMasterId, CoverGroupId, LiabilityTypeId, LiabilityLevelId, AttendanceId, Premium)
        VALUES (ExtractValue(XMLPremium, '/Root/Row[$i]/PolicyMasterId'), ExtractValue(XMLPremium, '/Root/Row[$i]/CoverGroupId'),
            ExtractValue(XMLPremium, '/Root/Row[$i]/LiabilityTypeId'), ExtractValue(XMLPremium, '/Root/Row[$i]/LiabilityLevelId'),
            ExtractValue(XMLPremium, '/Root/Row[$i]/AttendanceId'), NULLIF(ExtractValue(XMLPremium, '/Root/Row[$i]/Premium'), ''))
        ON DUPLICATE KEY UPDATE Premium = VALUES(Premium);
        SET i = i + 1;
    END WHILE;
    SET Result = n;
END //

-- Every attendance band, IsSelected when the policy (scheme) offers it.
CREATE OR REPLACE PROCEDURE spPopulateSchemeAttendance(IN PolicyMasterId INT)
BEGIN
    SELECT a.AttendanceId, a.Value, a.Description, s.SchemeAttendanceId IS NOT NULL AS IsSelected
    FROM Attendance a LEFT JOIN SchemeAttendance s ON s.AttendanceId = a.AttendanceId AND s.PolicyMasterId = PolicyMasterId
    ORDER BY CAST(a.Value AS SIGNED), a.AttendanceId;
END //

-- Replaces the attendance bands the policy offers with the rows given.
-- XML: <Root><Row><AttendanceId>3</AttendanceId></Row>...</Root>
CREATE OR REPLACE PROCEDURE spSaveSchemeAttendanceMapping(IN Xml TEXT, IN PolicyMasterId INT)
BEGIN
    DECLARE i INT DEFAULT 1;
    DECLARE n INT DEFAULT ExtractValue(Xml, 'count(/Root/Row)');
    DELETE s FROM SchemeAttendance s WHERE s.PolicyMasterId = PolicyMasterId;
    WHILE i <= n DO
        INSERT IGNORE INTO SchemeAttendance (PolicyMasterId, AttendanceId) VALUES (PolicyMasterId, ExtractValue(Xml, '/Root/Row[$i]/AttendanceId'));
        SET i = i + 1;
    END WHILE;
END //

-- Every liability level, IsSelected when the policy (scheme) offers it.
CREATE OR REPLACE PROCEDURE spPopulateSchemeLiabilityLevel(IN PolicyMasterId INT)
BEGIN
    SELECT l.LiabilityLevelId, l.Value, l.Description, s.SchemeLiabilityLevelId IS NOT NULL AS IsSelected
    FROM LiabilityLevel l LEFT JOIN SchemeLiabilityLevel s ON s.LiabilityLevelId = l.LiabilityLevelId AND s.PolicyMasterId = PolicyMasterId
    ORDER BY CAST(l.Value AS SIGNED), l.LiabilityLevelId;
END //

-- Replaces the liability levels the policy offers with the rows given.
-- XML: <Root><Row><LiabilityLevelId>3</LiabilityLevelId></Row>...</Root>
CREATE OR REPLACE PROCEDURE spSaveSchemeLiabilityLevelMapping(IN Xml TEXT, IN PolicyMasterId INT)
BEGIN
    DECLARE i INT DEFAULT 1;
    DECLARE n INT DEFAULT ExtractValue(Xml, 'count(/Root/Row)');
    DELETE s FROM SchemeLiabilityLevel s WHERE s.PolicyMasterId = PolicyMasterId;
    WHILE i <= n DO
        INSERT IGNORE INTO SchemeLiabilityLevel (PolicyMasterId, LiabilityLevelId) VALUES (PolicyMasterId, ExtractValue(Xml, '/Root/Row[$i]/LiabilityLevelId'));
        SET i = i + 1;
    END WHILE;
END //

DELIMITER ;
