-- Procedures called by src/PublicLiabilityQuestion.cs.
DELIMITER //

-- The premium for the liability level and attendance band in the event's public/employer cover group
-- of the quote's rating table: the one the policy gives the venue country (CountryRatingMapping)
-- (LiabilityPremium, saved by spSavePublicEmployerPremium; liabilityType 1 public, 2 employer). No row
-- when there is no such premium. The insured country, isFireworkScheme and ddlThirdPartyFirewall are
-- sent by the caller but don't change the rate.
CREATE OR REPLACE PROCEDURE spGetPublicLiabilityPremium(IN LiabilityLevelId INT, IN AttendanceId INT, IN inSuredCountryId INT, IN venueCountryId INT, IN eventTypeId INT,
    IN liabilityType INT, IN policyMasterId INT, IN isFireworkScheme BOOLEAN, IN ddlThirdPartyFirewall INT)
BEGIN
    SELECT p.Premium, p.CoverGroupId, p.LiabilityLevelId, p.AttendanceId
    FROM EventTableMapping m
    JOIN CountryRatingMapping cr ON cr.PolicyMasterId = m.PolicyMasterId AND cr.CountryId = venueCountryId AND cr.RatingMatrixId = m.RatingMatrixId
    JOIN LiabilityPremium p ON p.PolicyMasterId = m.PolicyMasterId AND p.CoverGroupId = m.PublicEmployerGroup
    WHERE m.PolicyMasterId = policyMasterId AND m.EventListId = eventTypeId AND p.LiabilityTypeId = liabilityType
      AND p.LiabilityLevelId = LiabilityLevelId AND p.AttendanceId = AttendanceId;
END //

-- A firework quote has no event: the premium is the policy's own for the liability type, level and
-- attendance band in a cover group of the quote's rating table (as above; a firework scheme prices all
-- its events in one cover group; the lowest group id wins should there be more). No row when there is none.
CREATE OR REPLACE PROCEDURE spGetFireworkPublicLiabilityPremium(IN LiabilityLevelId INT, IN AttendanceId INT, IN inSuredCountryId INT, IN venueCountryId INT,
    IN liabilityType INT, IN policyMasterId INT)
BEGIN
    SELECT p.Premium, p.CoverGroupId, p.LiabilityLevelId, p.AttendanceId
    FROM LiabilityPremium p
    JOIN CoverGroup g ON g.CoverGroupId = p.CoverGroupId
    JOIN CountryRatingMapping cr ON cr.PolicyMasterId = p.PolicyMasterId AND cr.CountryId = venueCountryId AND cr.RatingMatrixId = g.RatingMatrixId
    WHERE p.PolicyMasterId = policyMasterId AND p.LiabilityTypeId = liabilityType
      AND p.LiabilityLevelId = LiabilityLevelId AND p.AttendanceId = AttendanceId
    ORDER BY p.CoverGroupId
    LIMIT 1;
END //

DELIMITER ;
