-- Tordezo, the main database: customers, product items, their modules and downloads, the
-- customers' products with activation keys, and the phone questionnaires.
CREATE TABLE usrUserType (
    ID int NOT NULL PRIMARY KEY,
    Code nvarchar(20) NULL,
    DisplayOrder int NULL,
    Description nvarchar(100) NULL
);

CREATE TABLE Cust (
    InCustID int IDENTITY(1,1) PRIMARY KEY,
    CustID nvarchar(20) NOT NULL,
    Name nvarchar(100) NULL,
    Contact nvarchar(100) NULL,
    Addr1 nvarchar(100) NULL,
    City nvarchar(50) NULL,
    Area nvarchar(50) NULL,
    Zip nvarchar(20) NULL,
    Cntry nvarchar(50) NULL,
    Tel1 nvarchar(30) NULL,
    Fax nvarchar(30) NULL,
    Email nvarchar(100) NULL,
    usrAlternateEmail nvarchar(100) NULL,
    usrUserTypeID int NULL,
    CustInactive bit NOT NULL DEFAULT 0,
    usrReseller nvarchar(100) NULL,
    usrCheckedOutBy int NULL
);

CREATE TABLE usrStaffEmployees (
    ID int NOT NULL PRIMARY KEY,
    ScreenName nvarchar(50) NOT NULL
);

CREATE TABLE Item (
    InItemID int IDENTITY(1,1) PRIMARY KEY,
    ItemID nvarchar(30) NULL,
    Descr1 ntext NULL,
    LPMainModuleCode nvarchar(30) NULL,
    LPProjectFileName nvarchar(100) NULL
);

CREATE TABLE usrModules (
    ID int IDENTITY(1,1) PRIMARY KEY,
    Description nvarchar(100) NULL,
    LPModuleCode nvarchar(30) NULL
);

CREATE TABLE usrModuleItems (
    ID int IDENTITY(1,1) PRIMARY KEY,
    ExID int NULL,
    Description nvarchar(100) NULL
);

CREATE TABLE usrItemModuleLinks (
    ID int IDENTITY(1,1) PRIMARY KEY,
    ItemID int NULL,
    ModuleItemID int NULL,
    Price float NULL,
    RenewalPrice float NULL
);

CREATE TABLE usrProductDownloads (
    ID int IDENTITY(1,1) PRIMARY KEY,
    ExID int NULL,
    IsCurrentProduct bit NOT NULL DEFAULT 0,
    FileDescription nvarchar(100) NULL,
    FileName nvarchar(255) NULL,
    ProductVersion float NULL,
    ProductYear int NULL,
    DownloadOrder int NULL,
    CountryCondition int NULL,
    LanguageCondition int NULL,
    AdditionalCondition int NULL
);

CREATE TABLE usrCustomerProducts (
    ID int IDENTITY(1,1) PRIMARY KEY,
    ExID int NULL,
    ProductID int NULL,
    ExpiryDate datetime NULL,
    SerialNumber nvarchar(50) NULL
);

CREATE TABLE usrCustomerProductModules (
    ID int IDENTITY(1,1) PRIMARY KEY,
    CustomerProductID int NULL,
    ModuleItemID int NULL,
    IsDemo bit NOT NULL DEFAULT 0,
    ActivationKey nvarchar(100) NULL,
    LPValue nvarchar(50) NULL,
    ExID int NULL
);

CREATE TABLE usrCustomReports (
    ID int IDENTITY(1,1) PRIMARY KEY,
    ReportName nvarchar(100) NULL
);

CREATE TABLE usrReportFields (
    ID int IDENTITY(1,1) PRIMARY KEY,
    ReportID int NOT NULL,
    Code nvarchar(20) NULL,
    Name nvarchar(100) NULL
);

CREATE TABLE usrReportFieldOptions (
    ID int IDENTITY(1,1) PRIMARY KEY,
    FieldID int NOT NULL,
    OptionText nvarchar(100) NULL
);

CREATE TABLE usrCustomerRptComplete (
    ID int IDENTITY(1,1) PRIMARY KEY,
    DynaStamp nvarchar(50) NULL,
    ExID int NULL,
    ID_Report int NULL,
    ID_EMP int NULL,
    IsComplete bit NOT NULL DEFAULT 0,
    CompletionDate datetime NULL,
    SkippedCustomer int NOT NULL DEFAULT 0
);

CREATE TABLE usrCustomerRptResponses (
    ID int IDENTITY(1,1) PRIMARY KEY,
    ID_ReportField int NULL,
    CRR_VALUE nvarchar(255) NULL,
    ExID int NULL,
    ReportID int NULL
);

-- The search screen's User Type combo takes its position as the type's ID.
INSERT INTO usrUserType (ID, Code, DisplayOrder, Description) VALUES (1, 'EU', 1, 'End user');
INSERT INTO usrUserType (ID, Code, DisplayOrder, Description) VALUES (2, 'RS', 2, 'Reseller');
INSERT INTO usrUserType (ID, Code, DisplayOrder, Description) VALUES (3, 'BO', 3, 'Both - End user and reseller');
INSERT INTO usrUserType (ID, Code, DisplayOrder, Description) VALUES (4, 'AD', 4, 'Admin');
