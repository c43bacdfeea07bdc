-- Procedures called by src/Windows/EquipmentType.cs.
DELIMITER //

-- The grid form lists every entry; the drop-down form lists the active ones.
CREATE OR REPLACE PROCEDURE spPopulateStaticValuesForEquipmentType(IN PopulateOnGrid BOOLEAN)
BEGIN
    SELECT t.EquipmentTypeDescStaticValueId, t.EquipmentTypeDescStaticCategoryId, t.EquipmentTypeDescName, t.EquipmentTypeDescIsActive
    FROM EquipmentTypeStaticValue t
    WHERE (PopulateOnGrid OR t.EquipmentTypeDescIsActive)
    ORDER BY t.EquipmentTypeDescName;
END //

-- Inserts a new entry when no id is given, else updates that entry; ReturnValue is its id.
CREATE OR REPLACE PROCEDURE spSaveStaticValuesForEquipmentType(IN EquipmentTypeDescStaticValueId INT, IN EquipmentTypeDescStaticCategoryId INT, IN EquipmentTypeDescName VARCHAR(255), IN EquipmentTypeDescIsActive BOOLEAN, OUT ReturnValue INT)
BEGIN
    IF EquipmentTypeDescStaticValueId IS NULL OR EquipmentTypeDescStaticValueId <= 0 THEN
        INSERT INTO EquipmentTypeStaticValue (EquipmentTypeDescStaticCategoryId, EquipmentTypeDescName, EquipmentTypeDescIsActive) VALUES (EquipmentTypeDescStaticCategoryId, EquipmentTypeDescName, EquipmentTypeDescIsActive);
        SET ReturnValue = LAST_INSERT_ID();
    ELSE
        UPDATE EquipmentTypeStaticValue t SET t.EquipmentTypeDescStaticCategoryId = EquipmentTypeDescStaticCategoryId, t.EquipmentTypeDescName = EquipmentTypeDescName, t.EquipmentTypeDescIsActive = EquipmentTypeDescIsActive
        WHERE t.EquipmentTypeDescStaticValueId = EquipmentTypeDescStaticValueId;
        SET ReturnValue = EquipmentTypeDescStaticValueId;
    END IF;
END //

-- ReturnValue is the number of entries deleted.
CREATE OR REPLACE PROCEDURE spDeleteStaticValuesForEquipmentType(IN EquipmentTypeDescStaticValueId INT, OUT ReturnValue INT)
BEGIN
    DELETE t FROM EquipmentTypeStaticValue t WHERE t.EquipmentTypeDescStaticValueId = EquipmentTypeDescStaticValueId;
    SET ReturnValue = ROW_COUNT();
END //

DELIMITER ;
