-- Procedures called by src/QuestionTransaction.8.cs and .9.cs: quote screens, sign orders, documents and the
-- outbound e-mail record. (spPopulatePolicyDetailsById is in MasterPolicyDetails.sql.)
DELIMITER //

-- Users and rejection

-- UserId is the Guid of the web user with that e-mail, NULL when there is none.
CREATE OR REPLACE PROCEDURE spGetUserGUIDFromEmailId(IN EmailId VARCHAR(255), OUT UserId CHAR(36))
BEGIN
    SET UserId = (SELECT u.UserId FROM WebUser u WHERE u.Email = EmailId LIMIT 1);
END //

CREATE OR REPLACE PROCEDURE spUpdateQuoteRejectionFlag(IN QuotationId INT)
BEGIN
    UPDATE Quotation q SET q.IsRejected = TRUE WHERE q.QuotationId = QuotationId;
END //

-- Quote screens and documents

-- One row: the quotation with its insured (general answers) and its event and venue, with the names of the
-- insured country, venue country and event type. Shared by the screens and documents below.
CREATE OR REPLACE PROCEDURE spGetQuotationOverview(IN QuotationId INT)
BEGIN
    SELECT q.*, g.UserType, g.InsuredCompany, g.InsuredAddress1, g.InsuredAddress2, g.InsuredAddress3, g.InsuredCity,
        g.InsuredCounty, g.InsuredPostcode, g.InsuredCountryId, ic.CountryName AS InsuredCountryName,
        g.FirstName, g.LastName, g.Telephone, g.Email,
        e.EventTypeId, et.Name AS EventTypeName, e.EventTypeOther, e.EventName, e.VenueFromDate, e.VenueToDate,
        e.EventFromDate, e.EventToDate, e.VenueName, e.VenueAddress1, e.VenueAddress2, e.VenueAddress3, e.VenueCity,
        e.VenueCounty, e.VenuePostcode, e.VenueCountryId, vc.CountryName AS VenueCountryName
    FROM Quotation q
    LEFT JOIN GeneralQuestion g ON g.QuotationId = q.QuotationId
    LEFT JOIN EventQuestion e ON e.QuotationId = q.QuotationId
    LEFT JOIN Country ic ON ic.CountryId = g.InsuredCountryId
    LEFT JOIN Country vc ON vc.CountryId = e.VenueCountryId
    LEFT JOIN EventList et ON et.EventListId = e.EventTypeId
    WHERE q.QuotationId = QuotationId;
END //

CREATE OR REPLACE PROCEDURE spGetViewQuoteDetails(IN quatationId INT)
BEGIN
    CALL spGetQuotationOverview(quatationId);
END //

CREATE OR REPLACE PROCEDURE spGetCertificateDetailsByQuotationId(IN QuotationId INT)
BEGIN
    CALL spGetQuotationOverview(QuotationId);
END //

-- The event name and venue that the additional-questions screen edits.
CREATE OR REPLACE PROCEDURE spGetVenueDetails(IN quatationId INT)
BEGIN
    SELECT e.QuotationId, e.EventName, e.VenueName, e.VenueAddress1, e.VenueAddress2, e.VenueAddress3, e.VenueCity,
        e.VenueCounty, e.VenuePostcode, e.VenueCountryId, c.CountryName AS VenueCountryName
    FROM EventQuestion e LEFT JOIN Country c ON c.CountryId = e.VenueCountryId
    WHERE e.QuotationId = quatationId;
END //

-- The hole-in-one answers of the quotation, all columns.
CREATE OR REPLACE PROCEDURE spGetHoleInOneDetails(IN QuotationId INT)
BEGIN
    SELECT h.* FROM HoleInOneQuestion h WHERE h.QuotationId = QuotationId;
END //

CREATE OR REPLACE PROCEDURE spGetMainHoleDetails(IN QuotationId INT)
BEGIN
    SELECT h.MainHoleNumber, h.MainHoleLength, h.MainHolePrizeValue, h.MainHolePrizeDescription
    FROM HoleInOneQuestion h WHERE h.QuotationId = QuotationId;
END //

-- The main hole's and the five ancillary holes' numbers and lengths.
CREATE OR REPLACE PROCEDURE spGetHoleAndLengthDetails(IN quatationId INT)
BEGIN
    SELECT h.MainHoleNumber, h.MainHoleLength, h.HoleNumber1, h.HoleLength1, h.HoleNumber2, h.HoleLength2,
        h.HoleNumber3, h.HoleLength3, h.HoleNumber4, h.HoleLength4, h.HoleNumber5, h.HoleLength5
    FROM HoleInOneQuestion h WHERE h.QuotationId = quatationId;
