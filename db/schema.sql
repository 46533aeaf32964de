-- The tables that AutoUpdate uses (SQL Server).
CREATE TABLE tVer (
    V_i INTEGER IDENTITY(1,1) PRIMARY KEY,
    V_Ver NVARCHAR(50),
    V_Url NVARCHAR(200)
);

CREATE TABLE tzSet (
    Set_ID INTEGER IDENTITY(1,1) PRIMARY KEY,
    Set_Name NVARCHAR(100),
    Set_Value NVARCHAR(4000),
    Set_cDt DATETIME,
    Set_uDt DATETIME
);

CREATE TABLE tzUs (
    Us_i INTEGER IDENTITY(1,1) PRIMARY KEY,
    Us_PcIP NVARCHAR(50),
    Us_PcName NVARCHAR(100),
    Us_OE_ID INT,
    Us_Form NVARCHAR(100),
    Us_Name NVARCHAR(100),
    Us_LClass NVARCHAR(100),
    Us_MClass NVARCHAR(100),
    Us_SClass NVARCHAR(100),
    Us_Value NVARCHAR(4000),
    cDt DATETIME
);
