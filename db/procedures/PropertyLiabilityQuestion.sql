-- Procedures called by src/PropertyLiabilityQuestion.cs.
DELIMITER //

-- The rate and excess of the property item in the event's property cover group under the policy
-- (PropertyRate). No row when there is none; the countries don't change the rate.
CREATE OR REPLACE PROCEDURE spGetPropertyPremium(IN inSuredCountryId INT, IN venueCountryId INT, IN eventTypeId INT, IN itemId INT, IN policyMasterId INT)
BEGIN
    SELECT r.ItemId, r.Rate, r.Excess
    FROM EventTableMapping m JOIN PropertyRate r ON r.CoverGroupId = m.PropertyGroup
    WHERE m.PolicyMasterId = policyMasterId AND m.EventListId = eventTypeId AND r.ItemId = itemId;
END //

DELIMITER ;