END //

-- One row per ancillary hole that carries a prize (AncillaryPrizeId above 0), in hole order 1 to 5, with the
-- prize's description.
CREATE OR REPLACE PROCEDURE spGetAncillaryPrizeDescription(IN QuotationId INT)
BEGIN
    SELECT x.Hole, x.HoleNumber, x.HoleLength, x.AncillaryPrizeId, x.AncillaryPrizeValue, p.AncillaryPrizeDescription
    FROM (SELECT n.Hole,
              CASE n.Hole WHEN 1 THEN h.HoleNumber1 WHEN 2 THEN h.HoleNumber2 WHEN 3 THEN h.HoleNumber3
                  WHEN 4 THEN h.HoleNumber4 ELSE h.HoleNumber5 END AS HoleNumber,
              CASE n.Hole WHEN 1 THEN h.HoleLength1 WHEN 2 THEN h.HoleLength2 WHEN 3 THEN h.HoleLength3
                  WHEN 4 THEN h.HoleLength4 ELSE h.HoleLength5 END AS HoleLength,
              CASE n.Hole WHEN 1 THEN h.Hole1AncillaryPrizeId WHEN 2 THEN h.Hole2AncillaryPrizeId WHEN 3 THEN h.Hole3AncillaryPrizeId
                  WHEN 4 THEN h.Hole4AncillaryPrizeId ELSE h.Hole5AncillaryPrizeId END AS AncillaryPrizeId,
              CASE n.Hole WHEN 1 THEN h.Hole1AncillaryPrizeValue WHEN 2 THEN h.Hole2AncillaryPrizeValue WHEN 3 THEN h.Hole3AncillaryPrizeValue
                  WHEN 4 THEN h.Hole4AncillaryPrizeValue ELSE h.Hole5AncillaryPrizeValue END AS AncillaryPrizeValue
          FROM HoleInOneQuestion h
          CROSS JOIN (SELECT 1 AS Hole UNION ALL SELECT 2 UNION ALL SELECT 3 UNION ALL SELECT 4 UNION ALL SELECT 5) n
          WHERE h.QuotationId = QuotationId) x
    LEFT JOIN AncillaryPrize p ON p.AncillaryPrizeId = x.AncillaryPrizeId
    WHERE x.AncillaryPrizeId > 0
    ORDER BY x.Hole;
END //

-- The summary answers (loss history, declination, offences, declaration).
CREATE OR REPLACE PROCEDURE spGetSummaryDetails(IN QuotationId INT)
BEGIN
    SELECT s.* FROM SummaryQuestion s WHERE s.QuotationId = QuotationId;
END //

-- Three result sets: the quotation overview (spGetQuotationOverview; premiums and the sign upgrade's cost are
-- Quotation columns), the hole-in-one premium (entry answers), the sign delivery address.
CREATE OR REPLACE PROCEDURE spGetPaymentScreenDetails(IN quatationId INT)
BEGIN
    CALL spGetQuotationOverview(quatationId);
    SELECT n.* FROM EntryQuestion n WHERE n.QuotationId = quatationId;
    SELECT d.* FROM SignDelivery d WHERE d.QuotationId = quatationId;
END //

