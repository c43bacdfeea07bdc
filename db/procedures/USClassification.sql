-- Procedures called by src/Windows/USClassification.cs.
DELIMITER //

-- The grid form lists every entry; the drop-down form lists the active ones.
CREATE OR REPLACE PROCEDURE spPopulateUSClassification(IN PopulateOnGrid BOOLEAN)
BEGIN
    SELECT t.USClassificationId, t.USClassification, t.IsActive
    FROM USClassification t
    WHERE PopulateOnGrid OR t.IsActive
    ORDER BY t.USClassification;
END //

-- Inserts a new entry when no id is given, else updates that entry; ReturnValue is its id.
CREATE OR REPLACE PROCEDURE spSaveUSClassification(IN USClassificationId INT, IN USClassification VARCHAR(255), IN IsActive BOOLEAN, OUT ReturnValue INT)
BEGIN
    IF USClassificationId IS NULL OR USClassificationId <= 0 THEN
        INSERT INTO USClassification (USClassification, IsActive) VALUES (USClassification, IsActive);
        SET ReturnValue = LAST_INSERT_ID();
    ELSE
        UPDATE USClassification t SET t.USClassification = USClassification, t.IsActive = IsActive
        WHERE t.USClassificationId = USClassificationId;
        SET ReturnValue = USClassificationId;
    END IF;
END //

-- ReturnValue is the number of entries deleted.
CREATE OR REPLACE PROCEDURE spDeleteUSClassification(IN USClassificationId INT, OUT ReturnValue INT)
BEGIN
    DELETE t FROM USClassification t WHERE t.USClassificationId = USClassificationId;
    SET ReturnValue = ROW_COUNT();
END //

DELIMITER ;
