-- Procedures called by src/PrizeHNOLiability.cs.
DELIMITER //

-- The prize (hole-in-one) rating of the event's prize cover group in the quote's rating table (the one
-- the policy gives the venue country) whose hole length band holds mainHoleLength. No row when there is none.
CREATE OR REPLACE PROCEDURE spGetPrizeHNOPremium(IN inSuredCountryId INT, IN venueCountryId INT, IN eventTypeId INT, IN mainHoleLength INT, IN policyMasterId INT)
BEGIN
    SELECT r.PrizeHNOLiabilityId, r.MinHoleLength, r.MaxHoleLength, r.RatingPerShot, r.MultipleForAmateurs, r.MultipleForClubProfessionals, r.MultipleForTourProfessionals
    FROM EventTableMapping m
    JOIN CountryRatingMapping cr ON cr.PolicyMasterId = m.PolicyMasterId AND cr.CountryId = venueCountryId AND cr.RatingMatrixId = m.RatingMatrixId
    JOIN PrizeHNOLiability r ON r.CoverGroupId = m.PriceHNOGroup
    WHERE m.PolicyMasterId = policyMasterId AND m.EventListId = eventTypeId AND mainHoleLength BETWEEN r.MinHoleLength AND r.MaxHoleLength;
END //

DELIMITER ;
