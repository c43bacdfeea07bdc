-- Procedures called by src/Windows/Quotation.cs (spPopulateQuotationDetails also by
-- src/QuestionTransaction.QuestionDetailLookups.cs).
DELIMITER //

-- Without QuotationNo every quotation; with it, that quotation.
CREATE OR REPLACE PROCEDURE spPopulateQuotationDetails(IN QuotationNo VARCHAR(255))
BEGIN
    SELECT q.*
    FROM Quotation q
    WHERE QuotationNo IS NULL OR q.QuotationNo = QuotationNo
    ORDER BY q.QuotationId;
END //

-- The live quotations: current, active and still valid today.
CREATE OR REPLACE PROCEDURE spPopulateLiveQuotations()
BEGIN
    SELECT q.*
    FROM Quotation q
    WHERE q.IsCurrent AND q.IsActive AND (q.QuoteValidDate IS NULL OR q.QuoteValidDate >= CURDATE())
    ORDER BY q.QuotationId;
END //

-- The quotations that have been assigned, latest referral first.
CREATE OR REPLACE PROCEDURE spPopulateQuotationAssignment()
BEGIN
    SELECT q.QuotationId, q.QuotationNo, q.AssignedTo AS UserId, q.AssignedUserName AS UserName, q.RefferedDate
    FROM Quotation q
    WHERE q.RefferedDate IS NOT NULL
    ORDER BY q.RefferedDate DESC, q.QuotationId DESC;
END //

-- Assigns the quotation (by id, or by number when no id is given) to the user; Result is 1 when
-- the quotation was found, else 0.
CREATE OR REPLACE PROCEDURE spSaveQuoteAssignment(IN QuotationId INT, IN QuotationNo VARCHAR(255), IN UserId CHAR(36), IN UserName VARCHAR(255), IN RefferedDate DATETIME, OUT Result INT)
BEGIN
    SELECT IF(COUNT(*) > 0, 1, 0) INTO Result FROM Quotation q
    WHERE IF(QuotationId > 0, q.QuotationId = QuotationId, q.QuotationNo = QuotationNo);
    UPDATE Quotation q SET q.AssignedTo = UserId, q.AssignedUserName = UserName, q.RefferedDate = RefferedDate
    WHERE IF(QuotationId > 0, q.QuotationId = QuotationId, q.QuotationNo = QuotationNo);
END //

DELIMITER ;
