-- Procedures called by src/Windows/CoverTypeStaticValueMaster.cs.
DELIMITER //

-- The grid form lists every entry; the drop-down form lists the active ones. levelId above 0 keeps one
-- category.
CREATE OR REPLACE PROCEDURE spPopulateStaticValuesForCoverType(IN PopulateOnGrid BOOLEAN, IN levelId SMALLINT)
BEGIN
    SELECT t.CoverTypeStaticValueId, t.CoverTypeStaticCategoryId, t.CoverTypeName, t.CoverTypeIsActive
    FROM CoverTypeStaticValue t
    WHERE (PopulateOnGrid OR t.CoverTypeIsActive)
      AND (levelId IS NULL OR levelId <= 0 OR t.CoverTypeStaticCategoryId = levelId)
    ORDER BY t.CoverTypeName;
END //

-- Inserts a new entry when no id is given, else updates that entry; ReturnValue is its id.
CREATE OR REPLACE PROCEDURE spSaveStaticValuesForCoverType(IN CoverTypeStaticValueId INT, IN CoverTypeStaticCategoryId INT, IN CoverTypeName VARCHAR(255), IN CoverTypeIsActive BOOLEAN, OUT ReturnValue INT)
BEGIN
    IF CoverTypeStaticValueId IS NULL OR CoverTypeStaticValueId <= 0 THEN
        INSERT INTO CoverTypeStaticValue (CoverTypeStaticCategoryId, CoverTypeName, CoverTypeIsActive) VALUES (CoverTypeStaticCategoryId, CoverTypeName, CoverTypeIsActive);
        SET ReturnValue = LAST_INSERT_ID();
    ELSE
        UPDATE CoverTypeStaticValue t SET t.CoverTypeStaticCategoryId = CoverTypeStaticCategoryId, t.CoverTypeName = CoverTypeName, t.CoverTypeIsActive = CoverTypeIsActive
        WHERE t.CoverTypeStaticValueId = CoverTypeStaticValueId;
        SET ReturnValue = CoverTypeStaticValueId;
    END IF;
END //

-- ReturnValue is the number of entries deleted.
CREATE OR REPLACE PROCEDURE spDeleteStaticValuesForCoverType(IN CoverTypeStaticValueId INT, OUT ReturnValue INT)
BEGIN
    DELETE t FROM CoverTypeStaticValue t WHERE t.CoverTypeStaticValueId = CoverTypeStaticValueId;
    SET ReturnValue = ROW_COUNT();
END //

DELIMITER ;