-- Updates the event name and venue (Country is the venue's county) and the five ancillary holes.
CREATE OR REPLACE PROCEDURE spUpdateAdditionalQuestionsDetails(IN QuotationId INT, IN EventName VARCHAR(255),
    IN VenueName VARCHAR(255), IN Address1 VARCHAR(255), IN Address2 VARCHAR(255), IN Address3 VARCHAR(255),
    IN City VARCHAR(255), IN Country VARCHAR(255), IN PostCode VARCHAR(255), IN VenueCountryId INT,
    IN HoleNumber1 INT, IN HoleNumber2 INT, IN HoleNumber3 INT, IN HoleNumber4 INT, IN HoleNumber5 INT,
    IN HoleLength1 INT, IN HoleLength2 INT, IN HoleLength3 INT, IN HoleLength4 INT, IN HoleLength5 INT,
    IN Hole1AncillaryPrizeId INT, IN Hole2AncillaryPrizeId INT, IN Hole3AncillaryPrizeId INT,
    IN Hole4AncillaryPrizeId INT, IN Hole5AncillaryPrizeId INT,
    IN Hole1AncillaryPrizeValue VARCHAR(255), IN Hole2AncillaryPrizeValue VARCHAR(255), IN Hole3AncillaryPrizeValue VARCHAR(255),
    IN Hole4AncillaryPrizeValue VARCHAR(255), IN Hole5AncillaryPrizeValue VARCHAR(255))
BEGIN
    UPDATE EventQuestion e SET e.EventName = EventName, e.VenueName = VenueName, e.VenueAddress1 = Address1,
        e.VenueAddress2 = Address2, e.VenueAddress3 = Address3, e.VenueCity = City, e.VenueCounty = Country,
        e.VenuePostcode = PostCode, e.VenueCountryId = VenueCountryId
    WHERE e.QuotationId = QuotationId;
    UPDATE HoleInOneQuestion h SET
        h.HoleNumber1 = HoleNumber1, h.HoleLength1 = HoleLength1, h.Hole1AncillaryPrizeId = Hole1AncillaryPrizeId, h.Hole1AncillaryPrizeValue = Hole1AncillaryPrizeValue,
        h.HoleNumber2 = HoleNumber2, h.HoleLength2 = HoleLength2, h.Hole2AncillaryPrizeId = Hole2AncillaryPrizeId, h.Hole2AncillaryPrizeValue = Hole2AncillaryPrizeValue,
        h.HoleNumber3 = HoleNumber3, h.HoleLength3 = HoleLength3, h.Hole3AncillaryPrizeId = Hole3AncillaryPrizeId, h.Hole3AncillaryPrizeValue = Hole3AncillaryPrizeValue,
        h.HoleNumber4 = HoleNumber4, h.HoleLength4 = HoleLength4, h.Hole4AncillaryPrizeId = Hole4AncillaryPrizeId, h.Hole4AncillaryPrizeValue = Hole4AncillaryPrizeValue,
        h.HoleNumber5 = HoleNumber5, h.HoleLength5 = HoleLength5, h.Hole5AncillaryPrizeId = Hole5AncillaryPrizeId, h.Hole5AncillaryPrizeValue = Hole5AncillaryPrizeValue
    WHERE h.QuotationId = QuotationId;
END //

-- Sign delivery and the sign-pack upgrade

CREATE OR REPLACE PROCEDURE spGetSignDeliveryDetails(IN quatationId INT)
BEGIN
    SELECT d.* FROM SignDelivery d WHERE d.QuotationId = quatationId;
END //

-- OtherCountry here is the delivery country's id.
CREATE OR REPLACE PROCEDURE spSignDeliveryDetails(IN QuotationId INT, IN ComapnyName VARCHAR(255), IN Address1 VARCHAR(255),
    IN Address2 VARCHAR(255), IN Address3 VARCHAR(255), IN City VARCHAR(255), IN Country VARCHAR(255), IN PostCode VARCHAR(255),
    IN OtherCountry INT, IN InsuredBusinessTypes SMALLINT, IN InsuredFSAStatus SMALLINT)
BEGIN
    INSERT INTO SignDelivery (QuotationId, ComapnyName, Address1, Address2, Address3, City, Country, PostCode, OtherCountry,
        InsuredBusinessTypes, InsuredFSAStatus)
    VALUES (QuotationId, ComapnyName, Address1, Address2, Address3, City, Country, PostCode, OtherCountry,
        InsuredBusinessTypes, InsuredFSAStatus);
END //

-- OtherCountry here is the name of a country outside the list.
CREATE OR REPLACE PROCEDURE spUpdateSignDeliveryDetails(IN QuotationId INT, IN ComapnyName VARCHAR(255), IN Address1 VARCHAR(255),
    IN Address2 VARCHAR(255), IN Address3 VARCHAR(255), IN City VARCHAR(255), IN Country VARCHAR(255), IN PostCode VARCHAR(255),
    IN OtherCountry VARCHAR(255), IN ContactName VARCHAR(255), IN ContactTelephone VARCHAR(255), IN IsSignOrderCompleted BOOLEAN)
BEGIN
    UPDATE SignDelivery d SET d.ComapnyName = ComapnyName, d.Address1 = Address1, d.Address2 = Address2, d.Address3 = Address3,
        d.City = City, d.Country = Country, d.PostCode = PostCode, d.OtherCountry = OtherCountry, d.ContactName = ContactName,
        d.ContactTelephone = ContactTelephone, d.IsSignOrderCompleted = IsSignOrderCompleted
    WHERE d.QuotationId = QuotationId;
END //

CREATE OR REPLACE PROCEDURE spUpdateUpgradeSignFlag(IN QuotationId INT, IN IsUpgrade BOOLEAN, IN SignCost DECIMAL(18,2), IN SignPackVersionId INT)
BEGIN
    UPDATE Quotation q SET q.IsUpgradeSignChecked = IsUpgrade, q.SignCost = SignCost, q.SignPackageVersionId = SignPackVersionId
    WHERE q.QuotationId = QuotationId;
END //

CREATE OR REPLACE PROCEDURE spGetIsUpgradeFlag(IN QuotationId INT)
BEGIN
    SELECT q.IsUpgradeSignChecked AS IsUpgrade, q.SignCost, q.SignPackageVersionId FROM Quotation q WHERE q.QuotationId = QuotationId;
END //

CREATE OR REPLACE PROCEDURE spSaveUpgradeSignOrder(IN QuotationId INT, IN PrizeDescription VARCHAR(255), IN SponsorsName VARCHAR(255),
    IN SponsorsImagePath VARCHAR(255), IN SponsorsLogoFileName VARCHAR(255), IN SponsorsImageFileName VARCHAR(255),
    IN IsUpgradeSignPack BOOLEAN, IN CreatedDate DATETIME)
BEGIN
    INSERT INTO UpgradeSignOrder (QuotationId, PrizeDescription, SponsorsName, SponsorsImagePath, SponsorsLogoFileName,
        SponsorsImageFileName, IsUpgradeSignPack, CreatedDate)
    VALUES (QuotationId, PrizeDescription, SponsorsName, SponsorsImagePath, SponsorsLogoFileName,
        SponsorsImageFileName, IsUpgradeSignPack, CreatedDate);
END //

CREATE OR REPLACE PROCEDURE spUpdateUpgradeSignOrder(IN QuotationId INT, IN PrizeDescription VARCHAR(255), IN SponsorsName VARCHAR(255),
    IN SponsorsImagePath VARCHAR(255), IN SponsorsLogoFileName VARCHAR(255), IN SponsorsImageFileName VARCHAR(255),
    IN IsUpgradeSignPack BOOLEAN, IN CreatedDate DATETIME)
BEGIN
    UPDATE UpgradeSignOrder u SET u.PrizeDescription = PrizeDescription, u.SponsorsName = SponsorsName,
        u.SponsorsImagePath = SponsorsImagePath, u.SponsorsLogoFileName = SponsorsLogoFileName,
        u.SponsorsImageFileName = SponsorsImageFileName, u.IsUpgradeSignPack = IsUpgradeSignPack, u.CreatedDate = CreatedDate
    WHERE u.QuotationId = QuotationId;
END //

CREATE OR REPLACE PROCEDURE spGetUpgradeSignDetails(IN QuotationId INT)
BEGIN
    SELECT u.* FROM UpgradeSignOrder u WHERE u.QuotationId = QuotationId;
END //

-- The sign order: the quotation's upgrade choice with its sign delivery and upgraded sign order, one row.
CREATE OR REPLACE PROCEDURE spGetSignOrderDetails(IN QuotationId INT)
BEGIN
    SELECT q.QuotationId, q.QuotationNo, q.IsUpgradeSignChecked, q.SignCost, q.SignPackageVersionId,
        d.ComapnyName, d.Address1, d.Address2, d.Address3, d.City, d.Country, d.PostCode, d.OtherCountry,
        d.ContactName, d.ContactTelephone, d.IsSignOrderCompleted,
        u.PrizeDescription, u.SponsorsName, u.SponsorsImagePath, u.SponsorsLogoFileName, u.SponsorsImageFileName,
        u.IsUpgradeSignPack, u.CreatedDate
    FROM Quotation q
    LEFT JOIN SignDelivery d ON d.QuotationId = q.QuotationId
    LEFT JOIN UpgradeSignOrder u ON u.QuotationId = q.QuotationId
    WHERE q.QuotationId = QuotationId;
END //

-- Three result sets: the quotation overview, the hole-in-one answers, the sign order (spGetSignOrderDetails).
CREATE OR REPLACE PROCEDURE spGetQuotationDetailsForSignOrder(IN QuotationId INT)
BEGIN
    CALL spGetQuotationOverview(QuotationId);
    CALL spGetHoleInOneDetails(QuotationId);
    CALL spGetSignOrderDetails(QuotationId);
END //

-- Three result sets: the quotation overview, the hole-in-one answers, the hole-in-one premium (entry answers).
CREATE OR REPLACE PROCEDURE spGetQuotationDetailsForCertificate(IN QuotationId INT)
BEGIN
    CALL spGetQuotationOverview(QuotationId);
    CALL spGetHoleInOneDetails(QuotationId);
    SELECT n.* FROM EntryQuestion n WHERE n.QuotationId = QuotationId;
END //

-- The same three result sets as spGetQuotationDetailsForCertificate, for the quotation QuotationNo.
CREATE OR REPLACE PROCEDURE spGetQuotationDetailsForQuoteEmailDocument(IN QuotationNo VARCHAR(255))
BEGIN
    CALL spGetQuotationDetailsForCertificate((SELECT q.QuotationId FROM Quotation q WHERE q.QuotationNo = QuotationNo));
END //

-- The documents for a policy, insured country and venue country (a NULL key column in the library matches any).
CREATE OR REPLACE PROCEDURE spGetDocumentsPath(IN inSuredCountryId INT, IN venueCountryId INT, IN policyMasterId INT)
BEGIN
    SELECT d.DocumentLibraryId, d.DocumentName, d.DocumentPath
    FROM DocumentLibrary d
    WHERE (d.PolicyMasterId IS NULL OR d.PolicyMasterId = policyMasterId)
      AND (d.InsuredCountryId IS NULL OR d.InsuredCountryId = inSuredCountryId)
      AND (d.VenueCountryId IS NULL OR d.VenueCountryId = venueCountryId)
    ORDER BY d.DocumentName;
END //

-- Outbound e-mail and quotation lists

CREATE OR REPLACE PROCEDURE spSaveSendEmailDetails(IN QuotationId INT, IN FirstName VARCHAR(255), IN LastName VARCHAR(255),
    IN EmailTo VARCHAR(255), IN EventDate DATETIME, IN EmailFrom VARCHAR(255), IN EmailSubject VARCHAR(255), IN EmailCC VARCHAR(255))
BEGIN
    INSERT INTO OutboundEmail (QuotationId, FirstName, LastName, EmailTo, EventDate, EmailFrom, EmailSubject, EmailCC)
    VALUES (QuotationId, FirstName, LastName, EmailTo, EventDate, EmailFrom, EmailSubject, EmailCC);
END //

-- The generated quotations still open (current, active, neither bought, cancelled nor rejected), newest first,
-- with the insured's name and e-mail and the event date.
CREATE OR REPLACE PROCEDURE spGetGeneratedQuotation()
BEGIN
    SELECT q.QuotationId, q.QuotationNo, q.QuoteDate, q.QuoteValidDate, g.FirstName, g.LastName, g.Email, e.EventName, e.EventFromDate
    FROM Quotation q
    LEFT JOIN GeneralQuestion g ON g.QuotationId = q.QuotationId
    LEFT JOIN EventQuestion e ON e.QuotationId = q.QuotationId
    WHERE q.IsCurrent AND q.IsActive AND NOT q.IsPolicyPurchased AND NOT q.IsCancelQuote AND NOT q.IsRejected
    ORDER BY q.QuotationId DESC;
END //

-- The quotations referred to an underwriter that are neither bought, cancelled nor rejected: IsLiveQuotes 1 lists
-- the live ones, 0 the expired ones (marked expired or past their valid date). Newest first.
CREATE OR REPLACE PROCEDURE spPopulateQuotationForForUnderwriter(IN IsLiveQuotes INT)
BEGIN
    SELECT q.*, g.InsuredCompany, g.FirstName, g.LastName, g.Email, e.EventName, e.EventFromDate
    FROM Quotation q
    LEFT JOIN GeneralQuestion g ON g.QuotationId = q.QuotationId
    LEFT JOIN EventQuestion e ON e.QuotationId = q.QuotationId
    WHERE q.IsUnderWriterRefer AND NOT q.IsPolicyPurchased AND NOT q.IsCancelQuote AND NOT q.IsRejected
      AND (IFNULL(q.IsExpired, FALSE) OR IFNULL(q.QuoteValidDate < CURDATE(), FALSE)) = (IsLiveQuotes = 0)
    ORDER BY q.QuotationId DESC;
END //

DELIMITER ;
