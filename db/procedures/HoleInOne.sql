-- Procedures called by src/Windows/HoleInOne.cs.
DELIMITER //

-- The hole-in-one details of one declaration.
CREATE OR REPLACE PROCEDURE spPopulateHoleInOne(IN DeclarationId INT)
BEGIN
    SELECT h.* FROM HoleInOneDetails h WHERE h.DeclarationId = DeclarationId ORDER BY h.HoleInOneDetailsId;
END //

-- Inserts the declaration's hole-in-one details when no id is given, else updates them. The caller
-- leaves SignOrderDate and AHNODate out when it has none; they arrive as NULL.
CREATE OR REPLACE PROCEDURE spCreateHoleInOne(
    IN HoleInOneDetailsId INT, IN DeclarationId INT, IN NoOfPlayers INT, IN NoOfRound INT,
    IN NoOfAmateurs INT, IN NoOfClub INT, IN NoOfTour INT, IN FirstTeeTime VARCHAR(255),
    IN MainHoleNumber INT, IN MainHoleLength INT, IN MainHolePrizeValue VARCHAR(255),
    IN MainHolePrizeDescription VARCHAR(255), IN SecondHoleNumber INT, IN SecondHoleLength INT,
    IN SecondPrizeValue VARCHAR(255), IN SecondPrizeDescription VARCHAR(255), IN Hole1HoleNumber INT,
    IN Hole1HoleLenght INT, IN Hole1PrizeValue VARCHAR(255), IN Hole1AncillaryPrizeId INT,
    IN Hole2HoleNumber INT, IN Hole2HoleLenght INT, IN Hole2PrizeValue VARCHAR(255),
    IN Hole2AncillaryPrizeId INT, IN Hole3HoleNumber INT, IN Hole3HoleLenght INT,
    IN Hole3PrizeValue VARCHAR(255), IN Hole3AncillaryPrizeId INT, IN Hole4HoleNumber INT,
    IN Hole4HoleLenght INT, IN Hole4PrizeValue VARCHAR(255), IN Hole4AncillaryPrizeId INT,
    IN Hole5HoleNumber INT, IN Hole5HoleLenght INT, IN Hole5PrizeValue VARCHAR(255),
    IN Hole5AncillaryPrizeId INT, IN SignRequired CHAR(1), IN SignPackageVersionId INT,
    IN LogoPath VARCHAR(255), IN InvoiceBrokerId INT, IN InvoiceAssuredId INT, IN InvoiceVenueId INT,
    IN SignOrdered CHAR(1), IN SignOrderDate DATETIME, IN AHNODate DATETIME)
