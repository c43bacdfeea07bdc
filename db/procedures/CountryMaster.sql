-- Procedures called by src/Windows/CountryMaster.cs.
DELIMITER //

-- Every country, or the one given by CountryID (left out or 0: all).
CREATE OR REPLACE PROCEDURE spPopulateCountryDetails(IN CountryID INT)
BEGIN
    SELECT c.CountryId, c.CountryName, c.CountryCode, c.Currency, c.CurrencyId, c.ExchangeRate, c.TaxRate,
           c.IsInsuredCountry, c.IsEventLocationCountry, c.IsActive
    FROM Country c
    WHERE CountryID IS NULL OR CountryID = 0 OR c.CountryId = CountryID
    ORDER BY c.CountryName;
END //

-- Inserts a new country when no id is given, else updates that country; Result is its id.
CREATE OR REPLACE PROCEDURE spSaveCountryDetails(IN CountryId INT, IN CountryName VARCHAR(255), IN CountryCode VARCHAR(255),
    IN Currency VARCHAR(255), IN ExchangeRate VARCHAR(255), IN TaxRate VARCHAR(255), IN IsInsuredCountry BOOLEAN,
    IN IsEventLocationCountry BOOLEAN, IN IsActive BOOLEAN, IN CreatedBy INT, OUT Result INT, IN CurrencyID INT)
BEGIN
    IF CountryId IS NULL OR CountryId <= 0 THEN
        INSERT INTO Country (CountryName, CountryCode, Currency, CurrencyId, ExchangeRate, TaxRate, IsInsuredCountry, IsEventLocationCountry, IsActive, CreatedBy)
        VALUES (CountryName, CountryCode, Currency, CurrencyID, NULLIF(ExchangeRate, ''), NULLIF(TaxRate, ''), IsInsuredCountry, IsEventLocationCountry, IsActive, CreatedBy);
        SET Result = LAST_INSERT_ID();
    ELSE
        UPDATE Country c SET c.CountryName = CountryName, c.CountryCode = CountryCode, c.Currency = Currency, c.CurrencyId = CurrencyID,
            c.ExchangeRate = NULLIF(ExchangeRate, ''), c.TaxRate = NULLIF(TaxRate, ''), c.IsInsuredCountry = IsInsuredCountry,
            c.IsEventLocationCountry = IsEventLocationCountry, c.IsActive = IsActive
        WHERE c.CountryId = CountryId;
        SET Result = CountryId;
    END IF;
END //

-- Result is the number of countries deleted.
CREATE OR REPLACE PROCEDURE spDeleteCountryDetails(IN CountryId INT, OUT Result INT)
BEGIN
    DELETE c FROM Country c WHERE c.CountryId = CountryId;
    SET Result = ROW_COUNT();
END //

-- Result is 1 when a quotation's general answers name the country as insured country or its event
-- answers as venue country, else 0.
CREATE OR REPLACE PROCEDURE spCheckCountryIdInEventTypeAndGeneralQuestions(IN CountryId INT, OUT Result INT)
BEGIN
    SET Result = EXISTS (SELECT 1 FROM GeneralQuestion g WHERE g.InsuredCountryId = CountryId)
              OR EXISTS (SELECT 1 FROM EventQuestion e WHERE e.VenueCountryId = CountryId);
END //

-- Every venue, with its country's name.
CREATE OR REPLACE PROCEDURE spPopulateVenueDetails()
BEGIN
    SELECT v.VenueId, v.CountryId, c.CountryName, v.VenueName, v.Address1, v.Address2, v.Address3, v.City, v.County,
           v.PostCode, v.VenueContact, v.IsActive, v.VenueCode
    FROM Venue v LEFT JOIN Country c ON c.CountryId = v.CountryId
    ORDER BY v.VenueName;
END //

-- The venue given by VenueId, with its country's name.
CREATE OR REPLACE PROCEDURE spGetVenueDetailsById(IN VenueId INT)
BEGIN
    SELECT v.VenueId, v.CountryId, c.CountryName, v.VenueName, v.Address1, v.Address2, v.Address3, v.City, v.County,
           v.PostCode, v.VenueContact, v.IsActive, v.VenueCode
    FROM Venue v LEFT JOIN Country c ON c.CountryId = v.CountryId
    WHERE v.VenueId = VenueId;
