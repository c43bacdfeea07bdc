-- Procedures called by src/PropertyLiabilityQuestion.cs.
DELIMITER //

-- The rate and excess of the property item in the event's property cover group of the quote's rating
-- table, the one the policy gives the venue country (PropertyRate). No row when there is none.
CREATE OR REPLACE PROCEDURE spGetPropertyPremium(IN inSuredCountryId INT, IN venueCountryId INT, IN eventTypeId INT, IN itemId INT, IN policyMasterId INT)
BEGIN
    SELECT r.ItemId, r.Rate, r.Excess
    FROM EventTableMapping m
    JOIN CountryRatingMapping cr ON cr.PolicyMasterId = m.PolicyMasterId AND cr.CountryId = venueCountryId AND cr.RatingMatrixId = m.RatingMatrixId
    JOIN PropertyRate r ON r.CoverGroupId = m.PropertyGroup
    WHERE m.PolicyMasterId = policyMasterId AND m.EventListId = eventTypeId AND r.ItemId = itemId;
END //

DELIMITER ;
