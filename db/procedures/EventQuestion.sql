-- Procedures called by src/EventQuestion.cs.
DELIMITER //

-- The active events the policy (scheme) offers; when QuotationNo names a quotation, its policy's.
CREATE OR REPLACE PROCEDURE spPopulateEventNames(IN PolicyMasterId INT, IN QuotationNo VARCHAR(255))
BEGIN
    DECLARE policy INT DEFAULT COALESCE((SELECT q.PolicyMasterId FROM Quotation q WHERE q.QuotationNo = QuotationNo), PolicyMasterId);
    SELECT e.EventListId, e.Name
    FROM SchemeEvent s JOIN EventList e ON e.EventListId = s.EventListId
    WHERE s.PolicyMasterId = policy AND e.IsActive
    ORDER BY e.Name;
END //

-- The active event-location countries of the policy's scheme (SchemeCountryMapping).
CREATE OR REPLACE PROCEDURE spPopulateEventCountryNames(IN PolicyMasterId INT)
BEGIN
    SELECT c.CountryId, c.CountryName
    FROM SchemeCountryMapping s JOIN Country c ON c.CountryId = s.CountryId
    WHERE s.PolicyMasterId = PolicyMasterId AND c.IsEventLocationCountry AND c.IsActive
    ORDER BY c.CountryName;
END //

-- As spPopulateEventCountryNames, for the policy of the quotation QuotationNo.
CREATE OR REPLACE PROCEDURE spPopulateEventCountryNamesBasedOnQuotation(IN QuotationNo VARCHAR(255))
BEGIN
    SELECT c.CountryId, c.CountryName
    FROM Quotation q JOIN SchemeCountryMapping s ON s.PolicyMasterId = q.PolicyMasterId JOIN Country c ON c.CountryId = s.CountryId
    WHERE q.QuotationNo = QuotationNo AND c.IsEventLocationCountry AND c.IsActive
    ORDER BY c.CountryName;
END //

-- The cover sections allowed for the insured country and the event-location country (no row: none).
CREATE OR REPLACE PROCEDURE spGetAllowedCategories(IN insuredCountryId INT, IN eventLocationCountryId INT)
BEGIN
    SELECT a.IsPublicLiability, a.IsEmployerLiability, a.IsPropertyLiability, a.IsCancellation, a.IsNonAppearance
    FROM AllowedCategory a
    WHERE a.InsuredCountryId = insuredCountryId AND a.EventLocationCountryId = eventLocationCountryId;
END //

-- TRUE when the policy has a public-liability premium (LiabilityPremium, type 1) for the liability level and
-- the attendance band (NULL: any) in the event's public/employer cover group of the quote's rating table
-- (the one the policy gives the venue country, CountryRatingMapping); with isFirework, in any cover group
-- of that table.
CREATE OR REPLACE FUNCTION IsPricedPublicLiability(policyMasterId INT, venueCountryId INT, eventTypeId INT, isFirework BOOLEAN,
    liabilityLevelId INT, attendanceId INT) RETURNS BOOLEAN READS SQL DATA
RETURN EXISTS (SELECT 1 FROM CountryRatingMapping cr
    JOIN CoverGroup g ON g.RatingMatrixId = cr.RatingMatrixId
    JOIN LiabilityPremium p ON p.PolicyMasterId = cr.PolicyMasterId AND p.CoverGroupId = g.CoverGroupId AND p.LiabilityTypeId = 1
    LEFT JOIN EventTableMapping m ON m.PolicyMasterId = cr.PolicyMasterId AND m.RatingMatrixId = cr.RatingMatrixId AND m.EventListId = eventTypeId
    WHERE cr.PolicyMasterId = policyMasterId AND cr.CountryId = venueCountryId AND (isFirework OR g.CoverGroupId = m.PublicEmployerGroup)
      AND p.LiabilityLevelId = COALESCE(liabilityLevelId, p.LiabilityLevelId) AND p.AttendanceId = COALESCE(attendanceId, p.AttendanceId)) //

-- The active public-liability levels the policy's scheme offers that can be priced for the quote
-- (IsPricedPublicLiability). The insured country doesn't narrow the list.
CREATE OR REPLACE PROCEDURE spPopulatePublicLiabilitySumInsured(IN inSuredCountryId INT, IN venueCountryId INT, IN eventTypeId INT, IN policyMasterId INT, IN isFromFirework BOOLEAN)
BEGIN
    SELECT l.LiabilityLevelId, l.Value, l.Description
    FROM SchemeLiabilityLevel s JOIN LiabilityLevel l ON l.LiabilityLevelId = s.LiabilityLevelId
    WHERE s.PolicyMasterId = policyMasterId AND l.IsActive AND l.IsPublicLiability
      AND IsPricedPublicLiability(policyMasterId, venueCountryId, eventTypeId, isFromFirework, l.LiabilityLevelId, NULL)
    ORDER BY CAST(l.Value AS SIGNED), l.LiabilityLevelId;
END //

-- The active public-liability attendance bands the policy's scheme offers that can be priced, as above
-- (isFireAttendance: the firework flag).
CREATE OR REPLACE PROCEDURE spPopulatePublicLiabilityAttendance(IN inSuredCountryId INT, IN venueCountryId INT, IN eventTypeId INT, IN policyMasterId INT, IN isFireAttendance BOOLEAN)
BEGIN
    SELECT a.AttendanceId, a.Value, a.Description
    FROM SchemeAttendance s JOIN Attendance a ON a.AttendanceId = s.AttendanceId
    WHERE s.PolicyMasterId = policyMasterId AND a.IsActive AND a.IsPublicLiability
      AND IsPricedPublicLiability(policyMasterId, venueCountryId, eventTypeId, isFireAttendance, NULL, a.AttendanceId)
    ORDER BY CAST(a.Value AS SIGNED), a.AttendanceId;
