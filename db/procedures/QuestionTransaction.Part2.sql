-- Procedures called by src/QuestionTransaction.6.cs and src/QuestionTransaction.7.cs.
DELIMITER //

-- Quote look-ups and numbers

-- The quotation with that number or that id; IsPolicyPurchased tells whether it was bought (NULL when there
-- is no such quotation).
CREATE OR REPLACE PROCEDURE spGetQuotationDetails(IN QuotationNo VARCHAR(255), IN QuotationId INT, OUT IsPolicyPurchased BOOLEAN)
BEGIN
    SELECT MAX(q.IsPolicyPurchased) INTO IsPolicyPurchased
    FROM Quotation q WHERE q.QuotationNo = QuotationNo OR q.QuotationId = QuotationId;
    SELECT q.* FROM Quotation q WHERE q.QuotationNo = QuotationNo OR q.QuotationId = QuotationId;
END //

-- The quotation with that id.
CREATE OR REPLACE PROCEDURE spGetQuotationDetailsById(IN QuotationId INT)
BEGIN
    SELECT q.* FROM Quotation q WHERE q.QuotationId = QuotationId;
END //

-- A firework quotation, found by id, number or certificate number, with its firework answers.
CREATE OR REPLACE PROCEDURE spGetFireworkQuotationDetails(IN QuotationId INT, IN QuotationNo VARCHAR(255), IN CertificateNo VARCHAR(255))
BEGIN
    SELECT * FROM Quotation q LEFT JOIN FireworkAdditionalEventQuestion f USING (QuotationId)
    WHERE q.QuotationId = QuotationId OR q.QuotationNo = QuotationNo OR q.CertificateNo = CertificateNo;
END //

-- The number of the quotation with that id.
CREATE OR REPLACE PROCEDURE spGetQuotationNoByQuotationId(IN QuotationId INT)
BEGIN
    SELECT q.QuotationNo FROM Quotation q WHERE q.QuotationId = QuotationId;
END //

-- Result is 1 when a quotation has that number, else 0.
CREATE OR REPLACE PROCEDURE spCheckIfQuotationExists(IN QuotationNo VARCHAR(255), OUT Result INT)
BEGIN
    SET Result = EXISTS (SELECT 1 FROM Quotation q WHERE q.QuotationNo = QuotationNo);
END //

-- The next quotation number: Q and at least six digits, one above the highest stored number of that form.
-- Reads only.
CREATE OR REPLACE PROCEDURE spGetQuotationNumber()
BEGIN
    SELECT CONCAT('Q', LPAD(n, GREATEST(6, LENGTH(n)), '0')) AS QuotationNo
    FROM (SELECT IFNULL(MAX(CAST(SUBSTRING(q.QuotationNo, 2) AS UNSIGNED)), 0) + 1 AS n
          FROM Quotation q WHERE q.QuotationNo REGEXP '^Q[0-9]+$') t;
END //

-- The number for an edited quotation: its base number (before any '-') with the next free revision suffix,
-- e.g. Q000123 -> Q000123-1 -> Q000123-2. Reads only.
CREATE OR REPLACE PROCEDURE spGetEditedQuotationNumber(IN QuotationNo VARCHAR(255), OUT NextQuotationNo VARCHAR(50))
BEGIN
    DECLARE base VARCHAR(255) DEFAULT SUBSTRING_INDEX(QuotationNo, '-', 1);
    SELECT CONCAT(base, '-', IFNULL(MAX(CAST(SUBSTRING(q.QuotationNo, LENGTH(base) + 2) AS UNSIGNED)), 0) + 1)
    INTO NextQuotationNo
    FROM Quotation q WHERE q.QuotationNo REGEXP CONCAT('^', base, '-[0-9]+$');
END //

-- Saved answers of one quotation