END //

-- Inserts a new venue when no id is given, else updates that venue; Result is its id.
CREATE OR REPLACE PROCEDURE spCreateVenueDetails(IN VenueId INT, IN CountryId INT, IN VenueName VARCHAR(255), IN Address1 VARCHAR(255),
    IN Address2 VARCHAR(255), IN Address3 VARCHAR(255), IN City VARCHAR(255), IN County VARCHAR(255), IN PostCode VARCHAR(255),
    IN VenueContact VARCHAR(255), IN IsActive BOOLEAN, IN VenueCode INT, OUT Result INT)
BEGIN
    IF VenueId IS NULL OR VenueId <= 0 THEN
        INSERT INTO Venue (CountryId, VenueName, Address1, Address2, Address3, City, County, PostCode, VenueContact, IsActive, VenueCode)
        VALUES (CountryId, VenueName, Address1, Address2, Address3, City, County, PostCode, VenueContact, IsActive, VenueCode);
        SET Result = LAST_INSERT_ID();
    ELSE
        UPDATE Venue v SET v.CountryId = CountryId, v.VenueName = VenueName, v.Address1 = Address1, v.Address2 = Address2,
            v.Address3 = Address3, v.City = City, v.County = County, v.PostCode = PostCode, v.VenueContact = VenueContact,
            v.IsActive = IsActive, v.VenueCode = VenueCode
        WHERE v.VenueId = VenueId;
        SET Result = VenueId;
    END IF;
END //

-- Starts a venue from its code alone; Result is the new venue's id, or 0 when a venue already has
-- that code.
CREATE OR REPLACE PROCEDURE spCreateVenueCodeDetails(IN VenueCode INT, OUT Result INT)
BEGIN
    IF EXISTS (SELECT 1 FROM Venue v WHERE v.VenueCode = VenueCode) THEN
        SET Result = 0;
    ELSE
        INSERT INTO Venue (VenueCode) VALUES (VenueCode);
        SET Result = LAST_INSERT_ID();
    END IF;
END //

-- Result is the number of venues deleted.
CREATE OR REPLACE PROCEDURE spDeleteVenueDetails(IN VenueId INT, OUT Result INT)
BEGIN
    DELETE v FROM Venue v WHERE v.VenueId = VenueId;
    SET Result = ROW_COUNT();
END //

-- Deletes the venues with that code; Result is how many.
CREATE OR REPLACE PROCEDURE spDeleteVenueDetailsByCode(IN VenueCode INT, OUT Result INT)
BEGIN
    DELETE v FROM Venue v WHERE v.VenueCode = VenueCode;
    SET Result = ROW_COUNT();
END //

-- Every invoice company, with its country's name.
CREATE OR REPLACE PROCEDURE spPopulateInvoiceCompanyDetails()
BEGIN
    SELECT i.InvoiceId, i.CountryId, c.CountryName, i.SuperOfficeNumber, i.Name, i.Address1, i.Address2, i.Address3, i.City,
           i.County, i.PostCode, i.IsActive
    FROM InvoiceCompany i LEFT JOIN Country c ON c.CountryId = i.CountryId
    ORDER BY i.Name;
END //

-- Inserts a new invoice company when no id is given, else updates that one; Result is its id.
CREATE OR REPLACE PROCEDURE spCreateInvoiceCompanyDetails(IN InvoiceId INT, IN CountryId INT, IN SuperOfficeNumber INT, IN Name VARCHAR(255),
    IN Address1 VARCHAR(255), IN Address2 VARCHAR(255), IN Address3 VARCHAR(255), IN City VARCHAR(255), IN County VARCHAR(255),
    IN PostCode VARCHAR(255), IN IsActive BOOLEAN, OUT Result INT)
