-- Procedures called by src/Windows/EventMaster.cs (spSaveEventDetails also by QuestionTransaction.EventEntryAndLiabilitySaves.cs).
DELIMITER //

-- Lists every event type (the procedure's name is the caller's: PopulateEventType).
CREATE OR REPLACE PROCEDURE spPopulateEventList()
BEGIN
    SELECT t.EventTypeId, t.Type, t.Description, t.IsActive FROM EventType t ORDER BY t.Type;
END //

-- Lists every event.
CREATE OR REPLACE PROCEDURE spPopulateMajorEvent()
BEGIN
    SELECT e.EventListId, e.Name, e.Description, e.IsActive FROM EventList e ORDER BY e.Name;
END //

-- Inserts an event type when no id is given, else updates it; Result is its id.
CREATE OR REPLACE PROCEDURE spSaveEventTypeDetails(IN EventTypeId INT, IN Type VARCHAR(255), IN Description VARCHAR(255), IN CreatedBy INT, IN IsActive BOOLEAN, OUT Result INT)
BEGIN
    IF EventTypeId IS NULL OR EventTypeId <= 0 THEN
        INSERT INTO EventType (Type, Description, CreatedBy, IsActive) VALUES (Type, Description, CreatedBy, IsActive);
        SET Result = LAST_INSERT_ID();
    ELSE
        UPDATE EventType t SET t.Type = Type, t.Description = Description, t.IsActive = IsActive WHERE t.EventTypeId = EventTypeId;
        SET Result = EventTypeId;
    END IF;
END //

-- Two callers. With QuotationId (QuestionTransaction.SaveEventDetails) it inserts the quote's event
-- answers into EventQuestion and returns the saved row. Otherwise (EventMaster.SaveEventDetails) it
-- inserts an event when no EventListId is given, else updates it; Result is its id.
CREATE OR REPLACE PROCEDURE spSaveEventDetails(IN EventListId INT, IN Name VARCHAR(255), IN Description VARCHAR(255), IN CreatedBy INT, IN IsActive BOOLEAN, OUT Result INT,
    IN QuotationId INT, IN EventTypeId INT, IN EventTypeOther VARCHAR(255), IN EventName VARCHAR(255),
    IN VenueFromDate DATETIME, IN VenueToDate DATETIME, IN EventFromDate DATETIME, IN EventToDate DATETIME,
    IN VenueName VARCHAR(255), IN VenueAddress1 VARCHAR(255), IN VenueAddress2 VARCHAR(255), IN VenueAddress3 VARCHAR(255),
    IN VenueCity VARCHAR(255), IN VenueCounty VARCHAR(255), IN VenuePostcode VARCHAR(255), IN VenueCountryId INT,
    IN IsIndoorType BOOLEAN, IN IsOutDoorType BOOLEAN, IN IsTemporaryStructure BOOLEAN)
BEGIN
    IF QuotationId IS NOT NULL THEN
        INSERT INTO EventQuestion (QuotationId, EventTypeId, EventTypeOther, EventName, VenueFromDate, VenueToDate, EventFromDate, EventToDate,
            VenueName, VenueAddress1, VenueAddress2, VenueAddress3, VenueCity, VenueCounty, VenuePostcode, VenueCountryId,
            IsIndoorType, IsOutDoorType, IsTemporaryStructure)
        VALUES (QuotationId, EventTypeId, EventTypeOther, EventName, VenueFromDate, VenueToDate, EventFromDate, EventToDate,
            VenueName, VenueAddress1, VenueAddress2, VenueAddress3, VenueCity, VenueCounty, VenuePostcode, VenueCountryId,
            IsIndoorType, IsOutDoorType, IsTemporaryStructure);
        SELECT q.* FROM EventQuestion q WHERE q.EventQuestionId = LAST_INSERT_ID();
    ELSEIF EventListId IS NULL OR EventListId <= 0 THEN
        INSERT INTO EventList (Name, Description, CreatedBy, IsActive) VALUES (Name, Description, CreatedBy, IsActive);
        SET Result = LAST_INSERT_ID();
    ELSE
        UPDATE EventList e SET e.Name = Name, e.Description = Description, e.IsActive = IsActive WHERE e.EventListId = EventListId;
        SET Result = EventListId;
    END IF;
END //

-- Deletes the event; Result is the number of rows deleted.
CREATE OR REPLACE PROCEDURE spDeleteEventList(IN EventListId INT, OUT Result INT)
BEGIN
    SET Result = (SELECT COUNT(*) FROM EventList e WHERE e.EventListId = EventListId);
    DELETE e FROM EventList e WHERE e.EventListId = EventListId;
END //

-- Deletes the event type; Result is the number of rows deleted.
CREATE OR REPLACE PROCEDURE spDeleteEventType(IN EventTypeId INT, OUT Result INT)
BEGIN
    SET Result = (SELECT COUNT(*) FROM EventType t WHERE t.EventTypeId = EventTypeId);
    DELETE t FROM EventType t WHERE t.EventTypeId = EventTypeId;
