-- The LabManualDB schema, as MariaDB SQL: the tables and the procedures that Insert and Update call.
-- Each procedure writes by its natural key (a lab test by its name, a child row by its LabTestId and
-- its own key), so calling it again for a stored row updates that row. Loading it again keeps the rows.

CREATE TABLE IF NOT EXISTS LabTest (
    LabTestId CHAR(36) NOT NULL DEFAULT (UUID()) PRIMARY KEY,
    LabTestName VARCHAR(255) NOT NULL UNIQUE,
    LabTestDescription VARCHAR(4000) NULL,
    IsActive BOOL NOT NULL
);

CREATE TABLE IF NOT EXISTS LabTestCode (
    LabTestId CHAR(36) NOT NULL,
    DescriptionTypeId INT NOT NULL,
    CodeValue VARCHAR(255) NOT NULL,
    PRIMARY KEY (LabTestId, DescriptionTypeId)
);

CREATE TABLE IF NOT EXISTS LabTestPanel (
    LabTestId CHAR(36) NOT NULL,
    PanelName VARCHAR(255) NOT NULL,
    ParentId CHAR(36) NOT NULL,
    PRIMARY KEY (LabTestId, PanelName)
);

CREATE TABLE IF NOT EXISTS LabTestAlias (
    LabTestId CHAR(36) NOT NULL,
    Alias VARCHAR(255) NOT NULL,
    PRIMARY KEY (LabTestId, Alias)
);

CREATE TABLE IF NOT EXISTS PerformingLab (
    LabTestId CHAR(36) NOT NULL,
    PerformingLab VARCHAR(255) NOT NULL,
    PerformingLabHyperLink VARCHAR(2000) NULL,
    PRIMARY KEY (LabTestId, PerformingLab)
);

CREATE TABLE IF NOT EXISTS LabTestInstructionLink (
    LabTestId CHAR(36) NOT NULL,
    DisplayText VARCHAR(255) NOT NULL,
    HyperLink VARCHAR(2000) NULL,
    InstructionTypeId INT NOT NULL,
    PRIMARY KEY (LabTestId, DisplayText)
);

CREATE TABLE IF NOT EXISTS LabManualImage (
    ImageName VARCHAR(255) NOT NULL PRIMARY KEY,
    ImageData LONGBLOB NOT NULL,
    ImageDescription VARCHAR(4000) NULL,
    ImageTypeId INT NOT NULL
);

CREATE TABLE IF NOT EXISTS LabTestMethod (
    LabTestId CHAR(36) NOT NULL,
    MethodName VARCHAR(255) NOT NULL,
    PRIMARY KEY (LabTestId, MethodName)
);

-- In a procedure a parameter takes precedence over a column of the same name, so the values below
-- are the parameters and the assigned names are the columns.

CREATE OR REPLACE PROCEDURE AddLabTest(labTestName VARCHAR(255), labTestDescription VARCHAR(4000), isActive BOOL)
    INSERT INTO LabTest (LabTestName, LabTestDescription, IsActive)
    VALUES (labTestName, labTestDescription, isActive)
    ON DUPLICATE KEY UPDATE LabTestDescription = labTestDescription, IsActive = isActive;

CREATE OR REPLACE PROCEDURE AddLabTestTestCode(DescriptionTypeId INT, CodeValue VARCHAR(255), LabTestId CHAR(36))
    INSERT INTO LabTestCode (LabTestId, DescriptionTypeId, CodeValue)
    VALUES (LabTestId, DescriptionTypeId, CodeValue)
    ON DUPLICATE KEY UPDATE CodeValue = CodeValue;

CREATE OR REPLACE PROCEDURE AddLabTestPanel(PanelName VARCHAR(255), ParentId CHAR(36), LabTestId CHAR(36))
    INSERT INTO LabTestPanel (LabTestId, PanelName, ParentId)
    VALUES (LabTestId, PanelName, ParentId)
    ON DUPLICATE KEY UPDATE ParentId = ParentId;

CREATE OR REPLACE PROCEDURE AddLabTestAlias(Alias VARCHAR(255), LabTestId CHAR(36))
    INSERT INTO LabTestAlias (LabTestId, Alias)
    VALUES (LabTestId, Alias)
    ON DUPLICATE KEY UPDATE Alias = Alias;

CREATE OR REPLACE PROCEDURE AddPerformingLab(PerformingLab VARCHAR(255), PerformingLabHyperLink VARCHAR(2000), LabTestId CHAR(36))
    INSERT INTO PerformingLab (LabTestId, PerformingLab, PerformingLabHyperLink)
    VALUES (LabTestId, PerformingLab, PerformingLabHyperLink)
    ON DUPLICATE KEY UPDATE PerformingLabHyperLink = PerformingLabHyperLink;

CREATE OR REPLACE PROCEDURE AddLabTestInstructionLink(DisplayText VARCHAR(255), HyperLink VARCHAR(2000), InstructionTypeId INT, LabTestId CHAR(36))
    INSERT INTO LabTestInstructionLink (LabTestId, DisplayText, HyperLink, InstructionTypeId)
    VALUES (LabTestId, DisplayText, HyperLink, InstructionTypeId)
    ON DUPLICATE KEY UPDATE HyperLink = HyperLink, InstructionTypeId = InstructionTypeId;

CREATE OR REPLACE PROCEDURE AddImageToLabManualApplication(imageData LONGBLOB, imageDescription VARCHAR(4000), imageName VARCHAR(255), imageTypeId INT)
    INSERT INTO LabManualImage (ImageName, ImageData, ImageDescription, ImageTypeId)
    VALUES (imageName, imageData, imageDescription, imageTypeId)
    ON DUPLICATE KEY UPDATE ImageData = imageData, ImageDescription = imageDescription, ImageTypeId = imageTypeId;

CREATE OR REPLACE PROCEDURE AddLabTestMethod(labTestMethodName VARCHAR(255), LabTestId CHAR(36))
    INSERT INTO LabTestMethod (LabTestId, MethodName)
    VALUES (LabTestId, labTestMethodName)
    ON DUPLICATE KEY UPDATE MethodName = labTestMethodName;
