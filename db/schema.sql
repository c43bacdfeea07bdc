-- Tables of the HoleInOne database (MariaDB standing in for SQL Server). Loaded by db/setup;
-- every statement is safe to run again.

-- Static-value masters
CREATE TABLE IF NOT EXISTS CoverTypeStaticValue (
    CoverTypeStaticValueId INT AUTO_INCREMENT PRIMARY KEY,
    CoverTypeStaticCategoryId INT NULL,
    CoverTypeName VARCHAR(255) NOT NULL,
    CoverTypeIsActive BOOLEAN NOT NULL DEFAULT TRUE
);

CREATE TABLE IF NOT EXISTS DistributionChannelStaticValue (
    DistributionChannelStaticValueId INT AUTO_INCREMENT PRIMARY KEY,
    DistributionChannelStaticCategoryId INT NULL,
    DistributionChannelName VARCHAR(255) NOT NULL,
    DistributionChannelIsActive BOOLEAN NOT NULL DEFAULT TRUE
);

CREATE TABLE IF NOT EXISTS ExcessDedBasisStaticValue (
    ExcessDedBasisStaticValueId INT AUTO_INCREMENT PRIMARY KEY,
    ExcessDedBasisStaticCategoryId INT NULL,
    ExcessDedBasisName VARCHAR(255) NOT NULL,
    ExcessDedBasisIsActive BOOLEAN NOT NULL DEFAULT TRUE
);

CREATE TABLE IF NOT EXISTS EquipmentTypeStaticValue (
    EquipmentTypeDescStaticValueId INT AUTO_INCREMENT PRIMARY KEY,
    EquipmentTypeDescStaticCategoryId INT NULL,
    EquipmentTypeDescName VARCHAR(255) NOT NULL,
    EquipmentTypeDescIsActive BOOLEAN NOT NULL DEFAULT TRUE
);

CREATE TABLE IF NOT EXISTS USClassification (
    USClassificationId INT AUTO_INCREMENT PRIMARY KEY,
    USClassification VARCHAR(255) NOT NULL,
    IsActive BOOLEAN NOT NULL DEFAULT TRUE
);
