-- Procedures called by src/Windows/ExcessDedBasisStaticValueMaster.cs.
DELIMITER //

-- The grid form lists every entry; the drop-down form lists the active ones.
CREATE OR REPLACE PROCEDURE spPopulateStaticValuesForExcessDedBasis(IN PopulateOnGrid BOOLEAN)
BEGIN
    SELECT t.ExcessDedBasisStaticValueId, t.ExcessDedBasisStaticCategoryId, t.ExcessDedBasisName, t.ExcessDedBasisIsActive
    FROM ExcessDedBasisStaticValue t
    WHERE (PopulateOnGrid OR t.ExcessDedBasisIsActive)
    ORDER BY t.ExcessDedBasisName;
END //

-- Inserts a new entry when no id is given, else updates that entry; ReturnValue is its id.
CREATE OR REPLACE PROCEDURE spSaveStaticValuesForExcessDedBasis(IN ExcessDedBasisStaticValueId INT, IN ExcessDedBasisStaticCategoryId INT, IN ExcessDedBasisName VARCHAR(255), IN ExcessDedBasisIsActive BOOLEAN, OUT ReturnValue INT)
BEGIN
    IF ExcessDedBasisStaticValueId IS NULL OR ExcessDedBasisStaticValueId <= 0 THEN
        INSERT INTO ExcessDedBasisStaticValue (ExcessDedBasisStaticCategoryId, ExcessDedBasisName, ExcessDedBasisIsActive) VALUES (ExcessDedBasisStaticCategoryId, ExcessDedBasisName, ExcessDedBasisIsActive);
        SET ReturnValue = LAST_INSERT_ID();
    ELSE
        UPDATE ExcessDedBasisStaticValue t SET t.ExcessDedBasisStaticCategoryId = ExcessDedBasisStaticCategoryId, t.ExcessDedBasisName = ExcessDedBasisName, t.ExcessDedBasisIsActive = ExcessDedBasisIsActive
        WHERE t.ExcessDedBasisStaticValueId = ExcessDedBasisStaticValueId;
        SET ReturnValue = ExcessDedBasisStaticValueId;
    END IF;
END //

-- ReturnValue is the number of entries deleted.
CREATE OR REPLACE PROCEDURE spDeleteStaticValuesForExcessDedBasis(IN ExcessDedBasisStaticValueId INT, OUT ReturnValue INT)
BEGIN
    DELETE t FROM ExcessDedBasisStaticValue t WHERE t.ExcessDedBasisStaticValueId = ExcessDedBasisStaticValueId;
    SET ReturnValue = ROW_COUNT();
END //

DELIMITER ;
