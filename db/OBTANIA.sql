-- OBTANIA, the CRM database: staff log-ins and security groups, notes, prospects and their import.
CREATE TABLE App_Users (
    ID int IDENTITY(1,1) PRIMARY KEY,
    ScreenName nvarchar(50) NOT NULL,
    Password nvarchar(50) NOT NULL
);

CREATE TABLE App_Security_Groups (
    ID int IDENTITY(1,1) PRIMARY KEY,
    Name nvarchar(50) NOT NULL
);

CREATE TABLE App_Users_Security_Groups (
    ID_User int NOT NULL,
    ID_Security_Group int NOT NULL
);

CREATE TABLE usrUserType (
    ID int NOT NULL PRIMARY KEY,
    Code nvarchar(20) NULL,
    DisplayOrder int NULL,
    Description nvarchar(100) NULL
);

CREATE TABLE usrNoteTypes (
    ID int IDENTITY(1,1) PRIMARY KEY,
    Name nvarchar(50) NOT NULL,
    LaterExecution bit NOT NULL DEFAULT 0
);

CREATE TABLE usrCustomerNotes (
    ID int IDENTITY(1,1) PRIMARY KEY,
    ExID nvarchar(20) NOT NULL,
    NoteDateTime datetime NULL,
    NoteTypeID int NULL,
    NoteSubject nvarchar(100) NULL,
    Note ntext NULL,
    AssignTo int NULL,
    AvailableFor int NULL,
    NoteStatus int NULL,
    NotePriority int NULL,
    ExecutionDateTime datetime NULL
);

CREATE TABLE Prospect (
    InProspectID int IDENTITY(1,1) PRIMARY KEY,
    ProspectID nvarchar(20) NULL,
    Name nvarchar(100) NULL,
    Contact nvarchar(100) NULL,
    ContactTitle nvarchar(50) NULL,
    Salutation nvarchar(20) NULL,
    Tel1 nvarchar(30) NULL,
    TelExt1 nvarchar(10) NULL,
    Fax nvarchar(30) NULL,
    Email nvarchar(100) NULL,
    usrAlternateEmail nvarchar(100) NULL,
    Note ntext NULL,
    Addr1 nvarchar(100) NULL,
    Addr2 nvarchar(100) NULL,
    City nvarchar(50) NULL,
    Area nvarchar(50) NULL,
    Zip nvarchar(20) NULL,
    Cntry nvarchar(50) NULL,
    usrCheckedOutBy int NULL,
    usrUserTypeID int NULL,
    CustInactive bit NOT NULL DEFAULT 0,
    Interest nvarchar(50) NULL,
    Source nvarchar(50) NULL,
    Sales_Stage nvarchar(50) NULL
);

CREATE TABLE Accounting_Softwares (
    ID int NOT NULL PRIMARY KEY,
    Name nvarchar(50) NOT NULL
);

CREATE TABLE Prospect_Accounting_Details (
    ID_Accounting_Software int NOT NULL,
    ID_Prospect int NOT NULL
);

CREATE TABLE TableIDs (
    TableName nvarchar(50) NOT NULL PRIMARY KEY,
    CurrentID int NOT NULL,
    Digits smallint NOT NULL
);

-- Column order is fixed: Import_ProspectsFRM inserts by position.
CREATE TABLE Import_Prospects_Temp (
    ProspectID nvarchar(20) NULL,
    Name nvarchar(100) NULL,
    Contact nvarchar(100) NULL,
    ContactTitle nvarchar(50) NULL,
    Salutation nvarchar(20) NULL,
    Tel1 nvarchar(30) NULL,
    TelExt1 nvarchar(10) NULL,
    Fax nvarchar(30) NULL,
    Email nvarchar(100) NULL,
    Note ntext NULL,
    Addr1 nvarchar(100) NULL,
    Addr2 nvarchar(100) NULL,
    City nvarchar(50) NULL,
    Area nvarchar(50) NULL,
    Zip nvarchar(20) NULL,
    Cntry nvarchar(50) NULL,
    UserType nvarchar(20) NULL,
    FName nvarchar(50) NULL,
    LName nvarchar(50) NULL,
    ACCPAC_Adv bit NOT NULL DEFAULT 0,
    ACCPAC_Pro bit NOT NULL DEFAULT 0,
    Business_Vision bit NOT NULL DEFAULT 0,
    Mas_90 bit NOT NULL DEFAULT 0,
    Adagio bit NOT NULL DEFAULT 0,
    Bluelink bit NOT NULL DEFAULT 0,
    Great_Plains bit NOT NULL DEFAULT 0,
    SAP bit NOT NULL DEFAULT 0,
    Quickbooks bit NOT NULL DEFAULT 0,
    Simply bit NOT NULL DEFAULT 0,
    Tenrox bit NOT NULL DEFAULT 0,
    MYOB bit NOT NULL DEFAULT 0,
    Navision bit NOT NULL DEFAULT 0,
    JD_Edwards bit NOT NULL DEFAULT 0,
    ACCPAC_Plus bit NOT NULL DEFAULT 0,
    Small_Business_Financials bit NOT NULL DEFAULT 0,
    Agresso bit NOT NULL DEFAULT 0,
    Accountmate bit NOT NULL DEFAULT 0,
    Yardi bit NOT NULL DEFAULT 0,
    Syspro bit NOT NULL DEFAULT 0,
    Sales_Stage nvarchar(50) NULL,
    Interest nvarchar(50) NULL,
    Source nvarchar(50) NULL
);

INSERT INTO usrUserType (ID, Code, DisplayOrder, Description) VALUES (1, 'EU', 1, 'End user');
INSERT INTO usrUserType (ID, Code, DisplayOrder, Description) VALUES (2, 'RS', 2, 'Reseller');
INSERT INTO usrUserType (ID, Code, DisplayOrder, Description) VALUES (3, 'BO', 3, 'Both - End user and reseller');
INSERT INTO usrUserType (ID, Code, DisplayOrder, Description) VALUES (4, 'AD', 4, 'Admin');
INSERT INTO usrNoteTypes (Name, LaterExecution) VALUES ('Call', 0);
INSERT INTO usrNoteTypes (Name, LaterExecution) VALUES ('Email', 0);
INSERT INTO usrNoteTypes (Name, LaterExecution) VALUES ('Task', 1);
INSERT INTO App_Security_Groups (Name) VALUES ('Manager');
INSERT INTO TableIDs (TableName, CurrentID, Digits) VALUES ('Prospect', 0, 5);