-- General answers of the quotation with that id or number, with its number.
CREATE OR REPLACE PROCEDURE spGetGeneralQuestionDetails(IN QuotationId INT, IN QuotationNo VARCHAR(255))
BEGIN
    SELECT g.*, q.QuotationNo FROM GeneralQuestion g JOIN Quotation q ON q.QuotationId = g.QuotationId
    WHERE q.QuotationId = QuotationId OR q.QuotationNo = QuotationNo;
END //

CREATE OR REPLACE PROCEDURE spGetGeneralQuestionDetailsByQuotationId(IN QuotationId INT)
BEGIN
    SELECT g.* FROM GeneralQuestion g WHERE g.QuotationId = QuotationId;
END //

-- Entry answers; the caller spells the parameter quatationId.
CREATE OR REPLACE PROCEDURE spGetEntryDetails(IN quatationId INT)
BEGIN
    SELECT e.* FROM EntryQuestion e WHERE e.QuotationId = quatationId;
END //

CREATE OR REPLACE PROCEDURE spGetEventQuestionDetails(IN QuotationId INT)
BEGIN
    SELECT e.* FROM EventQuestion e WHERE e.QuotationId = QuotationId;
END //

CREATE OR REPLACE PROCEDURE spGetPublicLiabilityQuestionDetails(IN QuotationId INT)
BEGIN
    SELECT p.* FROM PublicLiabilityQuestion p WHERE p.QuotationId = QuotationId;
END //

CREATE OR REPLACE PROCEDURE spGetFireworkQuestionDetails(IN QuotationId INT)
BEGIN
    SELECT f.* FROM FireworkAdditionalEventQuestion f WHERE f.QuotationId = QuotationId;
END //

CREATE OR REPLACE PROCEDURE spGetEmployersLiabilityQuestionDetails(IN QuotationId INT)
BEGIN
    SELECT e.* FROM EmployerLiabilityQuestion e WHERE e.QuotationId = QuotationId;
END //

CREATE OR REPLACE PROCEDURE spGetCancellationLiabilityQuestionDetails(IN QuotationId INT)
BEGIN
    SELECT c.* FROM CancellationQuestion c WHERE c.QuotationId = QuotationId;
END //

CREATE OR REPLACE PROCEDURE spGetPropertyLiabilityQuestionDetails(IN QuotationId INT)
BEGIN
    SELECT p.* FROM PropertyQuestion p WHERE p.QuotationId = QuotationId;
END //

CREATE OR REPLACE PROCEDURE spGetSummaryQuestionDetails(IN QuotationId INT)
BEGIN
    SELECT s.* FROM SummaryQuestion s WHERE s.QuotationId = QuotationId;
END //

-- Non-appearance rows saved by spSaveNonAppearanceDetails.
CREATE OR REPLACE PROCEDURE spGetNonAppearanceQuestionDetails(IN QuotationId INT)
BEGIN
    SELECT n.* FROM NonAppearanceQuestion n WHERE n.QuotationId = QuotationId;
END //

-- Special conditions

-- The active special conditions (third column: the description).
CREATE OR REPLACE PROCEDURE spPopulateSpecialConditions()
BEGIN
    SELECT s.SpecialConditionId, s.SpecialConditionName, s.SpecialConditionDescription
    FROM SpecialCondition s WHERE s.IsActive ORDER BY s.SpecialConditionName;
END //

CREATE OR REPLACE PROCEDURE spPopulateSpecialConditionsById(IN SpecialConditionId INT)
BEGIN
    SELECT s.SpecialConditionId, s.SpecialConditionName, s.SpecialConditionDescription
    FROM SpecialCondition s WHERE s.SpecialConditionId = SpecialConditionId;
END //

-- The special conditions saved for a quotation by spSaveSpecialConditions.
CREATE OR REPLACE PROCEDURE spGetSpecialConditions(IN QuotationId INT)
BEGIN
    SELECT c.* FROM QuotationSpecialCondition c WHERE c.QuotationId = QuotationId;
END //

-- Status