END //

-- One row of quote settings: the insured country's currency and exchange rate, the venue country's tax
-- rate, and the event's cover groups in the quote's rating table (the one the policy gives the venue
-- country, CountryRatingMapping) (NULL where not set).
-- selectedCurrency is the insured country's currency.
CREATE OR REPLACE PROCEDURE spGetGeneralSettings(IN inSuredCountryId INT, IN venueCountryId INT, IN eventTypeId INT, IN policyMasterId INT, IN isFromFirework BOOLEAN, OUT selectedCurrency VARCHAR(50))
BEGIN
    SET selectedCurrency = (SELECT c.Currency FROM Country c WHERE c.CountryId = inSuredCountryId);
    SELECT ic.Currency, ic.ExchangeRate, vc.TaxRate, m.RatingMatrixId, m.PublicEmployerGroup, m.CancellationGroup, m.PropertyGroup, m.PriceHNOGroup
    FROM (SELECT 1 AS One) x
    LEFT JOIN Country ic ON ic.CountryId = inSuredCountryId
    LEFT JOIN Country vc ON vc.CountryId = venueCountryId
    LEFT JOIN CountryRatingMapping cr ON cr.PolicyMasterId = policyMasterId AND cr.CountryId = venueCountryId
    LEFT JOIN EventTableMapping m ON m.PolicyMasterId = policyMasterId AND m.EventListId = eventTypeId AND m.RatingMatrixId = cr.RatingMatrixId;
END //

-- The quotation's general and event answers with the policy, event and country names.
CREATE OR REPLACE PROCEDURE spGetGenralAndEventDetails(IN QuotationId INT)
BEGIN
    SELECT q.QuotationId, q.QuotationNo, q.PolicyMasterId,
        g.InsuredCompany, g.FirstName, g.LastName, g.Email, g.Telephone, g.InsuredAddress1, g.InsuredAddress2, g.InsuredAddress3,
        g.InsuredCity, g.InsuredCounty, g.InsuredPostcode, g.InsuredCountryId, ic.CountryName AS InsuredCountryName,
        e.EventTypeId, el.Name AS EventTypeName, e.EventTypeOther, e.EventName, e.EventFromDate, e.EventToDate, e.VenueFromDate, e.VenueToDate,
        e.VenueName, e.VenueAddress1, e.VenueAddress2, e.VenueAddress3, e.VenueCity, e.VenueCounty, e.VenuePostcode,
        e.VenueCountryId, vc.CountryName AS VenueCountryName, e.IsIndoorType, e.IsOutDoorType, e.IsTemporaryStructure
    FROM Quotation q
    LEFT JOIN GeneralQuestion g ON g.GeneralQuestionId = (SELECT MAX(g2.GeneralQuestionId) FROM GeneralQuestion g2 WHERE g2.QuotationId = q.QuotationId)
    LEFT JOIN EventQuestion e ON e.EventQuestionId = (SELECT MAX(e2.EventQuestionId) FROM EventQuestion e2 WHERE e2.QuotationId = q.QuotationId)
    LEFT JOIN EventList el ON el.EventListId = e.EventTypeId
    LEFT JOIN Country ic ON ic.CountryId = g.InsuredCountryId
    LEFT JOIN Country vc ON vc.CountryId = e.VenueCountryId
    WHERE q.QuotationId = QuotationId;
END //

-- The event's cover groups in the quote's rating table (the one the policy gives the venue country), one
-- row per cover (CoverFlag), with each group's IsReferral (an underwriter must see quotes in that group).
-- No row when that rating table doesn't map the event.
CREATE OR REPLACE PROCEDURE spGetGroupDetailsForReferral(IN inSuredCountryId INT, IN venueCountryId INT, IN eventTypeId INT, IN policyMasterId INT)
BEGIN
    SELECT g.CoverFlag, g.CoverGroupId, g.GroupName, g.IsReferral
    FROM EventTableMapping m
    JOIN CountryRatingMapping cr ON cr.PolicyMasterId = m.PolicyMasterId AND cr.CountryId = venueCountryId AND cr.RatingMatrixId = m.RatingMatrixId
    JOIN CoverGroup g ON g.CoverGroupId IN (m.PublicEmployerGroup, m.CancellationGroup, m.PropertyGroup, m.PriceHNOGroup)
    WHERE m.PolicyMasterId = policyMasterId AND m.EventListId = eventTypeId
    ORDER BY g.CoverFlag;
END //

-- The online aggregate limit of the venue postcode and the aggregation reached there (NULL: no limit).
CREATE OR REPLACE PROCEDURE spPopulatePostCodeLimit(IN PostCode VARCHAR(255), OUT OnlineAggregateLimit DECIMAL(18,2), OUT CurrentOnlineAggregation DECIMAL(18,2))
BEGIN
    SET OnlineAggregateLimit = (SELECT p.OnlineAggregateLimit FROM PostCodeLimit p WHERE p.PostCode = TRIM(PostCode));
    SET CurrentOnlineAggregation = (SELECT p.CurrentOnlineAggregation FROM PostCodeLimit p WHERE p.PostCode = TRIM(PostCode));
END //

DELIMITER ;