END //

-- Result is 1 when a saved quotation's event answers name the event (EventQuestion.EventTypeId), else 0.
CREATE OR REPLACE PROCEDURE spCheckEventListIdInEventTypeQuestion(IN EventListId INT, OUT Result INT)
BEGIN
    SET Result = EXISTS (SELECT 1 FROM EventQuestion q WHERE q.EventTypeId = EventListId);
END //

-- Each active event with its rating table and cover groups under the policy, a row per rating table it
-- is mapped in (NULL when not mapped); RatingMatrixId, when given, keeps each event's groups in that table.
CREATE OR REPLACE PROCEDURE spPopulateEventTableMappings(IN RatingMatrixId INT, IN PolicyMasterId INT)
BEGIN
    SELECT e.EventListId, e.Name, m.RatingMatrixId, r.TableName, m.PublicEmployerGroup, m.CancellationGroup, m.PropertyGroup, m.PriceHNOGroup
    FROM EventList e
    LEFT JOIN EventTableMapping m ON m.EventListId = e.EventListId AND m.PolicyMasterId = PolicyMasterId
    LEFT JOIN RatingMatrix r ON r.RatingMatrixId = m.RatingMatrixId
    WHERE e.IsActive AND (RatingMatrixId IS NULL OR m.RatingMatrixId = RatingMatrixId)
    ORDER BY e.Name;
END //

-- Saves each row's mapping (replacing the event's earlier one under that policy and rating table only);
-- Result is the rows saved.
-- XML: <Root><Row><RatingMatrixId/><PolicyMasterId/><EventListId/><PublicEmployerGroup/><CancellationGroup/><PropertyGroup/><PriceHNOGroup/></Row>...</Root>
CREATE OR REPLACE PROCEDURE spSaveEventTableMapping(IN XMLGroup TEXT, OUT Result INT)
BEGIN
    DECLARE i INT DEFAULT 1;
    DECLARE n INT DEFAULT ExtractValue(XMLGroup, 'count(/Root/Row)');
    WHILE i <= n DO
        INSERT INTO EventTableMapping (RatingMatrixId, PolicyMasterId, EventListId, PublicEmployerGroup, CancellationGroup, PropertyGroup, PriceHNOGroup)
        VALUES (NULLIF(ExtractValue(XMLGroup, '/Root/Row[$i]/RatingMatrixId'), ''), ExtractValue(XMLGroup, '/Root/Row[$i]/PolicyMasterId'),
            ExtractValue(XMLGroup, '/Root/Row[$i]/EventListId'), NULLIF(ExtractValue(XMLGroup, '/Root/Row[$i]/PublicEmployerGroup'), ''),
            NULLIF(ExtractValue(XMLGroup, '/Root/Row[$i]/CancellationGroup'), ''), NULLIF(ExtractValue(XMLGroup, '/Root/Row[$i]/PropertyGroup'), ''),
            NULLIF(ExtractValue(XMLGroup, '/Root/Row[$i]/PriceHNOGroup'), ''))
        ON DUPLICATE KEY UPDATE PublicEmployerGroup = VALUES(PublicEmployerGroup),
            CancellationGroup = VALUES(CancellationGroup), PropertyGroup = VALUES(PropertyGroup), PriceHNOGroup = VALUES(PriceHNOGroup);
        SET i = i + 1;
    END WHILE;
    SET Result = n;
END //

-- Every active event, IsSelected when the policy (scheme) offers it.
CREATE OR REPLACE PROCEDURE spPopulateSchemeEventList(IN PolicyMasterId INT)
BEGIN
    SELECT e.EventListId, e.Name, s.SchemeEventId IS NOT NULL AS IsSelected
    FROM EventList e LEFT JOIN SchemeEvent s ON s.EventListId = e.EventListId AND s.PolicyMasterId = PolicyMasterId
    WHERE e.IsActive
    ORDER BY e.Name;
END //

-- Replaces the events the policy offers with the rows given.
-- XML: <Root><PolicyMasterId>7</PolicyMasterId><Row><EventListId>3</EventListId></Row>...</Root>
CREATE OR REPLACE PROCEDURE spSaveSchemeEventMapping(IN XMLGroup TEXT)
BEGIN
    DECLARE i INT DEFAULT 1;
    DECLARE n INT DEFAULT ExtractValue(XMLGroup, 'count(/Root/Row)');
    DECLARE policy INT DEFAULT ExtractValue(XMLGroup, '/Root/PolicyMasterId');
    DELETE s FROM SchemeEvent s WHERE s.PolicyMasterId = policy;
    WHILE i <= n DO
        INSERT IGNORE INTO SchemeEvent (PolicyMasterId, EventListId) VALUES (policy, ExtractValue(XMLGroup, '/Root/Row[$i]/EventListId'));
        SET i = i + 1;
    END WHILE;
END //

DELIMITER ;