CREATE OR REPLACE PROCEDURE spUpdateQuotationDetails(IN QuotationId INT, IN IsUnderWriterRefer BOOLEAN, IN IsCurrent BOOLEAN)
BEGIN
    UPDATE Quotation q SET q.IsUnderWriterRefer = IsUnderWriterRefer, q.IsCurrent = IsCurrent WHERE q.QuotationId = QuotationId;
END //

CREATE OR REPLACE PROCEDURE spUpdateExpiredQuotationDetails(IN QuotationNo VARCHAR(255), IN IsExpired BOOLEAN)
BEGIN
    UPDATE Quotation q SET q.IsExpired = IsExpired WHERE q.QuotationNo = QuotationNo;
END //

-- Replaces the quotation's subject-to row and marks the quotation subject to it.
CREATE OR REPLACE PROCEDURE spSaveSubjectTo(IN IsFirework BOOLEAN, IN QuotationId INT, IN VenueName VARCHAR(255), IN VenueAddress1 VARCHAR(255),
    IN VenueAddress2 VARCHAR(255), IN VenueAddress3 VARCHAR(255), IN VenueCity VARCHAR(255), IN VenueCounty VARCHAR(255),
    IN VenuePostcode VARCHAR(255), IN PublicLiabilitySuppliersPL INT, IN FireworkCompanyName VARCHAR(255), IN InsurancIndemnityLimit VARCHAR(255))
BEGIN
    REPLACE INTO SubjectToList (QuotationId, IsFirework, VenueName, VenueAddress1, VenueAddress2, VenueAddress3, VenueCity, VenueCounty, VenuePostcode, PublicLiabilitySuppliersPL, FireworkCompanyName, InsurancIndemnityLimit)
    VALUES (QuotationId, IsFirework, VenueName, VenueAddress1, VenueAddress2, VenueAddress3, VenueCity, VenueCounty, VenuePostcode, PublicLiabilitySuppliersPL, FireworkCompanyName, InsurancIndemnityLimit);
    UPDATE Quotation q SET q.IsSubjectTo = TRUE WHERE q.QuotationId = QuotationId;
END //

CREATE OR REPLACE PROCEDURE spSaveSubjectToList(IN QuotationId INT, IN VenueName VARCHAR(255), IN VenueAddress1 VARCHAR(255),
    IN VenueAddress2 VARCHAR(255), IN VenueAddress3 VARCHAR(255), IN VenueCity VARCHAR(255), IN VenueCounty VARCHAR(255),
    IN VenuePostcode VARCHAR(255), IN PublicLiabilitySuppliersPL INT, IN FireworkCompanyName VARCHAR(255), IN InsurancIndemnityLimit VARCHAR(255))
BEGIN
    CALL spSaveSubjectTo(FALSE, QuotationId, VenueName, VenueAddress1, VenueAddress2, VenueAddress3, VenueCity, VenueCounty, VenuePostcode, PublicLiabilitySuppliersPL, FireworkCompanyName, InsurancIndemnityLimit);
END //

CREATE OR REPLACE PROCEDURE spSaveSubjectToListFirework(IN QuotationId INT, IN VenueName VARCHAR(255), IN VenueAddress1 VARCHAR(255),
    IN VenueAddress2 VARCHAR(255), IN VenueAddress3 VARCHAR(255), IN VenueCity VARCHAR(255), IN VenueCounty VARCHAR(255),
    IN VenuePostcode VARCHAR(255), IN PublicLiabilitySuppliersPL INT, IN FireworkCompanyName VARCHAR(255), IN InsurancIndemnityLimit VARCHAR(255))
BEGIN
    CALL spSaveSubjectTo(TRUE, QuotationId, VenueName, VenueAddress1, VenueAddress2, VenueAddress3, VenueCity, VenueCounty, VenuePostcode, PublicLiabilitySuppliersPL, FireworkCompanyName, InsurancIndemnityLimit);
END //

-- Links between quotations and users (a user is known by a guid; a guest by the insured e-mail)