BEGIN
    IF InvoiceId IS NULL OR InvoiceId <= 0 THEN
        INSERT INTO InvoiceCompany (CountryId, SuperOfficeNumber, Name, Address1, Address2, Address3, City, County, PostCode, IsActive)
        VALUES (CountryId, SuperOfficeNumber, Name, Address1, Address2, Address3, City, County, PostCode, IsActive);
        SET Result = LAST_INSERT_ID();
    ELSE
        UPDATE InvoiceCompany i SET i.CountryId = CountryId, i.SuperOfficeNumber = SuperOfficeNumber, i.Name = Name,
            i.Address1 = Address1, i.Address2 = Address2, i.Address3 = Address3, i.City = City, i.County = County,
            i.PostCode = PostCode, i.IsActive = IsActive
        WHERE i.InvoiceId = InvoiceId;
        SET Result = InvoiceId;
    END IF;
END //

-- Result is the number of invoice companies deleted.
CREATE OR REPLACE PROCEDURE spDeleteInvoiceDetails(IN InvoiceId INT, OUT Result INT)
BEGIN
    DELETE i FROM InvoiceCompany i WHERE i.InvoiceId = InvoiceId;
    SET Result = ROW_COUNT();
END //

-- Every currency, with the exchange rate of the countries that use it.
CREATE OR REPLACE PROCEDURE spPopulateCurrency()
BEGIN
    SELECT cu.CurrencyId, cu.Currency, (SELECT MAX(c.ExchangeRate) FROM Country c WHERE c.Currency = cu.Currency) AS ExchangeRate
    FROM Currency cu
    ORDER BY cu.Currency;
END //

-- The currency, exchange rate and tax rate of the country given by CountryId.
CREATE OR REPLACE PROCEDURE spCompanyWiseCurrency(IN CountryId INT)
BEGIN
    SELECT c.CountryId, c.CountryName, c.CurrencyId, c.Currency, c.ExchangeRate, c.TaxRate
    FROM Country c
    WHERE c.CountryId = CountryId;
END //

-- The countries on the insured country list.
CREATE OR REPLACE PROCEDURE spPopulateInsuredCountry()
BEGIN
    SELECT c.CountryId, c.CountryName, c.CountryCode, c.IsInsuredCountry
    FROM Country c
    WHERE c.IsInsuredCountry
    ORDER BY c.CountryName;
END //

-- The countries on the event-location country list.
CREATE OR REPLACE PROCEDURE spPopulateEventLocationCountry()
BEGIN
    SELECT c.CountryId, c.CountryName, c.CountryCode, c.IsEventLocationCountry
    FROM Country c
    WHERE c.IsEventLocationCountry
    ORDER BY c.CountryName;
END //

-- Puts countries on or off the insured country list. XMLFlag:
-- <Root><Row><CountryId>5</CountryId><Flag>1</Flag></Row>...</Root> (Flag 1/true: on, else off).
-- Result is the number of rows read.
CREATE OR REPLACE PROCEDURE spSaveInsuredCountryDetails(IN XMLFlag TEXT, OUT Result INT)
BEGIN
    DECLARE i INT DEFAULT 1;
    DECLARE n INT DEFAULT ExtractValue(XMLFlag, 'count(/Root/Row)');
    WHILE i <= n DO
        UPDATE Country c SET c.IsInsuredCountry = ExtractValue(XMLFlag, '/Root/Row[$i]/Flag') IN ('1', 'true')
        WHERE c.CountryId = ExtractValue(XMLFlag, '/Root/Row[$i]/CountryId');
        SET i = i + 1;
    END WHILE;
    SET Result = n;
END //

-- Puts countries on or off the event-location country list. XMLFlag:
-- <Root><Row><CountryId>5</CountryId><Flag>1</Flag></Row>...</Root> (Flag 1/true: on, else off).
-- Result is the number of rows read.
CREATE OR REPLACE PROCEDURE spSaveEventLocationCountryDetails(IN XMLFlag TEXT, OUT Result INT)
BEGIN
    DECLARE i INT DEFAULT 1;
    DECLARE n INT DEFAULT ExtractValue(XMLFlag, 'count(/Root/Row)');
    WHILE i <= n DO
        UPDATE Country c SET c.IsEventLocationCountry = ExtractValue(XMLFlag, '/Root/Row[$i]/Flag') IN ('1', 'true')
        WHERE c.CountryId = ExtractValue(XMLFlag, '/Root/Row[$i]/CountryId');
        SET i = i + 1;
    END WHILE;
    SET Result = n;
