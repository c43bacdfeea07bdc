-- Procedures called by src/Windows/DistributionChannelStaticValueMaster.cs.
DELIMITER //

-- The grid form lists every entry; the drop-down form lists the active ones.
CREATE OR REPLACE PROCEDURE spPopulateStaticValuesForDistributionChannel(IN PopulateOnGrid BOOLEAN)
BEGIN
    SELECT t.DistributionChannelStaticValueId, t.DistributionChannelStaticCategoryId, t.DistributionChannelName, t.DistributionChannelIsActive
    FROM DistributionChannelStaticValue t
    WHERE (PopulateOnGrid OR t.DistributionChannelIsActive)
    ORDER BY t.DistributionChannelName;
END //

-- Inserts a new entry when no id is given, else updates that entry; ReturnValue is its id.
CREATE OR REPLACE PROCEDURE spSaveStaticValuesForDistributionChannel(IN DistributionChannelStaticValueId INT, IN DistributionChannelStaticCategoryId INT, IN DistributionChannelName VARCHAR(255), IN DistributionChannelIsActive BOOLEAN, OUT ReturnValue INT)
BEGIN
    IF DistributionChannelStaticValueId IS NULL OR DistributionChannelStaticValueId <= 0 THEN
        INSERT INTO DistributionChannelStaticValue (DistributionChannelStaticCategoryId, DistributionChannelName, DistributionChannelIsActive) VALUES (DistributionChannelStaticCategoryId, DistributionChannelName, DistributionChannelIsActive);
        SET ReturnValue = LAST_INSERT_ID();
    ELSE
        UPDATE DistributionChannelStaticValue t SET t.DistributionChannelStaticCategoryId = DistributionChannelStaticCategoryId, t.DistributionChannelName = DistributionChannelName, t.DistributionChannelIsActive = DistributionChannelIsActive
        WHERE t.DistributionChannelStaticValueId = DistributionChannelStaticValueId;
        SET ReturnValue = DistributionChannelStaticValueId;
    END IF;
END //

-- ReturnValue is the number of entries deleted.
CREATE OR REPLACE PROCEDURE spDeleteStaticValuesForDistributionChannel(IN DistributionChannelStaticValueId INT, OUT ReturnValue INT)
BEGIN
    DELETE t FROM DistributionChannelStaticValue t WHERE t.DistributionChannelStaticValueId = DistributionChannelStaticValueId;
    SET ReturnValue = ROW_COUNT();
END //

DELIMITER ;