-- QuotationId is a comma-separated list of quotation ids, e.g. '12,15,17'; each gets the user.
CREATE OR REPLACE PROCEDURE spInsertUserGUIDIntoQuotation(IN UserGUID CHAR(36), IN QuotationId TEXT)
BEGIN
    UPDATE Quotation q SET q.UserId = UserGUID WHERE FIND_IN_SET(q.QuotationId, REPLACE(QuotationId, ' ', ''));
END //

CREATE OR REPLACE PROCEDURE spUpdateUserGUIDForRegistredUser(IN QuotationNo VARCHAR(255), IN UserID CHAR(36))
BEGIN
    UPDATE Quotation q SET q.UserId = UserID WHERE q.QuotationNo = QuotationNo;
END //

-- Gives the user the guest quotations (no user yet) whose insured e-mail is that e-mail.
CREATE OR REPLACE PROCEDURE spUpdateUserIDForUnLogedUser(IN Email VARCHAR(255), IN UserID CHAR(36))
BEGIN
    UPDATE Quotation q JOIN GeneralQuestion g ON g.QuotationId = q.QuotationId
    SET q.UserId = UserID WHERE g.Email = Email AND q.UserId IS NULL;
END //

CREATE OR REPLACE PROCEDURE spUpdateUserIDForQuotation(IN QuotationID INT, IN UserID CHAR(36))
BEGIN
    UPDATE Quotation q SET q.UserId = UserID WHERE q.QuotationId = QuotationID;
END //

-- Flag is 1 when the quotation with that number belongs to the user or has that insured e-mail, else 0.
CREATE OR REPLACE PROCEDURE spCheckQuotationByUserId(IN UserId CHAR(36), IN QuotationNo VARCHAR(255), IN EmailId VARCHAR(255), OUT Flag INT)
BEGIN
    SET Flag = EXISTS (SELECT 1 FROM Quotation q LEFT JOIN GeneralQuestion g ON g.QuotationId = q.QuotationId
                       WHERE q.QuotationNo = QuotationNo AND (q.UserId = UserId OR g.Email = EmailId));
END //

-- Flag is 1 when the quotation with that number has that insured e-mail, else 0.
CREATE OR REPLACE PROCEDURE spCheckQuotationForUnloggedUser(IN EmailId VARCHAR(255), IN QuotationNo VARCHAR(255), OUT Flag INT)
BEGIN
    SET Flag = EXISTS (SELECT 1 FROM Quotation q JOIN GeneralQuestion g ON g.QuotationId = q.QuotationId
                       WHERE q.QuotationNo = QuotationNo AND g.Email = EmailId);
END //

-- Flag is 1 when the insured e-mail already belongs to a registered user (a quotation with that insured
-- e-mail has a user), else 0.
CREATE OR REPLACE PROCEDURE spValidateInsuredEmailID(IN EmailId VARCHAR(255), OUT Flag INT)
BEGIN
    SET Flag = EXISTS (SELECT 1 FROM Quotation q JOIN GeneralQuestion g ON g.QuotationId = q.QuotationId
                       WHERE g.Email = EmailId AND q.UserId IS NOT NULL);
END //

-- Quote and policy lists (a policy is a purchased quotation)

-- A user's quotations (by user or insured e-mail) that are neither bought nor cancelled: IsLiveQuotes 1 lists
-- the live ones, 0 the expired ones (marked expired or past their valid date).
CREATE OR REPLACE PROCEDURE spPopulateQuotationByUserId(IN UserIdGuid CHAR(36), IN RoleId INT, IN Email VARCHAR(255), IN IsLiveQuotes INT)
BEGIN
    SELECT q.*, g.InsuredCompany, g.FirstName, g.LastName, g.Email
    FROM Quotation q LEFT JOIN GeneralQuestion g ON g.QuotationId = q.QuotationId
    WHERE (q.UserId = UserIdGuid OR g.Email = Email)
      AND NOT IFNULL(q.IsPolicyPurchased, FALSE) AND NOT IFNULL(q.IsCancelQuote, FALSE)
      AND (IFNULL(q.IsExpired, FALSE) OR IFNULL(q.QuoteValidDate < CURDATE(), FALSE)) = (IsLiveQuotes = 0)
    ORDER BY q.QuotationId DESC;