END //

-- The countries of the policy's scheme.
CREATE OR REPLACE PROCEDURE spPopulateSchemeCountry(IN PolicyMasterId INT)
BEGIN
    SELECT m.PolicyMasterId, c.CountryId, c.CountryName
    FROM SchemeCountryMapping m JOIN Country c ON c.CountryId = m.CountryId
    WHERE m.PolicyMasterId = PolicyMasterId
    ORDER BY c.CountryName;
END //

-- Replaces the countries of the policy's scheme with those in Xml:
-- <Root><Row><CountryId>5</CountryId></Row>...</Root>.
CREATE OR REPLACE PROCEDURE spSaveSchemeCountryMapping(IN Xml TEXT, IN PolicyMasterId INT)
BEGIN
    DECLARE i INT DEFAULT 1;
    DECLARE n INT DEFAULT ExtractValue(Xml, 'count(/Root/Row)');
    DELETE m FROM SchemeCountryMapping m WHERE m.PolicyMasterId = PolicyMasterId;
    WHILE i <= n DO
        INSERT IGNORE INTO SchemeCountryMapping (PolicyMasterId, CountryId) VALUES (PolicyMasterId, ExtractValue(Xml, '/Root/Row[$i]/CountryId'));
        SET i = i + 1;
    END WHILE;
END //

-- The rating matrix of each country mapped under the policy.
CREATE OR REPLACE PROCEDURE spPopulateCountryRatingMappingDetails(IN PolicyMasterId INT)
BEGIN
    SELECT m.PolicyMasterId, m.CountryId, c.CountryName, m.RatingMatrixId
    FROM CountryRatingMapping m JOIN Country c ON c.CountryId = m.CountryId
    WHERE m.PolicyMasterId = PolicyMasterId
    ORDER BY c.CountryName;
END //

-- Sets the rating matrix of a country under a policy, for each row of XMLCountryRating:
-- <Root><Row><PolicyMasterId>7</PolicyMasterId><CountryId>5</CountryId><RatingMatrixId>2</RatingMatrixId></Row>...</Root>.
-- Result is the number of rows read.
CREATE OR REPLACE PROCEDURE spSaveCountryRatingMapping(IN XMLCountryRating TEXT, OUT Result INT)
BEGIN
    DECLARE i INT DEFAULT 1;
    DECLARE n INT DEFAULT ExtractValue(XMLCountryRating, 'count(/Root/Row)');
    WHILE i <= n DO
        INSERT INTO CountryRatingMapping (PolicyMasterId, CountryId, RatingMatrixId)
        VALUES (ExtractValue(XMLCountryRating, '/Root/Row[$i]/PolicyMasterId'), ExtractValue(XMLCountryRating, '/Root/Row[$i]/CountryId'),
                NULLIF(ExtractValue(XMLCountryRating, '/Root/Row[$i]/RatingMatrixId'), ''))
        ON DUPLICATE KEY UPDATE RatingMatrixId = VALUES(RatingMatrixId);
        SET i = i + 1;
    END WHILE;
    SET Result = n;
END //

-- The rating tables (RatingMatrix) that the policy's events are mapped to (EventTableMapping, saved by
-- EventMaster's spSaveEventTableMapping).
CREATE OR REPLACE PROCEDURE spPopulateRatingMatrixEventMapping(IN PolicyMasterId INT)
BEGIN
    SELECT DISTINCT r.RatingMatrixId, r.TableName
    FROM EventTableMapping m JOIN RatingMatrix r ON r.RatingMatrixId = m.RatingMatrixId
    WHERE m.PolicyMasterId = PolicyMasterId
    ORDER BY r.TableName;
END //

DELIMITER ;