BEGIN
    IF HoleInOneDetailsId IS NULL OR HoleInOneDetailsId <= 0 THEN
        INSERT INTO HoleInOneDetails (DeclarationId, NoOfPlayers, NoOfRound, NoOfAmateurs, NoOfClub, NoOfTour, FirstTeeTime,
            MainHoleNumber, MainHoleLength, MainHolePrizeValue, MainHolePrizeDescription, SecondHoleNumber,
            SecondHoleLength, SecondPrizeValue, SecondPrizeDescription, Hole1HoleNumber, Hole1HoleLenght,
            Hole1PrizeValue, Hole1AncillaryPrizeId, Hole2HoleNumber, Hole2HoleLenght, Hole2PrizeValue,
            Hole2AncillaryPrizeId, Hole3HoleNumber, Hole3HoleLenght, Hole3PrizeValue, Hole3AncillaryPrizeId,
            Hole4HoleNumber, Hole4HoleLenght, Hole4PrizeValue, Hole4AncillaryPrizeId, Hole5HoleNumber,
            Hole5HoleLenght, Hole5PrizeValue, Hole5AncillaryPrizeId, SignRequired, SignPackageVersionId,
            LogoPath, InvoiceBrokerId, InvoiceAssuredId, InvoiceVenueId, SignOrdered, SignOrderDate, AHNODate)
        VALUES (DeclarationId, NoOfPlayers, NoOfRound, NoOfAmateurs, NoOfClub, NoOfTour, FirstTeeTime,
            MainHoleNumber, MainHoleLength, MainHolePrizeValue, MainHolePrizeDescription, SecondHoleNumber,
            SecondHoleLength, SecondPrizeValue, SecondPrizeDescription, Hole1HoleNumber, Hole1HoleLenght,
            Hole1PrizeValue, Hole1AncillaryPrizeId, Hole2HoleNumber, Hole2HoleLenght, Hole2PrizeValue,
            Hole2AncillaryPrizeId, Hole3HoleNumber, Hole3HoleLenght, Hole3PrizeValue, Hole3AncillaryPrizeId,
            Hole4HoleNumber, Hole4HoleLenght, Hole4PrizeValue, Hole4AncillaryPrizeId, Hole5HoleNumber,
            Hole5HoleLenght, Hole5PrizeValue, Hole5AncillaryPrizeId, SignRequired, SignPackageVersionId,
            LogoPath, InvoiceBrokerId, InvoiceAssuredId, InvoiceVenueId, SignOrdered, SignOrderDate, AHNODate);
    ELSE
        UPDATE HoleInOneDetails t SET
            t.DeclarationId = DeclarationId, t.NoOfPlayers = NoOfPlayers, t.NoOfRound = NoOfRound,
            t.NoOfAmateurs = NoOfAmateurs, t.NoOfClub = NoOfClub, t.NoOfTour = NoOfTour,
            t.FirstTeeTime = FirstTeeTime, t.MainHoleNumber = MainHoleNumber,
            t.MainHoleLength = MainHoleLength, t.MainHolePrizeValue = MainHolePrizeValue,
            t.MainHolePrizeDescription = MainHolePrizeDescription, t.SecondHoleNumber = SecondHoleNumber,
            t.SecondHoleLength = SecondHoleLength, t.SecondPrizeValue = SecondPrizeValue,
            t.SecondPrizeDescription = SecondPrizeDescription, t.Hole1HoleNumber = Hole1HoleNumber,
            t.Hole1HoleLenght = Hole1HoleLenght, t.Hole1PrizeValue = Hole1PrizeValue,
            t.Hole1AncillaryPrizeId = Hole1AncillaryPrizeId, t.Hole2HoleNumber = Hole2HoleNumber,
            t.Hole2HoleLenght = Hole2HoleLenght, t.Hole2PrizeValue = Hole2PrizeValue,
            t.Hole2AncillaryPrizeId = Hole2AncillaryPrizeId, t.Hole3HoleNumber = Hole3HoleNumber,
            t.Hole3HoleLenght = Hole3HoleLenght, t.Hole3PrizeValue = Hole3PrizeValue,
            t.Hole3AncillaryPrizeId = Hole3AncillaryPrizeId, t.Hole4HoleNumber = Hole4HoleNumber,
            t.Hole4HoleLenght = Hole4HoleLenght, t.Hole4PrizeValue = Hole4PrizeValue,
            t.Hole4AncillaryPrizeId = Hole4AncillaryPrizeId, t.Hole5HoleNumber = Hole5HoleNumber,
            t.Hole5HoleLenght = Hole5HoleLenght, t.Hole5PrizeValue = Hole5PrizeValue,
            t.Hole5AncillaryPrizeId = Hole5AncillaryPrizeId, t.SignRequired = SignRequired,
            t.SignPackageVersionId = SignPackageVersionId, t.LogoPath = LogoPath,
            t.InvoiceBrokerId = InvoiceBrokerId, t.InvoiceAssuredId = InvoiceAssuredId,
            t.InvoiceVenueId = InvoiceVenueId, t.SignOrdered = SignOrdered, t.SignOrderDate = SignOrderDate,
            t.AHNODate = AHNODate
        WHERE t.HoleInOneDetailsId = HoleInOneDetailsId;
    END IF;
END //

DELIMITER ;