END //

-- A user's quotations (by user or insured e-mail) whose cancel flag is IsCancelQuote.
CREATE OR REPLACE PROCEDURE spPopulateCancelledQuotationByUserId(IN UserIdGuid CHAR(36), IN Email VARCHAR(255), IN IsCancelQuote INT)
BEGIN
    SELECT q.*, g.InsuredCompany, g.FirstName, g.LastName, g.Email
    FROM Quotation q LEFT JOIN GeneralQuestion g ON g.QuotationId = q.QuotationId
    WHERE (q.UserId = UserIdGuid OR g.Email = Email) AND IFNULL(q.IsCancelQuote, FALSE) = IsCancelQuote
    ORDER BY q.QuotationId DESC;
END //

CREATE OR REPLACE PROCEDURE spPopulateAllQuotatios()
BEGIN
    SELECT q.*, g.InsuredCompany, g.FirstName, g.LastName, g.Email
    FROM Quotation q LEFT JOIN GeneralQuestion g ON g.QuotationId = q.QuotationId
    ORDER BY q.QuotationId DESC;
END //

CREATE OR REPLACE PROCEDURE spPopulateAllPolicys()
BEGIN
    SELECT q.*, g.InsuredCompany, g.FirstName, g.LastName, g.Email
    FROM Quotation q LEFT JOIN GeneralQuestion g ON g.QuotationId = q.QuotationId
    WHERE q.IsPolicyPurchased
    ORDER BY q.QuotationId DESC;
END //

CREATE OR REPLACE PROCEDURE spPopulatePolicyByUserId(IN UserIdGuid CHAR(36))
BEGIN
    SELECT q.*, g.InsuredCompany, g.FirstName, g.LastName, g.Email
    FROM Quotation q LEFT JOIN GeneralQuestion g ON g.QuotationId = q.QuotationId
    WHERE q.UserId = UserIdGuid AND q.IsPolicyPurchased
    ORDER BY q.QuotationId DESC;
END //

-- Cover page: the insured company and address (general answers), the employee reference (quotation) and the
-- firework-category and risk-assessment answers (public liability answers).
CREATE OR REPLACE PROCEDURE UpdateCoverDetails(IN QuotationId INT, IN insuredCompany VARCHAR(255), IN insuredAddress1 VARCHAR(255),
    IN insuredAddress2 VARCHAR(255), IN insuredAddress3 VARCHAR(255), IN insuredCity VARCHAR(255), IN insuredCounty VARCHAR(255),
    IN insuredPostcode VARCHAR(255), IN employeeReferenceNumber VARCHAR(255), IN isCategoryFirework BOOLEAN, IN IsRiskAssessmentProduced BOOLEAN)
BEGIN
    UPDATE GeneralQuestion g SET g.InsuredCompany = insuredCompany, g.InsuredAddress1 = insuredAddress1, g.InsuredAddress2 = insuredAddress2,
        g.InsuredAddress3 = insuredAddress3, g.InsuredCity = insuredCity, g.InsuredCounty = insuredCounty, g.InsuredPostcode = insuredPostcode
    WHERE g.QuotationId = QuotationId;
    UPDATE Quotation q SET q.EmployeeReferenceNumber = employeeReferenceNumber WHERE q.QuotationId = QuotationId;
    UPDATE PublicLiabilityQuestion p SET p.IsCategoryFirework = isCategoryFirework, p.IsRiskAssessmentProduced = IsRiskAssessmentProduced
    WHERE p.QuotationId = QuotationId;
END //

DELIMITER ;
