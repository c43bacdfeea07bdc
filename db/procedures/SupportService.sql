-- Procedures called by src/Windows/SupportService.cs.
DELIMITER //

-- The support services of one declaration.
CREATE OR REPLACE PROCEDURE spPopulateSupportServices(IN DeclarationId INT)
BEGIN
    SELECT s.* FROM SupportServices s WHERE s.DeclarationId = DeclarationId ORDER BY s.SupportServicesId;
END //

-- Inserts the declaration's support services when no id is given, else updates them. The caller
-- leaves SignOrderDate and AHNODate out when it has none; they arrive as NULL.
CREATE OR REPLACE PROCEDURE spCreateSupportServices(
    IN SupportServicesId INT, IN DeclarationId INT, IN EnvelopeRequired CHAR(1),
    IN EnvelopeDeliveryAdderss VARCHAR(255), IN EnvelopeSendByDate DATETIME, IN EnvelopeSent BOOLEAN,
    IN EnvelopeSentDate DATETIME, IN EquipmentRequired BOOLEAN, IN EquipmentType INT,
    IN EquipmentDeliveryAddress VARCHAR(255), IN EquipmentSendByDate DATETIME, IN EquipmentSent BOOLEAN,
    IN EquipmentSentDate DATETIME, IN EquipmentCollectionDate DATETIME, IN WitnessRequired BOOLEAN,
    IN WitnessType INT, IN WitnessDuty INT, IN WitnessDetails VARCHAR(255), IN WitnessBooked BOOLEAN,
    IN CallTime DATETIME, IN InvoiceBrokerId INT, IN InvoiceAssuredId INT, IN InvoiceVenueId INT,
    IN EquipmentInvoiceBrokerId INT, IN EquipmentInvoiceAssuredId INT, IN EquipmentInvoiceVenueId INT,
    IN WitnessInvoiceBrokerId INT, IN WitnessInvoiceAssuredId INT, IN WitnessInvoiceVenueId INT,
    IN SignRequired CHAR(1), IN SignPackageVersionId INT, IN LogoPath VARCHAR(255), IN SignBrokerId INT,
    IN SignAssuredId INT, IN SignVenueId INT, IN SignOrdered CHAR(1), IN SignOrderDate DATETIME,
    IN AHNODate DATETIME, IN ContactBrokerId INT, IN ContactAssuredId INT, IN ContactVenueId INT,
    IN WitnessBrokerId INT, IN WitnessAssuredId INT, IN WitnessVenueId INT, IN SponsorName VARCHAR(255))
BEGIN
    IF SupportServicesId IS NULL OR SupportServicesId <= 0 THEN
        INSERT INTO SupportServices (DeclarationId, EnvelopeRequired, EnvelopeDeliveryAdderss, EnvelopeSendByDate, EnvelopeSent,
            EnvelopeSentDate, EquipmentRequired, EquipmentType, EquipmentDeliveryAddress,
            EquipmentSendByDate, EquipmentSent, EquipmentSentDate, EquipmentCollectionDate, WitnessRequired,
            WitnessType, WitnessDuty, WitnessDetails, WitnessBooked, CallTime, InvoiceBrokerId,
            InvoiceAssuredId, InvoiceVenueId, EquipmentInvoiceBrokerId, EquipmentInvoiceAssuredId,
            EquipmentInvoiceVenueId, WitnessInvoiceBrokerId, WitnessInvoiceAssuredId, WitnessInvoiceVenueId,
            SignRequired, SignPackageVersionId, LogoPath, SignBrokerId, SignAssuredId, SignVenueId,
            SignOrdered, SignOrderDate, AHNODate, ContactBrokerId, ContactAssuredId, ContactVenueId,
            WitnessBrokerId, WitnessAssuredId, WitnessVenueId, SponsorName)
        VALUES (DeclarationId, EnvelopeRequired, EnvelopeDeliveryAdderss, EnvelopeSendByDate, EnvelopeSent,
            EnvelopeSentDate, EquipmentRequired, EquipmentType, EquipmentDeliveryAddress,
            EquipmentSendByDate, EquipmentSent, EquipmentSentDate, EquipmentCollectionDate, WitnessRequired,
            WitnessType, WitnessDuty, WitnessDetails, WitnessBooked, CallTime, InvoiceBrokerId,
            InvoiceAssuredId, InvoiceVenueId, EquipmentInvoiceBrokerId, EquipmentInvoiceAssuredId,
            EquipmentInvoiceVenueId, WitnessInvoiceBrokerId, WitnessInvoiceAssuredId, WitnessInvoiceVenueId,
            SignRequired, SignPackageVersionId, LogoPath, SignBrokerId, SignAssuredId, SignVenueId,
            SignOrdered, SignOrderDate, AHNODate, ContactBrokerId, ContactAssuredId, ContactVenueId,
            WitnessBrokerId, WitnessAssuredId, WitnessVenueId, SponsorName);
    ELSE
        UPDATE SupportServices t SET
            t.DeclarationId = DeclarationId, t.EnvelopeRequired = EnvelopeRequired,
            t.EnvelopeDeliveryAdderss = EnvelopeDeliveryAdderss, t.EnvelopeSendByDate = EnvelopeSendByDate,
            t.EnvelopeSent = EnvelopeSent, t.EnvelopeSentDate = EnvelopeSentDate,
            t.EquipmentRequired = EquipmentRequired, t.EquipmentType = EquipmentType,
            t.EquipmentDeliveryAddress = EquipmentDeliveryAddress,
            t.EquipmentSendByDate = EquipmentSendByDate, t.EquipmentSent = EquipmentSent,
            t.EquipmentSentDate = EquipmentSentDate, t.EquipmentCollectionDate = EquipmentCollectionDate,
            t.WitnessRequired = WitnessRequired, t.WitnessType = WitnessType, t.WitnessDuty = WitnessDuty,
            t.WitnessDetails = WitnessDetails, t.WitnessBooked = WitnessBooked, t.CallTime = CallTime,
            t.InvoiceBrokerId = InvoiceBrokerId, t.InvoiceAssuredId = InvoiceAssuredId,
            t.InvoiceVenueId = InvoiceVenueId, t.EquipmentInvoiceBrokerId = EquipmentInvoiceBrokerId,
            t.EquipmentInvoiceAssuredId = EquipmentInvoiceAssuredId,
            t.EquipmentInvoiceVenueId = EquipmentInvoiceVenueId,
            t.WitnessInvoiceBrokerId = WitnessInvoiceBrokerId,
            t.WitnessInvoiceAssuredId = WitnessInvoiceAssuredId,
            t.WitnessInvoiceVenueId = WitnessInvoiceVenueId, t.SignRequired = SignRequired,
            t.SignPackageVersionId = SignPackageVersionId, t.LogoPath = LogoPath,
            t.SignBrokerId = SignBrokerId, t.SignAssuredId = SignAssuredId, t.SignVenueId = SignVenueId,
            t.SignOrdered = SignOrdered, t.SignOrderDate = SignOrderDate, t.AHNODate = AHNODate,
            t.ContactBrokerId = ContactBrokerId, t.ContactAssuredId = ContactAssuredId,
            t.ContactVenueId = ContactVenueId, t.WitnessBrokerId = WitnessBrokerId,
            t.WitnessAssuredId = WitnessAssuredId, t.WitnessVenueId = WitnessVenueId,
            t.SponsorName = SponsorName
        WHERE t.SupportServicesId = SupportServicesId;
    END IF;
END //

DELIMITER ;
