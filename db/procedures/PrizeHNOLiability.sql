-- Procedures called by src/PrizeHNOLiability.cs.
DELIMITER //

-- The prize (hole-in-one) rating of the event's prize cover group under the policy whose hole length
-- band holds mainHoleLength. No row when there is none; the countries don't change the rate.
CREATE OR REPLACE PROCEDURE spGetPrizeHNOPremium(IN inSuredCountryId INT, IN venueCountryId INT, IN eventTypeId INT, IN mainHoleLength INT, IN policyMasterId INT)
BEGIN
    SELECT r.PrizeHNOLiabilityId, r.MinHoleLength, r.MaxHoleLength, r.RatingPerShot, r.MultipleForAmateurs, r.MultipleForClubProfessionals, r.MultipleForTourProfessionals
    FROM EventTableMapping m JOIN PrizeHNOLiability r ON r.CoverGroupId = m.PriceHNOGroup
    WHERE m.PolicyMasterId = policyMasterId AND m.EventListId = eventTypeId AND mainHoleLength BETWEEN r.MinHoleLength AND r.MaxHoleLength;
END //

DELIMITER ;
