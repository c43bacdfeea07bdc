-- Procedures called by src/CancellationLiabilityQuestion.cs. Both read the event's cancellation cover
-- group (EventTableMapping) in the quote's rating table: the one the policy gives the venue country
-- (CountryRatingMapping).
DELIMITER //

-- The cancellation rate for the cancellation type (the caller's cancellationTypeFlag) and the event's
-- month. No row when there is none.
CREATE OR REPLACE PROCEDURE spGetCancellationPremium(IN eventtype INT, IN inSuredCountryId INT, IN venueCountryId INT, IN eventTypeId INT, IN eventMonth INT, IN policyMasterId INT)
BEGIN
    SELECT r.Rate, r.CancellationType, r.EventMonth
    FROM EventTableMapping m
    JOIN CountryRatingMapping cr ON cr.PolicyMasterId = m.PolicyMasterId AND cr.CountryId = venueCountryId AND cr.RatingMatrixId = m.RatingMatrixId
    JOIN CancellationRate r ON r.CoverGroupId = m.CancellationGroup
    WHERE m.PolicyMasterId = policyMasterId AND m.EventListId = eventTypeId AND r.CancellationType = eventtype AND r.EventMonth = eventMonth;
END //

-- The non-appearance rate for the number of persons, as one value (NULL when there is none).
CREATE OR REPLACE PROCEDURE spGetNonAppearanceRating(IN inSuredCountryId INT, IN venueCountryId INT, IN eventTypeId INT, IN noOfPersons INT, IN policyMasterId INT)
BEGIN
    SELECT (SELECT r.Rate
            FROM EventTableMapping m
            JOIN CountryRatingMapping cr ON cr.PolicyMasterId = m.PolicyMasterId AND cr.CountryId = venueCountryId AND cr.RatingMatrixId = m.RatingMatrixId
            JOIN NonAppearanceRate r ON r.CoverGroupId = m.CancellationGroup
            WHERE m.PolicyMasterId = policyMasterId AND m.EventListId = eventTypeId AND r.NoOfPersons = noOfPersons) AS Rate;
END //

DELIMITER ;
