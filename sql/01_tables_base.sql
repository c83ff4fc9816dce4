-- 本系统的数据表（基础资料）：列名取自数据访问类所用的列，类型按其读写方式

create table A3_Currency_Extend (
    HItemID int default 0,
    HNumber varchar(255) default '',
    HName varchar(255) default '',
    HHelpCode varchar(255) default '',
    HShortNumber varchar(255) default '',
    HParentID int default 0,
    HLevel int default 0,
    HEndFlag bit default 0,
    HStopflag bit default 0,
    HRemark varchar(1000) default ''
)
GO

create table A3_Customer_Extend (
    HItemID int default 0,
    HNumber varchar(255) default '',
    HBarCode varchar(255) default '',
    HName varchar(255) default '',
    HHelpCode varchar(255) default '',
    HShortNumber varchar(255) default '',
    HParentID int default 0,
    HLevel int default 0,
    HEndFlag bit default 0,
    HStopflag bit default 0,
    HRemark varchar(1000) default ''
)
GO

create table A3_Employee_Extend (
    HItemID int default 0,
    HNumber varchar(255) default '',
    HBarCode varchar(255) default '',
    HName varchar(255) default '',
    HHelpCode varchar(255) default '',
    HShortNumber varchar(255) default '',
    HParentID int default 0,
    HLevel int default 0,
    HEndFlag bit default 0,
    HStopflag bit default 0,
    HRemark varchar(1000) default ''
)
GO

create table A3_Material_Extend (
    HItemID int default 0,
    HNumber varchar(255) default '',
    HBarCode varchar(255) default '',
    HModel varchar(255) default '',
    HName varchar(255) default '',
    HHelpCode varchar(255) default '',
    HShortNumber varchar(255) default '',
    HParentID int default 0,
    HLevel int default 0,
    HEndFlag bit default 0,
    HStopflag bit default 0,
    HRemark varchar(1000) default ''
)
GO

create table A3_Supplier_Extend (
    HItemID int default 0,
    HNumber varchar(255) default '',
    HBarCode varchar(255) default '',
    HName varchar(255) default '',
    HHelpCode varchar(255) default '',
    HShortNumber varchar(255) default '',
    HParentID int default 0,
    HLevel int default 0,
    HEndFlag bit default 0,
    HStopflag bit default 0,
    HRemark varchar(1000) default ''
)
GO

create table A3_Unit_Extend (
    HItemID int default 0,
    HNumber varchar(255) default ''
)
GO

create table A3_WareHouse_Extend (
    HItemID int default 0,
    HNumber varchar(255) default '',
    HBarCode varchar(255) default '',
    HName varchar(255) default '',
    HHelpCode varchar(255) default '',
    HShortNumber varchar(255) default '',
    HParentID int default 0,
    HLevel int default 0,
    HEndFlag bit default 0,
    HStopflag bit default 0,
    HRemark varchar(1000) default ''
)
GO

create table Crm_CounterWorkerBillMain (
    HItemID int identity(1,1) primary key,
    HDate datetime null,
    HComName varchar(255) default '',
    HManager varchar(255) default '',
    HPrice decimal(18,6) default 0,
    HAbility varchar(255) default '',
    HProduct varchar(255) default '',
    HAdvantage varchar(255) default '',
    HInferior varchar(255) default '',
    HPolicy varchar(255) default '',
    HYear int default 0,
    HPeriod int default 0,
    HRemark varchar(1000) default '',
    HUpDater varchar(255) default '',
    HUpDateDate varchar(255) default '',
    HBillType varchar(255) default '',
    HInterID int default 0,
    HBillNo varchar(255) default '',
    HMaker varchar(255) default '',
    HMakeDate varchar(255) default '',
    HExplanation varchar(1000) default '',
    HInnerBillNo varchar(255) default '',
    HBackDate varchar(255) default '',
    HBacker varchar(255) default '',
    HCheckDate varchar(255) default '',
    HChecker varchar(255) default '',
    HCloseDate varchar(255) default '',
    HCloseMan varchar(255) default '',
    HDeleteDate varchar(255) default '',
    HDeleteMan varchar(255) default '',
    HNumber varchar(255) default '',
    HName varchar(255) default '',
    HHelpCode varchar(255) default '',
    HShortNumber varchar(255) default '',
    HParentID int default 0,
    HLevel int default 0,
    HEndFlag bit default 0,
    HStopflag bit default 0
)
GO

create table Gy_AddressCard (
    HItemID int identity(1,1) primary key,
    HNumber varchar(255) default '',
    HName varchar(255) default '',
    HHelpCode varchar(255) default '',
    HShortNumber varchar(255) default '',
    HParentID int default 0,
    HMaterID int default 0,
    HMaterNumber varchar(255) default '',
    HMaterDesc varchar(255) default '',
    HCardNo varchar(255) default '',
    HDescription varchar(1000) default '',
    HMaker varchar(255) default '',
    HMakeDate varchar(255) default '',
    HVersionNum varchar(255) default '',
    HAreaID int default 0,
    HLevel int default 0,
    HEndFlag bit default 0,
    HStopflag bit default 0,
    HRemark varchar(1000) default '',
    HUseFlag varchar(255) default ''
)
GO

create table Gy_Agent (
    HItemID int identity(1,1) primary key,
    HNumber varchar(255) default '',
    HName varchar(255) default '',
    HStopflag bit default 0,
    HOfficeID int default 0,
    HHelpCode varchar(255) default '',
    HShortNumber varchar(255) default '',
    HParentID int default 0,
    HLevel int default 0,
    HEndFlag bit default 0,
    HRemark varchar(1000) default ''
)
GO

create table Gy_Appeal (
    HItemID int identity(1,1) primary key,
    HNumber varchar(255) default '',
    HName varchar(255) default '',
    HStopflag bit default 0,
    HHelpCode varchar(255) default '',
    HShortNumber varchar(255) default '',
    HParentID int default 0,
    HLevel int default 0,
    HEndFlag bit default 0,
    HRemark varchar(1000) default ''
)
GO

create table Gy_AppealType (
    HItemID int identity(1,1) primary key,
    HNumber varchar(255) default '',
    HName varchar(255) default '',
    HHelpCode varchar(255) default '',
    HShortNumber varchar(255) default '',
    HParentID int default 0,
    HLevel int default 0,
    HEndFlag bit default 0,
    HStopflag bit default 0,
    HRemark varchar(1000) default ''
)
GO

create table Gy_ApproveLev (
    HItemID int identity(1,1) primary key,
    HNumber varchar(255) default '',
    HName varchar(255) default '',
    HStopflag bit default 0,
    HShortNumber varchar(255) default '',
    HParentID int default 0,
    HLevel int default 0,
    HEndFlag bit default 0,
    HRemark varchar(1000) default '',
    HHelpCode varchar(255) default '',
    HEnglishName varchar(255) default ''
)
GO

create table Gy_ArchivesArk (
    HItemID int identity(1,1) primary key,
    HNumber varchar(255) default '',
    HName varchar(255) default '',
    HStopflag bit default 0,
    HHelpCode varchar(255) default '',
    HShortNumber varchar(255) default '',
    HParentID int default 0,
    HLevel int default 0,
    HEndFlag bit default 0,
    HRemark varchar(1000) default ''
)
GO

create table Gy_ArchivesFloor (
    HItemID int identity(1,1) primary key,
    HNumber varchar(255) default '',
    HName varchar(255) default '',
    HHelpCode varchar(255) default '',
    HShortNumber varchar(255) default '',
    HParentID int default 0,
    HLevel int default 0,
    HEndFlag bit default 0,
    HStopflag bit default 0,
    HRemark varchar(1000) default ''
)
GO

create table Gy_AreaSet (
    HItemID int identity(1,1) primary key,
    HNumber varchar(255) default '',
    HName varchar(255) default '',
    HStopflag bit default 0,
    HEnglishName varchar(255) default '',
    HHelpCode varchar(255) default '',
    HShortNumber varchar(255) default '',
    HParentID int default 0,
    HLevel int default 0,
    HEndFlag bit default 0,
    HRemark varchar(1000) default ''
)
GO

create table Gy_AreaUser (
    HItemID int identity(1,1) primary key,
    HNumber varchar(255) default '',
    HName varchar(255) default '',
    HStopflag bit default 0,
    HShortNumber varchar(255) default '',
    HParentID int default 0,
    HLevel int default 0,
    HEndFlag bit default 0,
    HRemark varchar(1000) default '',
    HHelpCode varchar(255) default '',
    HAddress varchar(1000) default ''
)
GO

create table Gy_BadReason (
    HItemID int identity(1,1) primary key,
    HNumber varchar(255) default '',
    HName varchar(255) default '',
    HHelpCode varchar(255) default '',
    HShortNumber varchar(255) default '',
    HParentID int default 0,
    HDeptID int default 0,
    HDeptNumber varchar(255) default '',
    HProcID int default 0,
    HBarCode varchar(255) default '',
    HLevel int default 0,
    HEndFlag bit default 0,
    HStopflag bit default 0,
    HRemark varchar(1000) default ''
)
GO

create table Gy_Bank (
    HItemID int identity(1,1) primary key,
    HNumber varchar(255) default '',
    HName varchar(255) default '',
    HHelpCode varchar(255) default '',
    HShortNumber varchar(255) default '',
    HParentID int default 0,
    HLevel int default 0,
    HEndFlag bit default 0,
    HStopflag bit default 0,
    HRemark varchar(1000) default '',
    HBankNo varchar(255) default '',
    HBankNoName varchar(255) default ''
)
GO

create table Gy_BarCodeBill (
    HItemID int identity(1,1) primary key,
    hbarcode varchar(255) default '',
    HStopflag bit default 0,
    HNumber varchar(255) default '',
    HPrintQty decimal(18,6) default 0,
    HBarCodeType varchar(255) default '',
    HBatchNo varchar(255) default '',
    HGroupID int default 0,
    HMaterID int default 0,
    HQty decimal(18,6) default 0,
    HSourceBillNo varchar(255) default '',
    HSourceBillType varchar(255) default '',
    HSourceEntryID int default 0,
    HSourceInterID int default 0,
    HSupID int default 0,
    HUnitID int default 0,
    HName varchar(255) default '',
    HHelpCode varchar(255) default '',
    HShortNumber varchar(255) default '',
    HParentID int default 0,
    HLevel int default 0,
    HEndFlag bit default 0,
    HRemark varchar(1000) default ''
)
GO

create table Gy_BigArea (
    HItemID int identity(1,1) primary key,
    HNumber varchar(255) default '',
    HName varchar(255) default '',
    HStopflag bit default 0,
    HAreaID int default 0,
    HHelpCode varchar(255) default '',
    HShortNumber varchar(255) default '',
    HParentID int default 0,
    HLevel int default 0,
    HEndFlag bit default 0,
    HRemark varchar(1000) default ''
)
GO

create table Gy_Building (
    HItemID int identity(1,1) primary key,
    HNumber varchar(255) default '',
    HName varchar(255) default '',
    HHelpCode varchar(255) default '',
    HShortNumber varchar(255) default '',
    HParentID int default 0,
    HLevel int default 0,
    HEndFlag bit default 0,
    HStopflag bit default 0,
    HRemark varchar(1000) default '',
    HCollectID int default 0
)
GO

create table Gy_BusinessUnit (
    HItemID int identity(1,1) primary key,
    HNumber varchar(255) default '',
    HName varchar(255) default '',
    HHelpCode varchar(255) default '',
    HShortNumber varchar(255) default '',
    HParentID int default 0,
    HLevel int default 0,
    HEndFlag bit default 0,
    HStopflag bit default 0,
    HRemark varchar(1000) default '',
    HMakeTime datetime null
)
GO

create table Gy_CampaignType (
    HItemID int identity(1,1) primary key,
    HNumber varchar(255) default '',
    HName varchar(255) default '',
    HStopflag bit default 0,
    HHelpCode varchar(255) default '',
    HShortNumber varchar(255) default '',
    HParentID int default 0,
    HLevel int default 0,
    HEndFlag bit default 0,
    HRemark varchar(1000) default ''
)
GO

create table Gy_Car (
    HItemID int identity(1,1) primary key,
    HNumber varchar(255) default '',
    HName varchar(255) default '',
    HStopflag bit default 0,
    HHelpCode varchar(255) default '',
    HShortNumber varchar(255) default '',
    HFactoryID int default 0,
    HParentID int default 0,
    HLevel int default 0,
    HEndFlag bit default 0,
    HRemark varchar(1000) default ''
)
GO

create table Gy_Carbook (
    HItemID int identity(1,1) primary key,
    HNumber varchar(255) default '',
    HName varchar(255) default '',
    HStopflag bit default 0,
    HHelpCode varchar(255) default '',
    HShortNumber varchar(255) default '',
    HModel varchar(255) default '',
    HColor varchar(255) default '',
    HBuyDate datetime null,
    HParentID int default 0,
    HLevel int default 0,
    HEndFlag bit default 0,
    HRemark varchar(1000) default ''
)
GO

create table Gy_CareFor (
    HItemID int identity(1,1) primary key,
    HNumber varchar(255) default '',
    HName varchar(255) default '',
    HStopflag bit default 0,
    HShortNumber varchar(255) default '',
    HParentID int default 0,
    HLevel int default 0,
    HEndFlag bit default 0,
    HRemark varchar(1000) default '',
    HHelpCode varchar(255) default ''
)
GO

create table Gy_CarryType (
    HItemID int identity(1,1) primary key,
    HNumber varchar(255) default '',
    HName varchar(255) default '',
    HHelpCode varchar(255) default '',
    HShortNumber varchar(255) default '',
    HParentID int default 0,
    HLevel int default 0,
    HEndFlag bit default 0,
    HStopflag bit default 0,
    HRemark varchar(1000) default ''
)
GO

create table Gy_ClassTimePrj (
    HItemID int identity(1,1) primary key,
    HNumber varchar(255) default '',
    HName varchar(255) default '',
    HParentID int default 0,
    HStopflag bit default 0,
    HRemark varchar(1000) default '',
    HDeptID int default 0,
    HGroupID int default 0,
    HHelpCode varchar(255) default '',
    HShortNumber varchar(255) default '',
    HLevel int default 0,
    HEndFlag bit default 0
)
GO

create table Gy_ClassTimePrjGroup (
    HItemID int identity(1,1) primary key,
    HNumber varchar(255) default '',
    HName varchar(255) default '',
    HStopflag bit default 0,
    HDeptID int default 0,
    HGroupID int default 0,
    HHelpCode varchar(255) default '',
    HShortNumber varchar(255) default '',
    HParentID int default 0,
    HLevel int default 0,
    HEndFlag bit default 0,
    HRemark varchar(1000) default ''
)
GO

create table Gy_ClassTimePrjSub (
    HEntryID int identity(1,1) primary key,
    HItemID int default 0,
    HNumber varchar(255) default '',
    HName varchar(255) default '',
    HStopflag bit default 0,
    HCheckDate datetime null,
    HChecker varchar(255) default '',
    HInterID int default 0,
    HMakeDate datetime null,
    HMaker varchar(255) default '',
    HOldRate decimal(18,6) default 0,
    HPeriod int default 0,
    HRate decimal(18,6) default 0,
    HSumMoney decimal(18,6) default 0,
    HSumWorkTimes decimal(18,6) default 0,
    HYear int default 0,
    HHelpCode varchar(255) default '',
    HShortNumber varchar(255) default '',
    HParentID int default 0,
    HLevel int default 0,
    HEndFlag bit default 0,
    HRemark varchar(1000) default ''
)
GO

create table Gy_Collect (
    HItemID int identity(1,1) primary key,
    HNumber varchar(255) default '',
    HName varchar(255) default '',
    HHelpCode varchar(255) default '',
    HShortNumber varchar(255) default '',
    HParentID int default 0,
    HLevel int default 0,
    HEndFlag bit default 0,
    HStopflag bit default 0,
    HRemark varchar(1000) default '',
    HBuildingID int default 0
)
GO

create table Gy_ComKind (
    HItemID int identity(1,1) primary key,
    HNumber varchar(255) default '',
    HName varchar(255) default '',
    HHelpCode varchar(255) default '',
    HShortNumber varchar(255) default '',
    HParentID int default 0,
    HLevel int default 0,
    HEndFlag bit default 0,
    HStopflag bit default 0,
    HRemark varchar(1000) default ''
)
GO

create table Gy_Company (
    HItemID int identity(1,1) primary key,
    HNumber varchar(255) default '',
    HName varchar(255) default '',
    HStopflag bit default 0,
    HShortNumber varchar(255) default '',
    HParentID int default 0,
    HLevel int default 0,
    HEndFlag bit default 0,
    HRemark varchar(1000) default '',
    HHelpCode varchar(255) default '',
    HMakeTime varchar(255) default '',
    HShortName varchar(255) default '',
    HAddress varchar(1000) default '',
    HLinkMan varchar(255) default '',
    HLinkPhone varchar(255) default '',
    HMobilePhone varchar(255) default '',
    HFax varchar(255) default '',
    HPostalCode varchar(255) default '',
    HEmail varchar(255) default '',
    HBank varchar(255) default '',
    HBankAccount varchar(255) default '',
    HTaxNum varchar(255) default '',
    HBusinessLicence varchar(255) default '',
    HOrganizationCode varchar(255) default '',
    HSocialCreditCode varchar(255) default ''
)
GO

create table Gy_ComScope (
    HItemID int identity(1,1) primary key,
    HNumber varchar(255) default '',
    HName varchar(255) default '',
    HStopflag bit default 0,
    HHelpCode varchar(255) default '',
    HShortNumber varchar(255) default '',
    HParentID int default 0,
    HLevel int default 0,
    HEndFlag bit default 0,
    HRemark varchar(1000) default ''
)
GO

create table Gy_ComSort (
    HItemID int identity(1,1) primary key,
    HNumber varchar(255) default '',
    HName varchar(255) default '',
    HHelpCode varchar(255) default '',
    HShortNumber varchar(255) default '',
    HParentID int default 0,
    HLevel int default 0,
    HEndFlag bit default 0,
    HStopflag bit default 0,
    HRemark varchar(1000) default ''
)
GO

create table Gy_ComType (
    HItemID int identity(1,1) primary key,
    HNumber varchar(255) default '',
    HName varchar(255) default '',
    HStopflag bit default 0,
    HHelpCode varchar(255) default '',
    HShortNumber varchar(255) default '',
    HParentID int default 0,
    HLevel int default 0,
    HEndFlag bit default 0,
    HRemark varchar(1000) default ''
)
GO

create table Gy_ConkReason (
    HItemID int identity(1,1) primary key,
    HNumber varchar(255) default '',
    HName varchar(255) default '',
    HHelpCode varchar(255) default '',
    HShortNumber varchar(255) default '',
    HParentID int default 0,
    HLevel int default 0,
    HEndFlag bit default 0,
    HStopflag bit default 0,
    HRemark varchar(1000) default '',
    HExplanation varchar(1000) default ''
)
GO

create table Gy_ConkType (
    HItemID int identity(1,1) primary key,
    HNumber varchar(255) default '',
    HName varchar(255) default '',
    HHelpCode varchar(255) default '',
    HShortNumber varchar(255) default '',
    HParentID int default 0,
    HLevel int default 0,
    HEndFlag bit default 0,
    HStopflag bit default 0,
    HRemark varchar(1000) default ''
)
GO

create table Gy_ConveyComp (
    HItemID int identity(1,1) primary key,
    HNumber varchar(255) default '',
    HName varchar(255) default '',
    HStopflag bit default 0,
    HHelpCode varchar(255) default '',
    HShortNumber varchar(255) default '',
    HParentID int default 0,
    HLevel int default 0,
    HEndFlag bit default 0,
    HRemark varchar(1000) default '',
    HMakeTime datetime null
)
GO

create table Gy_ConveyType (
    HItemID int identity(1,1) primary key,
    HNumber varchar(255) default '',
    HName varchar(255) default '',
    HHelpCode varchar(255) default '',
    HShortNumber varchar(255) default '',
    HParentID int default 0,
    HLevel int default 0,
    HEndFlag bit default 0,
    HStopflag bit default 0,
    HMakeTime datetime null,
    HRemark varchar(1000) default ''
)
GO

create table Gy_CostAverageType (
    HItemID int identity(1,1) primary key,
    HNumber varchar(255) default '',
    HName varchar(255) default '',
    HStopflag bit default 0,
    HAverageRemark varchar(1000) default '',
    HMakeTime datetime null,
    HHelpCode varchar(255) default '',
    HShortNumber varchar(255) default '',
    HParentID int default 0,
    HLevel int default 0,
    HEndFlag bit default 0,
    HRemark varchar(1000) default ''
)
GO

create table Gy_CostCenter (
    HItemID int identity(1,1) primary key,
    HNumber varchar(255) default '',
    HName varchar(255) default '',
    HStopflag bit default 0,
    HMakeTime datetime null,
    HHelpCode varchar(255) default '',
    HShortNumber varchar(255) default '',
    HParentID int default 0,
    HLevel int default 0,
    HEndFlag bit default 0,
    HRemark varchar(1000) default ''
)
GO

create table Gy_CostItem (
    HItemID int identity(1,1) primary key,
    HNumber varchar(255) default '',
    HName varchar(255) default '',
    HStopflag bit default 0,
    HAccountID int default 0,
    HCostObj varchar(255) default '',
    HCostType varchar(255) default '',
    HMakeTime datetime null,
    HHelpCode varchar(255) default '',
    HShortNumber varchar(255) default '',
    HParentID int default 0,
    HLevel int default 0,
    HEndFlag bit default 0,
    HRemark varchar(1000) default ''
)
GO

create table Gy_CostItemAverageType (
    HItemID int identity(1,1) primary key,
    HCostItemID int default 0,
    HAverageTypeID int default 0,
    HWIPFlag varchar(255) default '',
    HProcName varchar(255) default '',
    HInterID int default 0
)
GO

create table Gy_CostItemFixRate (
    HItemID int identity(1,1) primary key,
    HCostItemID int default 0,
    HFixRate decimal(18,6) default 0,
    HCountRemark varchar(1000) default '',
    HProcName varchar(255) default '',
    HInterID int default 0
)
GO

create table Gy_Currency (
    HItemID int identity(1,1) primary key,
    HNumber varchar(255) default '',
    HName varchar(255) default '',
    HHelpCode varchar(255) default '',
    HShortNumber varchar(255) default '',
    HParentID int default 0,
    HLevel int default 0,
    HEndFlag bit default 0,
    HStopflag bit default 0,
    HRemark varchar(1000) default '',
    HScale int default 0,
    HExchangeRate decimal(18,6) default 0
)
GO

create table Gy_CusFrom (
    HItemID int identity(1,1) primary key,
    HNumber varchar(255) default '',
    HName varchar(255) default '',
    HHelpCode varchar(255) default '',
    HShortNumber varchar(255) default '',
    HParentID int default 0,
    HLevel int default 0,
    HEndFlag bit default 0,
    HStopflag bit default 0,
    HRemark varchar(1000) default ''
)
GO

create table Gy_CusImport (
    HItemID int identity(1,1) primary key,
    HNumber varchar(255) default '',
    HName varchar(255) default '',
    HHelpCode varchar(255) default '',
    HShortNumber varchar(255) default '',
    HParentID int default 0,
    HLevel int default 0,
    HEndFlag bit default 0,
    HStopflag bit default 0,
    HRemark varchar(1000) default ''
)
GO

create table Gy_CusLevel (
    HItemID int identity(1,1) primary key,
    HNumber varchar(255) default '',
    HName varchar(255) default '',
    HStopflag bit default 0,
    HHelpCode varchar(255) default '',
    HShortNumber varchar(255) default '',
    HParentID int default 0,
    HLevel int default 0,
    HEndFlag bit default 0,
    HRemark varchar(1000) default ''
)
GO

create table Gy_CusStatus (
    HItemID int identity(1,1) primary key,
    HNumber varchar(255) default '',
    HName varchar(255) default '',
    HHelpCode varchar(255) default '',
    HShortNumber varchar(255) default '',
    HParentID int default 0,
    HLevel int default 0,
    HEndFlag bit default 0,
    HStopflag bit default 0,
    HRemark varchar(1000) default ''
)
GO

create table Gy_Customer (
    HItemID int identity(1,1) primary key,
    HNumber varchar(255) default '',
    HAddress varchar(1000) default '',
    HAreaID int default 0,
    HBank varchar(255) default '',
    HBankAccount varchar(255) default '',
    HCorMan varchar(255) default '',
    HCountAccrualRating decimal(18,6) default 0,
    HCountry varchar(255) default '',
    HCreditDate int default 0,
    HCreditLevelID int default 0,
    HCreditRating decimal(18,6) default 0,
    HCreditRatingDate int default 0,
    HCurID int default 0,
    HCusStatus varchar(255) default '',
    HCusTypeID int default 0,
    HEmail varchar(255) default '',
    HEmpID int default 0,
    HEnglishAddress varchar(1000) default '',
    HEnglishName varchar(255) default '',
    HFax varchar(255) default '',
    HForecastCreditRating decimal(18,6) default 0,
    HLinkMan varchar(255) default '',
    HLinkPhone varchar(255) default '',
    HMaxCreditRating decimal(18,6) default 0,
    HMaxCreditRatingDate int default 0,
    HMobilePhone varchar(255) default '',
    HMonthUseQty decimal(18,6) default 0,
    HPostalCode varchar(255) default '',
    HSSID int default 0,
    HShortName varchar(255) default '',
    HSubsidyAccrualRating decimal(18,6) default 0,
    HTaxNum varchar(255) default '',
    HTaxRate decimal(18,6) default 0,
    HName varchar(255) default '',
    HHelpCode varchar(255) default '',
    HShortNumber varchar(255) default '',
    HParentID int default 0,
    HLevel int default 0,
    HEndFlag bit default 0,
    HStopflag bit default 0,
    HRemark varchar(1000) default ''
)
GO

create table Gy_CusType (
    HItemID int identity(1,1) primary key,
    HNumber varchar(255) default '',
    HName varchar(255) default '',
    HStopflag bit default 0,
    HHelpCode varchar(255) default '',
    HShortNumber varchar(255) default '',
    HParentID int default 0,
    HLevel int default 0,
    HEndFlag bit default 0,
    HRemark varchar(1000) default ''
)
GO

create table Gy_Czygl (
    Czybm varchar(255) default '',
    Czymc varchar(255) default '',
    Czmm varchar(255) default ''
)
GO

create table Gy_Dealer (
    HItemID int identity(1,1) primary key,
    HNumber varchar(255) default '',
    HName varchar(255) default '',
    HStopflag bit default 0,
    HOfficeID int default 0,
    HHelpCode varchar(255) default '',
    HShortNumber varchar(255) default '',
    HParentID int default 0,
    HLevel int default 0,
    HEndFlag bit default 0,
    HRemark varchar(1000) default ''
)
GO

create table Gy_DeductItem (
    HItemID int identity(1,1) primary key,
    HNumber varchar(255) default '',
    HName varchar(255) default '',
    HHelpCode varchar(255) default '',
    HShortNumber varchar(255) default '',
    HParentID int default 0,
    HLevel int default 0,
    HEndFlag bit default 0,
    HStopflag bit default 0,
    HRemark varchar(1000) default ''
)
GO

create table Gy_Department (
    HItemID int identity(1,1) primary key,
    HNumber varchar(255) default '',
    HName varchar(255) default '',
    HStopflag bit default 0,
    HBarCode varchar(255) default '',
    HEmpID int default 0,
    HEntityID int default 0,
    HUseFlag varchar(255) default '',
    HHelpCode varchar(255) default '',
    HShortNumber varchar(255) default '',
    HParentID int default 0,
    HLevel int default 0,
    HEndFlag bit default 0,
    HRemark varchar(1000) default ''
)
GO

create table Gy_DisposeWay (
    HItemID int identity(1,1) primary key,
    HNumber varchar(255) default '',
    HName varchar(255) default '',
    HHelpCode varchar(255) default '',
    HShortNumber varchar(255) default '',
    HParentID int default 0,
    HLevel int default 0,
    HEndFlag bit default 0,
    HStopflag bit default 0,
    HRemark varchar(1000) default ''
)
GO

create table Gy_Dorm (
    HItemID int identity(1,1) primary key,
    HNumber varchar(255) default '',
    HName varchar(255) default '',
    HStopflag bit default 0,
    HQty int default 0,
    HHelpCode varchar(255) default '',
    HShortNumber varchar(255) default '',
    HParentID int default 0,
    HLevel int default 0,
    HEndFlag bit default 0,
    HRemark varchar(1000) default ''
)
GO

create table Gy_DuSubsidyItem (
    HItemID int identity(1,1) primary key,
    HSNO int default 0,
    HType varchar(255) default '',
    HCaption varchar(255) default '',
    HSQLColumnName varchar(1000) default '',
    HDataType varchar(255) default '',
    HLength int default 0,
    HNumber varchar(255) default '',
    HName varchar(255) default '',
    HStopflag bit default 0,
    HDefaultValue varchar(255) default '',
    HMustSave bit default 0,
    HSearch varchar(255) default '',
    HSearchTable varchar(255) default '',
    HSys bit default 0,
    HTable varchar(255) default '',
    HHelpCode varchar(255) default '',
    HShortNumber varchar(255) default '',
    HParentID int default 0,
    HLevel int default 0,
    HEndFlag bit default 0,
    HRemark varchar(1000) default ''
)
GO

create table Gy_Duty (
    HItemID int identity(1,1) primary key,
    HNumber varchar(255) default '',
    HName varchar(255) default '',
    HHelpCode varchar(255) default '',
    HShortNumber varchar(255) default '',
    HParentID int default 0,
    HUserGroupID int default 0,
    HLevel int default 0,
    HEndFlag bit default 0,
    HStopflag bit default 0,
    HRemark varchar(1000) default ''
)
GO

create table Gy_Dweller (
    HItemID int identity(1,1) primary key,
    HNumber varchar(255) default '',
    HName varchar(255) default '',
    HHelpCode varchar(255) default '',
    HShortNumber varchar(255) default '',
    HParentID int default 0,
    HLevel int default 0,
    HEndFlag bit default 0,
    HStopflag bit default 0,
    HRemark varchar(1000) default '',
    HMakeTime varchar(255) default '',
    HSex varchar(255) default '',
    HIDCard varchar(255) default '',
    HBirthDay varchar(255) default '',
    HLinkPhone varchar(255) default '',
    HMobilePhone varchar(255) default '',
    HEmail varchar(255) default '',
    HBank varchar(255) default '',
    HBankAccount varchar(255) default '',
    HContactDate varchar(255) default '',
    HMarr varchar(255) default '',
    HHomeAdd varchar(255) default '',
    HNowAdd varchar(255) default '',
    HKnowLev varchar(255) default '',
    HBlightyType varchar(255) default '',
    HGovStatus varchar(255) default '',
    HNation varchar(255) default '',
    HBlighty varchar(255) default '',
    HMadeDate varchar(255) default ''
)
GO

create table Gy_Employee (
    HItemID int identity(1,1) primary key,
    HNumber varchar(255) default '',
    HName varchar(255) default '',
    HStopflag bit default 0,
    HGroupID int default 0,
    HEmpRate decimal(18,6) default 0,
    HCTPrjID int default 0,
    HWorkTypeID int default 0,
    HEmpType varchar(255) default '',
    HPostID int default 0,
    HAddress varchar(1000) default '',
    HAge int default 0,
    HArchivesNo varchar(255) default '',
    HAvoird varchar(255) default '',
    HBSTDeptID int default 0,
    HBank varchar(255) default '',
    HBankAccount varchar(255) default '',
    HBasePay decimal(18,6) default 0,
    HBirthDay varchar(255) default '',
    HBlighty varchar(255) default '',
    HBlightyType varchar(255) default '',
    HBloodType varchar(255) default '',
    HCheckCardEDate varchar(255) default '',
    HCompLev varchar(255) default '',
    HContractBDate varchar(255) default '',
    HContractEDate varchar(255) default '',
    HContractYear int default 0,
    HDeptID int default 0,
    HDimissionDate varchar(255) default '',
    HDimissionReason varchar(1000) default '',
    HDormID int default 0,
    HDrydock decimal(18,6) default 0,
    HDutyID int default 0,
    HEmail varchar(255) default '',
    HEngLev varchar(255) default '',
    HExamLevPostMoney decimal(18,6) default 0,
    HExamRate decimal(18,6) default 0,
    HFax varchar(255) default '',
    HGovStatus varchar(255) default '',
    HGradDate varchar(255) default '',
    HGradSchool varchar(255) default '',
    HHealthCardEDate varchar(255) default '',
    HHighestPay decimal(18,6) default 0,
    HHomeAdd varchar(255) default '',
    HIDCard varchar(255) default '',
    HInComDate varchar(255) default '',
    HInsurance decimal(18,6) default 0,
    HInsuranceDate varchar(255) default '',
    HInsuranceNo varchar(255) default '',
    HInsuranceStatus bit default 0,
    HInsuranceSubsidy decimal(18,6) default 0,
    HJobCardEDate varchar(255) default '',
    HJobCardNo varchar(255) default '',
    HKnowLev varchar(255) default '',
    HLeftMoneyRate decimal(18,6) default 0,
    HLinkPhone varchar(255) default '',
    HMarr varchar(255) default '',
    HMedicare decimal(18,6) default 0,
    HMobilePhone varchar(255) default '',
    HNation varchar(255) default '',
    HNoBrushFlag bit default 0,
    HNowAdd varchar(255) default '',
    HOldCompany varchar(255) default '',
    HOtherDeduct3 decimal(18,6) default 0,
    HOverPayRate decimal(18,6) default 0,
    HOverType bit default 0,
    HPayType varchar(255) default '',
    HPostalCode varchar(255) default '',
    HProTitleID varchar(255) default '',
    HRelDate varchar(255) default '',
    HSalaryLev varchar(255) default '',
    HSex varchar(255) default '',
    HShiftFlag bit default 0,
    HSignDate varchar(255) default '',
    HSignStatus bit default 0,
    HSpec varchar(255) default '',
    HStature varchar(255) default '',
    HStayCardEDate varchar(255) default '',
    HStopwagesFlag bit default 0,
    HWorkType varchar(255) default '',
    HHelpCode varchar(255) default '',
    HShortNumber varchar(255) default '',
    HParentID int default 0,
    HLevel int default 0,
    HEndFlag bit default 0,
    HRemark varchar(1000) default ''
)
GO

create table Gy_Energy (
    HItemID int identity(1,1) primary key,
    HNumber varchar(255) default '',
    HName varchar(255) default '',
    HStopflag bit default 0,
    HShortNumber varchar(255) default '',
    HParentID int default 0,
    HLevel int default 0,
    HEndFlag bit default 0,
    HRemark varchar(1000) default '',
    HHelpCode varchar(255) default ''
)
GO

create table Gy_EntryComp (
    HItemID int identity(1,1) primary key,
    HNumber varchar(255) default '',
    HName varchar(255) default '',
    HStopflag bit default 0,
    HHelpCode varchar(255) default '',
    HShortNumber varchar(255) default '',
    HParentID int default 0,
    HLevel int default 0,
    HEndFlag bit default 0,
    HRemark varchar(1000) default ''
)
GO

create table Gy_EquipMent (
    HItemID int identity(1,1) primary key,
    HNumber varchar(255) default '',
    HName varchar(255) default '',
    HStopflag bit default 0,
    HMadeMoney decimal(18,6) default 0,
    HStdPay decimal(18,6) default 0,
    HHelpCode varchar(255) default '',
    HShortNumber varchar(255) default '',
    HParentID int default 0,
    HLevel int default 0,
    HEndFlag bit default 0,
    HRemark varchar(1000) default ''
)
GO

create table Gy_ErrType (
    HItemID int identity(1,1) primary key,
    HNumber varchar(255) default '',
    HName varchar(255) default '',
    HHelpCode varchar(255) default '',
    HShortNumber varchar(255) default '',
    HParentID int default 0,
    HLevel int default 0,
    HEndFlag bit default 0,
    HStopflag bit default 0,
    HRemark varchar(1000) default '',
    HBarCode varchar(255) default ''
)
GO

create table Gy_ErrWorkPrice (
    HItemID int identity(1,1) primary key,
    HNumber varchar(255) default '',
    HName varchar(255) default '',
    HStopflag bit default 0,
    HPayMoney decimal(18,6) default 0,
    HHelpCode varchar(255) default '',
    HShortNumber varchar(255) default '',
    HParentID int default 0,
    HLevel int default 0,
    HEndFlag bit default 0,
    HRemark varchar(1000) default ''
)
GO

create table Gy_EvaluateStatus (
    HItemID int identity(1,1) primary key,
    HNumber varchar(255) default '',
    HName varchar(255) default '',
    HStopflag bit default 0,
    HHelpCode varchar(255) default '',
    HShortNumber varchar(255) default '',
    HParentID int default 0,
    HLevel int default 0,
    HEndFlag bit default 0,
    HRemark varchar(1000) default ''
)
GO

create table Gy_ExpenseStatus (
    HItemID int identity(1,1) primary key,
    HNumber varchar(255) default '',
    HName varchar(255) default '',
    HStopflag bit default 0,
    HHelpCode varchar(255) default '',
    HShortNumber varchar(255) default '',
    HParentID int default 0,
    HLevel int default 0,
    HEndFlag bit default 0,
    HRemark varchar(1000) default ''
)
GO

create table Gy_Factory (
    HItemID int identity(1,1) primary key,
    HNumber varchar(255) default '',
    HName varchar(255) default '',
    HHelpCode varchar(255) default '',
    HShortNumber varchar(255) default '',
    HParentID int default 0,
    HLevel int default 0,
    HEndFlag bit default 0,
    HStopflag bit default 0,
    HRemark varchar(1000) default ''
)
GO

create table Gy_FESTOMaterRelation (
    HItemID int identity(1,1) primary key,
    HChecker varchar(255) default '',
    HCheckDate datetime null,
    HUsed int default 0,
    HInterID int default 0,
    HEntryID int default 0,
    HMaterID int default 0,
    HFESTOMaterID int default 0,
    HBeginDate datetime null,
    HEndDate datetime null,
    HRemark varchar(1000) default '',
    HMaker varchar(255) default '',
    HMakeDate datetime null,
    HPrice decimal(18,6) default 0
)
GO

create table Gy_Group (
    HItemID int identity(1,1) primary key,
    HNumber varchar(255) default '',
    HName varchar(255) default '',
    HHelpCode varchar(255) default '',
    HShortNumber varchar(255) default '',
    HParentID int default 0,
    HEmpQty int default 0,
    HDeptID int default 0,
    HDeptNumber varchar(255) default '',
    HProcID int default 0,
    HLevel int default 0,
    HEndFlag bit default 0,
    HStopflag bit default 0,
    HRemark varchar(1000) default '',
    HBarCode varchar(255) default ''
)
GO

create table Gy_Holiday (
    HItemID int identity(1,1) primary key,
    HNumber varchar(255) default '',
    HName varchar(255) default '',
    HStopflag bit default 0,
    HHolidayDate varchar(255) default '',
    HHelpCode varchar(255) default '',
    HShortNumber varchar(255) default '',
    HParentID int default 0,
    HLevel int default 0,
    HEndFlag bit default 0,
    HRemark varchar(1000) default ''
)
GO

create table Gy_HouseType (
    HItemID int identity(1,1) primary key,
    HNumber varchar(255) default '',
    HName varchar(255) default '',
    HHelpCode varchar(255) default '',
    HShortNumber varchar(255) default '',
    HParentID int default 0,
    HLevel int default 0,
    HEndFlag bit default 0,
    HStopflag bit default 0,
    HRemark varchar(1000) default '',
    HArea decimal(18,6) default 0
)
GO

create table Gy_ICBomGroup (
    HItemID int identity(1,1) primary key,
    HNumber varchar(255) default '',
    HName varchar(255) default '',
    HStopflag bit default 0,
    HEndFlag bit default 0,
    HHelpCode varchar(255) default '',
    HShortNumber varchar(255) default '',
    HParentID int default 0,
    HLevel int default 0,
    HRemark varchar(1000) default ''
)
GO

create table Gy_ICCard (
    HItemID int identity(1,1) primary key,
    HCardNo varchar(255) default '',
    HCardID int default 0,
    HStopflag bit default 0,
    HCardType varchar(255) default '',
    HEmpID int default 0,
    HK3UserID int default 0,
    HMakeDate datetime null,
    HMaker varchar(255) default '',
    HNumber varchar(255) default '',
    HName varchar(255) default '',
    HHelpCode varchar(255) default '',
    HShortNumber varchar(255) default '',
    HParentID int default 0,
    HLevel int default 0,
    HEndFlag bit default 0,
    HRemark varchar(1000) default ''
)
GO

create table Gy_InfoFrom (
    HItemID int identity(1,1) primary key,
    HNumber varchar(255) default '',
    HName varchar(255) default '',
    HHelpCode varchar(255) default '',
    HShortNumber varchar(255) default '',
    HParentID int default 0,
    HLevel int default 0,
    HEndFlag bit default 0,
    HStopflag bit default 0,
    HRemark varchar(1000) default ''
)
GO

create table Gy_InfoType (
    HItemID int identity(1,1) primary key,
    HNumber varchar(255) default '',
    HName varchar(255) default '',
    HHelpCode varchar(255) default '',
    HShortNumber varchar(255) default '',
    HParentID int default 0,
    HLevel int default 0,
    HEndFlag bit default 0,
    HStopflag bit default 0,
    HRemark varchar(1000) default ''
)
GO

create table Gy_InnerMaterial (
    HItemID int identity(1,1) primary key,
    HNumber varchar(255) default '',
    HName varchar(255) default '',
    HHelpCode varchar(255) default '',
    HShortNumber varchar(255) default '',
    HParentID int default 0,
    HLevel int default 0,
    HEndFlag bit default 0,
    HStopflag bit default 0,
    HRemark varchar(1000) default ''
)
GO

create table Gy_InsuranceItem (
    HItemID int identity(1,1) primary key,
    HNumber varchar(255) default '',
    HName varchar(255) default '',
    HStopflag bit default 0,
    HShortNumber varchar(255) default '',
    HParentID int default 0,
    HLevel int default 0,
    HEndFlag bit default 0,
    HRemark varchar(1000) default '',
    HHelpCode varchar(255) default '',
    HMakeTime varchar(255) default ''
)
GO

create table Gy_ItemMoney (
    HItemID int identity(1,1) primary key,
    HNumber varchar(255) default '',
    HName varchar(255) default '',
    HStopflag bit default 0,
    HPrice decimal(18,6) default 0,
    HRate decimal(18,6) default 0,
    HHelpCode varchar(255) default '',
    HShortNumber varchar(255) default '',
    HParentID int default 0,
    HLevel int default 0,
    HEndFlag bit default 0,
    HRemark varchar(1000) default ''
)
GO

create table Gy_ItemTax (
    HItemID int identity(1,1) primary key,
    HNumber varchar(255) default '',
    HName varchar(255) default '',
    HHelpCode varchar(255) default '',
    HShortNumber varchar(255) default '',
    HParentID int default 0,
    HLevel int default 0,
    HEndFlag bit default 0,
    HStopflag bit default 0,
    HRemark varchar(1000) default ''
)
GO

create table Gy_LineCenter (
    HItemID int identity(1,1) primary key,
    HNumber varchar(255) default '',
    HName varchar(255) default '',
    HStopflag bit default 0,
    HShortNumber varchar(255) default '',
    HParentID int default 0,
    HLevel int default 0,
    HEndFlag bit default 0,
    HRemark varchar(1000) default '',
    HHelpCode varchar(255) default ''
)
GO

create table Gy_LineCenterSub (
    HItemID int identity(1,1) primary key,
    HLineCenterID int default 0,
    HSourceID int default 0,
    HSno int default 0,
    HUnionFlag bit default 0,
    HFstSource varchar(255) default '',
    HKeySource varchar(255) default ''
)
GO

create table Gy_Logo (
    HItemID int identity(1,1) primary key,
    HNumber varchar(255) default '',
    HName varchar(255) default '',
    HHelpCode varchar(255) default '',
    HShortNumber varchar(255) default '',
    HParentID int default 0,
    HLevel int default 0,
    HEndFlag bit default 0,
    HStopflag bit default 0,
    HRemark varchar(1000) default ''
)
GO

create table Gy_MainMaterial (
    HItemID int identity(1,1) primary key,
    HNumber varchar(255) default '',
    HName varchar(255) default '',
    HHelpCode varchar(255) default '',
    HShortNumber varchar(255) default '',
    HParentID int default 0,
    HLevel int default 0,
    HEndFlag bit default 0,
    HStopflag bit default 0,
    HRemark varchar(1000) default ''
)
GO

create table Gy_Maintain (
    HItemID int identity(1,1) primary key,
    HNumber varchar(255) default '',
    HName varchar(255) default '',
    HHelpCode varchar(255) default '',
    HShortNumber varchar(255) default '',
    HParentID int default 0,
    HLevel int default 0,
    HEndFlag bit default 0,
    HStopflag bit default 0,
    HRemark varchar(1000) default ''
)
GO

create table Gy_Market (
    HItemID int identity(1,1) primary key,
    HNumber varchar(255) default '',
    HName varchar(255) default '',
    HHelpCode varchar(255) default '',
    HShortNumber varchar(255) default '',
    HParentID int default 0,
    HLevel int default 0,
    HEndFlag bit default 0,
    HStopflag bit default 0,
    HRemark varchar(1000) default '',
    HOfficeID int default 0
)
GO

create table Gy_MateNumRelation (
    HItemID int identity(1,1) primary key,
    HNumber varchar(255) default '',
    HName varchar(255) default '',
    HHelpCode varchar(255) default '',
    HShortNumber varchar(255) default '',
    HParentID int default 0,
    HLevel int default 0,
    HEndFlag bit default 0,
    HStopflag bit default 0,
    HRemark varchar(1000) default '',
    HCusID int default 0,
    HMaterID int default 0
)
GO

create table Gy_MatePriceCus (
    HItemID int identity(1,1) primary key,
    HChecker varchar(255) default '',
    HCheckDate datetime null,
    HUsed bit default 0,
    HInterID int default 0,
    HEntryID int default 0,
    HMaterID int default 0,
    HRelationID int default 0,
    HUnitID int default 0,
    HBeginQty decimal(18,6) default 0,
    HEndQty decimal(18,6) default 0,
    HCurID int default 0,
    HType varchar(255) default '',
    HPrice decimal(18,6) default 0,
    HBeginDate datetime null,
    HEndDate datetime null,
    HRemark varchar(1000) default '',
    HMaker varchar(255) default '',
    HMakeDate datetime null,
    HNumber varchar(255) default '',
    HName varchar(255) default '',
    HHelpCode varchar(255) default '',
    HShortNumber varchar(255) default '',
    HParentID int default 0,
    HLevel int default 0,
    HEndFlag bit default 0,
    HStopflag bit default 0
)
GO

create table Gy_MatePriceProperty (
    HItemID int identity(1,1) primary key,
    HChecker varchar(255) default '',
    HCheckDate datetime null,
    HInterID int default 0,
    HEntryID int default 0,
    HMaterID int default 0,
    HRelationID int default 0,
    HUnitID int default 0,
    HBeginQty decimal(18,6) default 0,
    HEndQty decimal(18,6) default 0,
    HCurID int default 0,
    HType varchar(255) default '',
    HPrice decimal(18,6) default 0,
    HBeginDate datetime null,
    HEndDate datetime null,
    HUsed int default 0,
    HRemark varchar(1000) default '',
    HMaker varchar(255) default '',
    HMakeDate datetime null
)
GO

create table Gy_MatePriceSup (
    HItemID int identity(1,1) primary key,
    HInterID int default 0,
    HEntryID int default 0,
    HMaterID int default 0,
    HRelationID int default 0,
    HUnitID int default 0,
    HBeginQty decimal(18,6) default 0,
    HEndQty decimal(18,6) default 0,
    HCurID int default 0,
    HType varchar(255) default '',
    HPrice decimal(18,6) default 0,
    HBeginDate datetime null,
    HEndDate datetime null,
    HUsed int default 0,
    HRemark varchar(1000) default '',
    HMaker varchar(255) default '',
    HMakeDate datetime null,
    HChecker varchar(255) default '',
    HCheckDate datetime null
)
GO

create table Gy_Material (
    HItemID int identity(1,1) primary key,
    HNumber varchar(255) default '',
    HName varchar(255) default '',
    HHelpCode varchar(255) default '',
    HShortNumber varchar(255) default '',
    HParentID int default 0,
    HLevel int default 0,
    HEndFlag bit default 0,
    HStopflag bit default 0,
    HRemark varchar(1000) default '',
    HModel varchar(255) default '',
    HUnitID int default 0,
    HMaterClsID int default 0,
    HMaterTypeID int default 0,
    HUnitGroupID int default 0,
    HWhID int default 0,
    HRoutingID int default 0,
    HBomID int default 0,
    HSecUnitID int default 0,
    HSecUnitRate decimal(18,6) default 0,
    HHighStock decimal(18,6) default 0,
    HLowStock decimal(18,6) default 0,
    HSafeStock decimal(18,6) default 0,
    HOrderPrice decimal(18,6) default 0,
    HSalePrice decimal(18,6) default 0,
    HKeepDays decimal(18,6) default 0,
    HPlanPrice decimal(18,6) default 0,
    HstdPrice decimal(18,6) default 0,
    HQtyMin decimal(18,6) default 0,
    HQtyMax decimal(18,6) default 0,
    HSubjoin varchar(255) default '',
    HSubjoin2 varchar(255) default '',
    HColor varchar(255) default '',
    HVersion varchar(255) default '',
    HEngName varchar(255) default '',
    HEngModel varchar(255) default '',
    HPropertyTypeID int default 0,
    HSPGroupID int default 0,
    HSPID int default 0,
    HErpclsID int default 0,
    HPicNo varchar(255) default '',
    HUnitName varchar(255) default '',
    HUnitNumber varchar(255) default ''
)
GO

create table Gy_MaterStockPlace (
    HItemID int identity(1,1) primary key,
    HChecker varchar(255) default '',
    HCheckDate varchar(255) default '',
    HStopflag int default 0,
    HMaterID int default 0,
    HSPID int default 0,
    HSPGroupID int default 0,
    HDeptID int default 0,
    HQty decimal(18,6) default 0,
    HRemark varchar(1000) default '',
    HMaker varchar(255) default '',
    HMakeDate varchar(255) default ''
)
GO

create table Gy_MaterTrait (
    HItemID int identity(1,1) primary key,
    HNumber varchar(255) default '',
    HName varchar(255) default '',
    HHelpCode varchar(255) default '',
    HShortNumber varchar(255) default '',
    HParentID int default 0,
    HLevel int default 0,
    HEndFlag bit default 0,
    HStopflag bit default 0,
    HRemark varchar(1000) default ''
)
GO

create table Gy_MaterType (
    HItemID int identity(1,1) primary key,
    HNumber varchar(255) default '',
    HName varchar(255) default '',
    HStopflag bit default 0,
    HShortNumber varchar(255) default '',
    HParentID int default 0,
    HLevel int default 0,
    HEndFlag bit default 0,
    HRemark varchar(1000) default '',
    HHelpCode varchar(255) default ''
)
GO

create table Gy_Model (
    HItemID int identity(1,1) primary key,
    HNumber varchar(255) default '',
    HName varchar(255) default '',
    HStopflag bit default 0,
    HShortNumber varchar(255) default '',
    HParentID int default 0,
    HLevel int default 0,
    HEndFlag bit default 0,
    HRemark varchar(1000) default '',
    HHelpCode varchar(255) default ''
)
GO

create table Gy_Mould (
    HItemID int identity(1,1) primary key,
    HNumber varchar(255) default '',
    HBarCode varchar(255) default '',
    HName varchar(255) default '',
    HHelpCode varchar(255) default '',
    HStopflag bit default 0,
    HRemark varchar(1000) default '',
    HPhaseFlag bit default 0,
    HhgNumber varchar(255) default '',
    HProcID int default 0,
    HEndflag bit default 0,
    HDesignLife int default 0,
    HLeaveLife int default 0,
    HSPID int default 0,
    HUseLife int default 0,
    HWHID int default 0,
    HShortNumber varchar(255) default '',
    HParentID int default 0,
    HLevel int default 0
)
GO

create table Gy_MouldFileMain (
    HInterID int default 0,
    HYear int default 0,
    HPeriod int default 0,
    HBillType varchar(255) default '',
    HBillSubType varchar(255) default '',
    HDate datetime null,
    HBillNo varchar(255) default '',
    HBillStatus int default 0,
    HCheckItemNowID int default 0,
    HCheckItemNextID int default 0,
    HCheckFlowID int default 0,
    HRemark varchar(1000) default '',
    HBackDate varchar(255) default '',
    HBacker varchar(255) default '',
    HCheckDate varchar(255) default '',
    HChecker varchar(255) default '',
    HMaker varchar(255) default '',
    HMakeDate varchar(255) default '',
    HUpDateDate varchar(255) default '',
    HUpDater varchar(255) default '',
    HCloseDate varchar(255) default '',
    HCloseMan varchar(255) default '',
    HCloseType bit default 0,
    HDeleteDate varchar(255) default '',
    HDeleteMan varchar(255) default '',
    HMouldNo varchar(255) default '',
    HName varchar(255) default '',
    HModel varchar(255) default '',
    HModel2 varchar(255) default '',
    HDiameter varchar(255) default '',
    HSubjoin varchar(255) default '',
    HSubjoin2 varchar(255) default '',
    HPICNo varchar(255) default '',
    HWorkMaterModel varchar(255) default '',
    HMaterID int default 0,
    HMaterNumber varchar(255) default '',
    HMouldType int default 0,
    HUnitID int default 0,
    HOutComDate varchar(255) default '',
    HOutComNo varchar(255) default '',
    HDeptID int default 0,
    HSupID int default 0,
    HSupNumber varchar(255) default '',
    HPrintQty int default 0,
    HMouldStatus varchar(255) default '',
    HWhID int default 0,
    HRoutingID int default 0,
    HBomID int default 0,
    HVersion varchar(255) default '',
    HSPGroupID int default 0,
    HSPID int default 0,
    HDesignLife decimal(18,6) default 0,
    HUseLife decimal(18,6) default 0,
    HLeaveLife decimal(18,6) default 0,
    HProdQty decimal(18,6) default 0,
    HProdWeight decimal(18,6) default 0,
    HBarCode varchar(255) default '',
    HInitModel varchar(255) default ''
)
GO

create table Gy_MouldFileSub (
    HInterID int default 0,
    HEntryID int default 0,
    HSourceInterID int default 0,
    HSourceEntryID int default 0,
    HSourceBillType varchar(255) default '',
    HSourceBillNo varchar(255) default '',
    HRelationQty decimal(18,6) default 0,
    HRelationMoney decimal(18,6) default 0,
    HCloseMan varchar(255) default '',
    HCloseType bit default 0,
    HEntryCloseDate datetime null,
    HRemark varchar(1000) default ''
)
GO

create table Gy_MouldFileSub2 (
    HInterID int default 0,
    HEntryID int default 0,
    HSourceInterID int default 0,
    HSourceEntryID int default 0,
    HSourceBillType varchar(255) default '',
    HSourceBillNo varchar(255) default '',
    HRelationQty decimal(18,6) default 0,
    HRelationMoney decimal(18,6) default 0,
    HCloseMan varchar(255) default '',
    HCloseType bit default 0,
    HEntryCloseDate datetime null,
    HRemark varchar(1000) default ''
)
GO

create table Gy_MouldStock (
    HItemID int identity(1,1) primary key,
    HNumber varchar(255) default '',
    HName varchar(255) default '',
    HStopflag bit default 0,
    HAddress varchar(1000) default '',
    HHelpCode varchar(255) default '',
    HShortNumber varchar(255) default '',
    HParentID int default 0,
    HLevel int default 0,
    HEndFlag bit default 0,
    HRemark varchar(1000) default ''
)
GO

create table Gy_MouldType (
    HItemID int identity(1,1) primary key,
    HNumber varchar(255) default '',
    HName varchar(255) default '',
    HHelpCode varchar(255) default '',
    HShortNumber varchar(255) default '',
    HParentID int default 0,
    HLevel int default 0,
    HEndFlag bit default 0,
    HStopflag bit default 0,
    HRemark varchar(1000) default '',
    HMakeTime varchar(255) default ''
)
GO

create table Gy_Office (
    HItemID int identity(1,1) primary key,
    HNumber varchar(255) default '',
    HName varchar(255) default '',
    HHelpCode varchar(255) default '',
    HShortNumber varchar(255) default '',
    HParentID int default 0,
    HLevel int default 0,
    HEndFlag bit default 0,
    HStopflag bit default 0,
    HRemark varchar(1000) default '',
    HBigAreaID int default 0
)
GO

create table Gy_OrderLev (
    HItemID int identity(1,1) primary key,
    HNumber varchar(255) default '',
    HName varchar(255) default '',
    HHelpCode varchar(255) default '',
    HShortNumber varchar(255) default '',
    HParentID int default 0,
    HLevel int default 0,
    HEndFlag bit default 0,
    HStopflag bit default 0,
    HRemark varchar(1000) default '',
    HYX int default 0
)
GO

create table Gy_OutMaterial (
    HItemID int identity(1,1) primary key,
    HNumber varchar(255) default '',
    HName varchar(255) default '',
    HStopflag bit default 0,
    HShortNumber varchar(255) default '',
    HParentID int default 0,
    HLevel int default 0,
    HEndFlag bit default 0,
    HRemark varchar(1000) default '',
    HHelpCode varchar(255) default ''
)
GO

create table Gy_PaperSort (
    HItemID int identity(1,1) primary key,
    HNumber varchar(255) default '',
    HName varchar(255) default '',
    HStopflag bit default 0,
    HHelpCode varchar(255) default '',
    HShortNumber varchar(255) default '',
    HParentID int default 0,
    HLevel int default 0,
    HEndFlag bit default 0,
    HRemark varchar(1000) default ''
)
GO

create table Gy_PaymentMode (
    HItemID int identity(1,1) primary key,
    HNumber varchar(255) default '',
    HName varchar(255) default '',
    HStopflag bit default 0,
    HEnglishName varchar(255) default '',
    HHelpCode varchar(255) default '',
    HShortNumber varchar(255) default '',
    HParentID int default 0,
    HLevel int default 0,
    HEndFlag bit default 0,
    HRemark varchar(1000) default ''
)
GO

create table Gy_PlanShifts (
    HItemID int identity(1,1) primary key,
    HNumber varchar(255) default '',
    HName varchar(255) default '',
    HStopflag bit default 0,
    HDate datetime null,
    HSourceID int default 0,
    HWorkTimes decimal(18,6) default 0,
    HOverTimes decimal(18,6) default 0,
    HRemark varchar(1000) default '',
    HShiftsID int default 0
)
GO

create table Gy_Port (
    HItemID int identity(1,1) primary key,
    HNumber varchar(255) default '',
    HName varchar(255) default '',
    HStopflag bit default 0,
    HShortNumber varchar(255) default '',
    HParentID int default 0,
    HLevel int default 0,
    HEndFlag bit default 0,
    HRemark varchar(1000) default '',
    HHelpCode varchar(255) default '',
    HEngName varchar(255) default '',
    HCIQNo varchar(255) default ''
)
GO

create table Gy_Post (
    HItemID int identity(1,1) primary key,
    HNumber varchar(255) default '',
    HName varchar(255) default '',
    HHelpCode varchar(255) default '',
    HShortNumber varchar(255) default '',
    HParentID int default 0,
    HLevel int default 0,
    HEndFlag bit default 0,
    HStopflag bit default 0,
    HRemark varchar(1000) default ''
)
GO

create table Gy_PoStockStyle (
    HItemID int identity(1,1) primary key,
    HNumber varchar(255) default '',
    HName varchar(255) default '',
    HHelpCode varchar(255) default '',
    HShortNumber varchar(255) default '',
    HParentID int default 0,
    HLevel int default 0,
    HEndFlag bit default 0,
    HStopflag bit default 0,
    HRemark varchar(1000) default ''
)
GO

create table Gy_ProcComm (
    HItemID int identity(1,1) primary key,
    HNumber varchar(255) default '',
    HName varchar(255) default '',
    HStopflag bit default 0,
    HSNo int default 0,
    HHelpCode varchar(255) default '',
    HShortNumber varchar(255) default '',
    HParentID int default 0,
    HLevel int default 0,
    HEndFlag bit default 0,
    HRemark varchar(1000) default ''
)
GO

create table Gy_Process (
    HItemID int identity(1,1) primary key,
    HNumber varchar(255) default '',
    HName varchar(255) default '',
    HHelpCode varchar(255) default '',
    HShortNumber varchar(255) default '',
    HParentID int default 0,
    HTypeFlow bit default 0,
    HTypeCount bit default 0,
    HDeptNumber varchar(255) default '',
    HSNo int default 0,
    HLevel int default 0,
    HEndFlag bit default 0,
    HStopflag bit default 0,
    HRemark varchar(1000) default '',
    HDeptID int default 0,
    HBarCode varchar(255) default '',
    HProcessID_K3 int default 0,
    HBillSubType varchar(255) default '',
    HAutoTrunFlag bit default 0,
    HFixPrice decimal(18,6) default 0,
    HOverFixPrice decimal(18,6) default 0,
    HProcMulID int default 0
)
GO

create table Gy_ProcMul (
    HItemID int identity(1,1) primary key,
    HNumber varchar(255) default '',
    HName varchar(255) default '',
    HHelpCode varchar(255) default '',
    HShortNumber varchar(255) default '',
    HParentID int default 0,
    HLevel int default 0,
    HEndFlag bit default 0,
    HStopflag bit default 0,
    HRemark varchar(1000) default '',
    HDeptID int default 0,
    HProcType_N varchar(255) default ''
)
GO

create table Gy_ProcPrice (
    HItemID int identity(1,1) primary key,
    HChecker varchar(255) default '',
    HCheckDate varchar(255) default '',
    HStopflag int default 0,
    HMaterID int default 0,
    HProcID int default 0,
    HSourceID int default 0,
    HBeginDate datetime null,
    HEndDate datetime null,
    HCostFlag int default 0,
    HFlowFlag int default 0,
    HPayFlag int default 0,
    HDeptID int default 0,
    HPrice decimal(18,6) default 0,
    HRemark varchar(1000) default '',
    HMaker varchar(255) default '',
    HMakeDate varchar(255) default '',
    HFixPrice decimal(18,6) default 0,
    HBadPrice decimal(18,6) default 0,
    HWasterPrice decimal(18,6) default 0
)
GO

create table Gy_ProcPriceRela (
    HItemID int identity(1,1) primary key,
    HNumber varchar(255) default '',
    HName varchar(255) default '',
    HStopflag bit default 0,
    HShortNumber varchar(255) default '',
    HParentID int default 0,
    HLevel int default 0,
    HEndFlag bit default 0,
    HRemark varchar(1000) default '',
    HHelpCode varchar(255) default '',
    HMaterID int default 0
)
GO

create table Gy_ProcPriceRelaGroup (
    HItemID int identity(1,1) primary key,
    HNumber varchar(255) default '',
    HName varchar(255) default '',
    HHelpCode varchar(255) default '',
    HShortNumber varchar(255) default '',
    HParentID int default 0,
    HLevel int default 0,
    HEndFlag bit default 0,
    HStopflag bit default 0,
    HRemark varchar(1000) default ''
)
GO

create table Gy_ProdType (
    HItemID int identity(1,1) primary key,
    HNumber varchar(255) default '',
    HName varchar(255) default '',
    HHelpCode varchar(255) default '',
    HShortNumber varchar(255) default '',
    HParentID int default 0,
    HLevel int default 0,
    HEndFlag bit default 0,
    HStopflag bit default 0,
    HRemark varchar(1000) default ''
)
GO

create table Gy_ProductSpec (
    HItemID int identity(1,1) primary key,
    HNumber varchar(255) default '',
    HName varchar(255) default '',
    HHelpCode varchar(255) default '',
    HShortNumber varchar(255) default '',
    HParentID int default 0,
    HLevel int default 0,
    HEndFlag bit default 0,
    HStopflag bit default 0,
    HRemark varchar(1000) default ''
)
GO

create table Gy_Project (
    HItemID int identity(1,1) primary key,
    HNumber varchar(255) default '',
    HName varchar(255) default '',
    HStopflag bit default 0,
    HShortNumber varchar(255) default '',
    HParentID int default 0,
    HLevel int default 0,
    HEndFlag bit default 0,
    HRemark varchar(1000) default '',
    HHelpCode varchar(255) default '',
    HCusID int default 0,
    HDeptID int default 0,
    HEmpID int default 0
)
GO

create table Gy_ProjectStep (
    HItemID int identity(1,1) primary key,
    HNumber varchar(255) default '',
    HName varchar(255) default '',
    HHelpCode varchar(255) default '',
    HShortNumber varchar(255) default '',
    HParentID int default 0,
    HLevel int default 0,
    HEndFlag bit default 0,
    HStopflag bit default 0,
    HRemark varchar(1000) default '',
    HEnglishName varchar(255) default ''
)
GO

create table Gy_Property (
    HItemID int identity(1,1) primary key,
    HNumber varchar(255) default '',
    HName varchar(255) default '',
    HHelpCode varchar(255) default '',
    HShortNumber varchar(255) default '',
    HParentID int default 0,
    HLevel int default 0,
    HEndFlag bit default 0,
    HStopflag bit default 0,
    HRemark varchar(1000) default '',
    HPropertyTypeID int default 0
)
GO

create table Gy_PropertyType (
    HItemID int identity(1,1) primary key,
    HNumber varchar(255) default '',
    HName varchar(255) default '',
    HStopflag bit default 0,
    HShortNumber varchar(255) default '',
    HParentID int default 0,
    HLevel int default 0,
    HEndFlag bit default 0,
    HRemark varchar(1000) default '',
    HHelpCode varchar(255) default ''
)
GO

create table Gy_PullCard (
    HItemID int identity(1,1) primary key,
    HNumber varchar(255) default '',
    HName varchar(255) default '',
    HStopflag bit default 0,
    HHelpCode varchar(255) default '',
    HShortNumber varchar(255) default '',
    HParentID int default 0,
    HLevel int default 0,
    HEndFlag bit default 0,
    HRemark varchar(1000) default '',
    HUseFlag varchar(255) default '',
    HMaterID int default 0,
    HMaterNumber varchar(255) default '',
    HMaterDesc varchar(255) default '',
    HMinQty int default 0,
    HPullQty int default 0,
    HMaterType int default 0,
    HAreaID int default 0
)
GO

create table Gy_QCResult (
    HItemID int identity(1,1) primary key,
    HNumber varchar(255) default '',
    HName varchar(255) default '',
    HHelpCode varchar(255) default '',
    HShortNumber varchar(255) default '',
    HParentID int default 0,
    HLevel int default 0,
    HEndFlag bit default 0,
    HStopflag bit default 0,
    HRemark varchar(1000) default ''
)
GO

create table Gy_QCResult2 (
    HItemID int identity(1,1) primary key,
    HNumber varchar(255) default '',
    HName varchar(255) default '',
    HHelpCode varchar(255) default '',
    HShortNumber varchar(255) default '',
    HParentID int default 0,
    HLevel int default 0,
    HEndFlag bit default 0,
    HStopflag bit default 0,
    HRemark varchar(1000) default ''
)
GO

create table Gy_Repair (
    HItemID int identity(1,1) primary key,
    HNumber varchar(255) default '',
    HName varchar(255) default '',
    HStopflag bit default 0,
    HHelpCode varchar(255) default '',
    HShortNumber varchar(255) default '',
    HParentID int default 0,
    HLevel int default 0,
    HEndFlag bit default 0,
    HRemark varchar(1000) default ''
)
GO

create table Gy_RepairCheck (
    HItemID int identity(1,1) primary key,
    HNumber varchar(255) default '',
    HName varchar(255) default '',
    HStopflag bit default 0,
    HHelpCode varchar(255) default '',
    HShortNumber varchar(255) default '',
    HParentID int default 0,
    HLevel int default 0,
    HEndFlag bit default 0,
    HRemark varchar(1000) default ''
)
GO

create table Gy_RepairType (
    HItemID int identity(1,1) primary key,
    HNumber varchar(255) default '',
    HName varchar(255) default '',
    HHelpCode varchar(255) default '',
    HShortNumber varchar(255) default '',
    HParentID int default 0,
    HLevel int default 0,
    HEndFlag bit default 0,
    HStopflag bit default 0,
    HRemark varchar(1000) default ''
)
GO

create table Gy_Room (
    HItemID int identity(1,1) primary key,
    HNumber varchar(255) default '',
    HName varchar(255) default '',
    HStopflag bit default 0,
    HAge int default 0,
    HBuildingID int default 0,
    HContractBDate datetime null,
    HContractEDate datetime null,
    HContractYear int default 0,
    HEmail varchar(255) default '',
    HLinkPhone varchar(255) default '',
    HMasterBirthDay datetime null,
    HMasterCard varchar(255) default '',
    HMasterName varchar(255) default '',
    HMobilePhone varchar(255) default '',
    HPayType varchar(255) default '',
    HPublic bit default 0,
    HType varchar(255) default '',
    HHelpCode varchar(255) default '',
    HShortNumber varchar(255) default '',
    HParentID int default 0,
    HLevel int default 0,
    HEndFlag bit default 0,
    HRemark varchar(1000) default ''
)
GO

create table Gy_RoutingFlow (
    HItemID int identity(1,1) primary key,
    HNumber varchar(255) default '',
    HName varchar(255) default '',
    HHelpCode varchar(255) default '',
    HShortNumber varchar(255) default '',
    HParentID int default 0,
    HLevel int default 0,
    HEndFlag bit default 0,
    HStopflag bit default 0,
    HRemark varchar(1000) default ''
)
GO

create table Gy_RoutingGroup (
    HItemID int identity(1,1) primary key,
    HNumber varchar(255) default '',
    HName varchar(255) default '',
    HStopflag bit default 0,
    HHelpCode varchar(255) default '',
    HShortNumber varchar(255) default '',
    HParentID int default 0,
    HLevel int default 0,
    HEndFlag bit default 0,
    HRemark varchar(1000) default ''
)
GO

create table Gy_Safety (
    HItemID int identity(1,1) primary key,
    HNumber varchar(255) default '',
    HName varchar(255) default '',
    HHelpCode varchar(255) default '',
    HShortNumber varchar(255) default '',
    HParentID int default 0,
    HLevel int default 0,
    HEndFlag bit default 0,
    HStopflag bit default 0,
    HRemark varchar(1000) default ''
)
GO

create table Gy_ScrapReason (
    HItemID int identity(1,1) primary key,
    HNumber varchar(255) default '',
    HName varchar(255) default '',
    HHelpCode varchar(255) default '',
    HShortNumber varchar(255) default '',
    HParentID int default 0,
    HDeptID int default 0,
    HDeptNumber varchar(255) default '',
    HProcID int default 0,
    HBarCode varchar(255) default '',
    HLevel int default 0,
    HEndFlag bit default 0,
    HStopflag bit default 0,
    HRemark varchar(1000) default ''
)
GO

create table Gy_SecCenter (
    HItemID int identity(1,1) primary key,
    HNumber varchar(255) default '',
    HName varchar(255) default '',
    HHelpCode varchar(255) default '',
    HShortNumber varchar(255) default '',
    HParentID int default 0,
    HLevel int default 0,
    HEndFlag bit default 0,
    HStopflag bit default 0,
    HRemark varchar(1000) default '',
    HOfficeID int default 0
)
GO

create table Gy_SecNet (
    HItemID int identity(1,1) primary key,
    HNumber varchar(255) default '',
    HName varchar(255) default '',
    HHelpCode varchar(255) default '',
    HShortNumber varchar(255) default '',
    HParentID int default 0,
    HLevel int default 0,
    HEndFlag bit default 0,
    HStopflag bit default 0,
    HRemark varchar(1000) default '',
    HOfficeID int default 0
)
GO

create table Gy_SecType (
    HItemID int identity(1,1) primary key,
    HNumber varchar(255) default '',
    HName varchar(255) default '',
    HHelpCode varchar(255) default '',
    HShortNumber varchar(255) default '',
    HParentID int default 0,
    HLevel int default 0,
    HEndFlag bit default 0,
    HStopflag bit default 0,
    HRemark varchar(1000) default ''
)
GO

create table Gy_SellStep (
    HItemID int identity(1,1) primary key,
    HNumber varchar(255) default '',
    HName varchar(255) default '',
    HHelpCode varchar(255) default '',
    HShortNumber varchar(255) default '',
    HParentID int default 0,
    HLevel int default 0,
    HEndFlag bit default 0,
    HStopflag bit default 0,
    HRemark varchar(1000) default ''
)
GO

create table Gy_SellStyle (
    HItemID int identity(1,1) primary key,
    HNumber varchar(255) default '',
    HName varchar(255) default '',
    HStopflag bit default 0,
    HHelpCode varchar(255) default '',
    HShortNumber varchar(255) default '',
    HParentID int default 0,
    HLevel int default 0,
    HEndFlag bit default 0,
    HRemark varchar(1000) default ''
)
GO

create table Gy_SellTool (
    HItemID int identity(1,1) primary key,
    HNumber varchar(255) default '',
    HName varchar(255) default '',
    HHelpCode varchar(255) default '',
    HShortNumber varchar(255) default '',
    HParentID int default 0,
    HLevel int default 0,
    HEndFlag bit default 0,
    HStopflag bit default 0,
    HRemark varchar(1000) default ''
)
GO

create table Gy_SellType (
    HItemID int identity(1,1) primary key,
    HNumber varchar(255) default '',
    HName varchar(255) default '',
    HHelpCode varchar(255) default '',
    HShortNumber varchar(255) default '',
    HParentID int default 0,
    HLevel int default 0,
    HEndFlag bit default 0,
    HStopflag bit default 0,
    HRemark varchar(1000) default ''
)
GO

create table Gy_SettleStyle (
    HItemID int identity(1,1) primary key,
    HNumber varchar(255) default '',
    HName varchar(255) default '',
    HHelpCode varchar(255) default '',
    HShortNumber varchar(255) default '',
    HParentID int default 0,
    HLevel int default 0,
    HEndFlag bit default 0,
    HStopflag bit default 0,
    HRemark varchar(1000) default ''
)
GO

create table Gy_Shifts (
    HItemID int identity(1,1) primary key,
    HNumber varchar(255) default '',
    HName varchar(255) default '',
    HHelpCode varchar(255) default '',
    HShortNumber varchar(255) default '',
    HParentID int default 0,
    HDeptID int default 0,
    HBeginTimes varchar(255) default '',
    HEndTimes varchar(255) default '',
    HWorkTimes decimal(18,6) default 0,
    HLevel int default 0,
    HEndFlag bit default 0,
    HStopflag bit default 0,
    HRemark varchar(1000) default ''
)
GO

create table Gy_SingleBuyer (
    HItemID int identity(1,1) primary key,
    HNumber varchar(255) default '',
    HName varchar(255) default '',
    HHelpCode varchar(255) default '',
    HShortNumber varchar(255) default '',
    HParentID int default 0,
    HLevel int default 0,
    HEndFlag bit default 0,
    HStopflag bit default 0,
    HRemark varchar(1000) default '',
    HEmpID int default 0,
    HSex varchar(255) default '',
    HBirthDay datetime null,
    HAge int default 0,
    HLinkPhone varchar(255) default '',
    HEmail varchar(255) default '',
    HQQ varchar(255) default '',
    HIDCard varchar(255) default '',
    HAreaUserID int default 0,
    HBuildingNo varchar(255) default '',
    HRoomNo varchar(255) default '',
    HAddress varchar(1000) default '',
    HUseFlag varchar(255) default ''
)
GO

create table Gy_SMCMaterRelation (
    HItemID int identity(1,1) primary key,
    HChecker varchar(255) default '',
    HCheckDate datetime null,
    HUsed bit default 0,
    HInterID int default 0,
    HEntryID int default 0,
    HMaterID int default 0,
    HSMCMaterID int default 0,
    HBeginDate datetime null,
    HEndDate datetime null,
    HRemark varchar(1000) default '',
    HMaker varchar(255) default '',
    HMakeDate datetime null,
    HPrice decimal(18,6) default 0,
    HNumber varchar(255) default '',
    HName varchar(255) default '',
    HHelpCode varchar(255) default '',
    HShortNumber varchar(255) default '',
    HParentID int default 0,
    HLevel int default 0,
    HEndFlag bit default 0,
    HStopflag bit default 0
)
GO

create table Gy_Source (
    HItemID int identity(1,1) primary key,
    HNumber varchar(255) default '',
    HName varchar(255) default '',
    HStopflag bit default 0,
    HProcID int default 0,
    HBarCode varchar(255) default '',
    HCenterID int default 0,
    HClassCount int default 0,
    HDeptID int default 0,
    HEquipFileID_K3 int default 0,
    HGroupID int default 0,
    HGroupK3ID int default 0,
    HMaxWorkTimes decimal(18,6) default 0,
    HMinAdd decimal(18,6) default 0,
    HOverTimes decimal(18,6) default 0,
    HRelationID int default 0,
    HType varchar(255) default '',
    HWorkTimes decimal(18,6) default 0,
    HHelpCode varchar(255) default '',
    HShortNumber varchar(255) default '',
    HParentID int default 0,
    HLevel int default 0,
    HEndFlag bit default 0,
    HRemark varchar(1000) default ''
)
GO

create table Gy_SourceShift (
    HItemID int identity(1,1) primary key,
    HChecker varchar(255) default '',
    HCheckDate datetime null,
    HStopflag bit default 0,
    HSourceID int default 0,
    HWorkShiftID int default 0,
    HBeginDate datetime null,
    HEndDate datetime null,
    HRemark varchar(1000) default '',
    HMaker varchar(255) default '',
    HMakeDate datetime null
)
GO

create table Gy_SourceSub (
    HItemID int identity(1,1) primary key,
    HNumber varchar(255) default '',
    HName varchar(255) default '',
    HHelpCode varchar(255) default '',
    HShortNumber varchar(255) default '',
    HParentID int default 0,
    HType varchar(255) default '',
    HSourceID int default 0,
    HCenterID int default 0,
    HEquipFileID_K3 int default 0,
    HLevel int default 0,
    HEndFlag bit default 0,
    HStopflag bit default 0,
    HRemark varchar(1000) default '',
    HProcID int default 0,
    HBarCode varchar(255) default ''
)
GO

create table Gy_StockInStyle (
    HItemID int identity(1,1) primary key,
    HNumber varchar(255) default '',
    HName varchar(255) default '',
    HHelpCode varchar(255) default '',
    HShortNumber varchar(255) default '',
    HParentID int default 0,
    HLevel int default 0,
    HEndFlag bit default 0,
    HStopflag bit default 0,
    HRemark varchar(1000) default ''
)
GO

create table Gy_StockOutStyle (
    HItemID int identity(1,1) primary key,
    HNumber varchar(255) default '',
    HName varchar(255) default '',
    HStopflag bit default 0,
    HHelpCode varchar(255) default '',
    HShortNumber varchar(255) default '',
    HParentID int default 0,
    HLevel int default 0,
    HEndFlag bit default 0,
    HRemark varchar(1000) default ''
)
GO

create table Gy_StockPlace (
    HItemID int identity(1,1) primary key,
    HNumber varchar(255) default '',
    HName varchar(255) default '',
    HStopflag bit default 0,
    HShortNumber varchar(255) default '',
    HParentID int default 0,
    HLevel int default 0,
    HEndFlag bit default 0,
    HRemark varchar(1000) default '',
    HHelpCode varchar(255) default '',
    HSPGroupID int default 0,
    HStandard bit default 0
)
GO

create table Gy_StockPlaceGroup (
    HItemID int identity(1,1) primary key,
    HNumber varchar(255) default '',
    HName varchar(255) default '',
    HHelpCode varchar(255) default '',
    HShortNumber varchar(255) default '',
    HParentID int default 0,
    HLevel int default 0,
    HEndFlag bit default 0,
    HStopflag bit default 0,
    HWHID int default 0,
    HRemark varchar(1000) default ''
)
GO

create table Gy_SubsidyItem (
    HItemID int identity(1,1) primary key,
    HNumber varchar(255) default '',
    HName varchar(255) default '',
    HStopflag bit default 0,
    HHelpCode varchar(255) default '',
    HShortNumber varchar(255) default '',
    HParentID int default 0,
    HLevel int default 0,
    HEndFlag bit default 0,
    HRemark varchar(1000) default ''
)
GO

create table Gy_Supplier (
    HItemID int identity(1,1) primary key,
    HNumber varchar(255) default '',
    HName varchar(255) default '',
    HStopflag bit default 0,
    HAddress varchar(1000) default '',
    HAreaID int default 0,
    HBank varchar(255) default '',
    HBankAccount varchar(255) default '',
    HCorMan varchar(255) default '',
    HCountry varchar(255) default '',
    HCurID int default 0,
    HEmail varchar(255) default '',
    HEnglishAddress varchar(1000) default '',
    HEnglishName varchar(255) default '',
    HFax varchar(255) default '',
    HLinkMan varchar(255) default '',
    HLinkPhone varchar(255) default '',
    HMobilePhone varchar(255) default '',
    HPostalCode varchar(255) default '',
    HSSID int default 0,
    HShortName varchar(255) default '',
    HTaxNum varchar(255) default '',
    HTaxRate decimal(18,6) default 0,
    HHelpCode varchar(255) default '',
    HShortNumber varchar(255) default '',
    HParentID int default 0,
    HLevel int default 0,
    HEndFlag bit default 0,
    HRemark varchar(1000) default ''
)
GO

create table Gy_SupSort (
    HItemID int identity(1,1) primary key,
    HNumber varchar(255) default '',
    HName varchar(255) default '',
    HHelpCode varchar(255) default '',
    HShortNumber varchar(255) default '',
    HParentID int default 0,
    HLevel int default 0,
    HEndFlag bit default 0,
    HStopflag bit default 0,
    HRemark varchar(1000) default ''
)
GO

create table Gy_SupStatus (
    HItemID int identity(1,1) primary key,
    HNumber varchar(255) default '',
    HName varchar(255) default '',
    HStopflag bit default 0,
    HHelpCode varchar(255) default '',
    HShortNumber varchar(255) default '',
    HParentID int default 0,
    HLevel int default 0,
    HEndFlag bit default 0,
    HRemark varchar(1000) default ''
)
GO

create table Gy_SupTarget (
    HItemID int identity(1,1) primary key,
    HNumber varchar(255) default '',
    HName varchar(255) default '',
    HHelpCode varchar(255) default '',
    HShortNumber varchar(255) default '',
    HParentID int default 0,
    HLevel int default 0,
    HEndFlag bit default 0,
    HStopflag bit default 0,
    HRemark varchar(1000) default '',
    HType varchar(255) default ''
)
GO

create table Gy_SupType (
    HItemID int identity(1,1) primary key,
    HNumber varchar(255) default '',
    HName varchar(255) default '',
    HHelpCode varchar(255) default '',
    HShortNumber varchar(255) default '',
    HParentID int default 0,
    HLevel int default 0,
    HEndFlag bit default 0,
    HStopflag bit default 0,
    HRemark varchar(1000) default ''
)
GO

create table Gy_Trade (
    HItemID int identity(1,1) primary key,
    HNumber varchar(255) default '',
    HName varchar(255) default '',
    HHelpCode varchar(255) default '',
    HShortNumber varchar(255) default '',
    HParentID int default 0,
    HLevel int default 0,
    HEndFlag bit default 0,
    HStopflag bit default 0,
    HRemark varchar(1000) default ''
)
GO

create table Gy_Unit (
    HItemID int identity(1,1) primary key,
    HNumber varchar(255) default '',
    HName varchar(255) default '',
    HHelpCode varchar(255) default '',
    HShortNumber varchar(255) default '',
    HParentID int default 0,
    HLevel int default 0,
    HEndFlag bit default 0,
    HStopflag bit default 0,
    HRemark varchar(1000) default '',
    HRate decimal(18,6) default 0,
    HStandard bit default 0
)
GO

create table Gy_UnitGroup (
    HItemID int identity(1,1) primary key,
    HNumber varchar(255) default '',
    HName varchar(255) default '',
    HStopflag bit default 0,
    HHelpCode varchar(255) default '',
    HShortNumber varchar(255) default '',
    HParentID int default 0,
    HLevel int default 0,
    HEndFlag bit default 0,
    HRemark varchar(1000) default ''
)
GO

create table Gy_UserCustomerRelation (
    HItemID int identity(1,1) primary key,
    HChecker varchar(255) default '',
    HCheckDate varchar(255) default '',
    HStopflag bit default 0,
    HCusID int default 0,
    HUserID varchar(255) default '',
    HPrice decimal(18,6) default 0,
    HEndDate datetime null,
    HMaterID int default 0,
    HProcID int default 0,
    HNumber varchar(255) default '',
    HName varchar(255) default '',
    HHelpCode varchar(255) default '',
    HShortNumber varchar(255) default '',
    HParentID int default 0,
    HLevel int default 0,
    HEndFlag bit default 0,
    HRemark varchar(1000) default ''
)
GO

create table Gy_UserDeptRelation (
    HItemID int identity(1,1) primary key,
    HChecker varchar(255) default '',
    HCheckDate varchar(255) default '',
    HStopflag bit default 0,
    HDeptID int default 0,
    HUserID varchar(255) default '',
    HPrice decimal(18,6) default 0,
    HEndDate datetime null,
    HMaterID int default 0,
    HProcID int default 0,
    HNumber varchar(255) default '',
    HName varchar(255) default '',
    HHelpCode varchar(255) default '',
    HShortNumber varchar(255) default '',
    HParentID int default 0,
    HLevel int default 0,
    HEndFlag bit default 0,
    HRemark varchar(1000) default ''
)
GO

create table Gy_UserGroupRelation (
    HItemID int identity(1,1) primary key,
    HChecker varchar(255) default '',
    HCheckDate varchar(255) default '',
    HStopflag bit default 0,
    HGroupID int default 0,
    HUserID varchar(255) default '',
    HPrice decimal(18,6) default 0,
    HEndDate datetime null,
    HMaterID int default 0,
    HProcID int default 0
)
GO

create table Gy_UserMaterRelation (
    HItemID int identity(1,1) primary key,
    HChecker varchar(255) default '',
    HCheckDate varchar(255) default '',
    HStopflag bit default 0,
    HMaterID int default 0,
    HUserID varchar(255) default '',
    HPrice decimal(18,6) default 0,
    HEndDate datetime null,
    HProcID int default 0
)
GO

create table Gy_UserStockRelation (
    HItemID int identity(1,1) primary key,
    HChecker varchar(255) default '',
    HCheckDate varchar(255) default '',
    HStopflag bit default 0,
    HWHID int default 0,
    HUserID varchar(255) default '',
    HPrice decimal(18,6) default 0,
    HEndDate datetime null,
    HMaterID int default 0,
    HProcID int default 0,
    HNumber varchar(255) default '',
    HName varchar(255) default '',
    HHelpCode varchar(255) default '',
    HShortNumber varchar(255) default '',
    HParentID int default 0,
    HLevel int default 0,
    HEndFlag bit default 0,
    HRemark varchar(1000) default ''
)
GO

create table Gy_Value (
    HItemID int identity(1,1) primary key,
    HNumber varchar(255) default '',
    HName varchar(255) default '',
    HStopflag bit default 0,
    HShortNumber varchar(255) default '',
    HParentID int default 0,
    HLevel int default 0,
    HEndFlag bit default 0,
    HRemark varchar(1000) default '',
    HHelpCode varchar(255) default ''
)
GO

create table Gy_Warehouse (
    HItemID int identity(1,1) primary key,
    HNumber varchar(255) default '',
    HName varchar(255) default '',
    HHelpCode varchar(255) default '',
    HShortNumber varchar(255) default '',
    HParentID int default 0,
    HLevel int default 0,
    HEndFlag bit default 0,
    HStopflag bit default 0,
    HRemark varchar(1000) default '',
    HEmpID int default 0,
    HAddress varchar(1000) default '',
    HPhone varchar(255) default ''
)
GO

create table Gy_WorkCenter (
    HItemID int identity(1,1) primary key,
    HNumber varchar(255) default '',
    HName varchar(255) default '',
    HHelpCode varchar(255) default '',
    HShortNumber varchar(255) default '',
    HParentID int default 0,
    HDeptNumber varchar(255) default '',
    HWorkTimes decimal(18,6) default 0,
    HQty decimal(18,6) default 0,
    HLevel int default 0,
    HEndFlag bit default 0,
    HStopflag bit default 0,
    HRemark varchar(1000) default '',
    HDeptID int default 0,
    HBarCode varchar(255) default '',
    HProcID int default 0,
    HDayMoney decimal(18,6) default 0
)
GO

create table Gy_WorkCenterSub (
    HItemID int identity(1,1) primary key,
    HCenterID int default 0,
    HSourceID int default 0,
    HSno int default 0,
    HUnionFlag bit default 0
)
GO

create table Gy_WorkEquipment (
    HItemID int identity(1,1) primary key,
    HNumber varchar(255) default '',
    HName varchar(255) default '',
    HStopflag bit default 0,
    HShortNumber varchar(255) default '',
    HParentID int default 0,
    HLevel int default 0,
    HEndFlag bit default 0,
    HRemark varchar(1000) default '',
    HHelpCode varchar(255) default '',
    HMakeTime varchar(255) default ''
)
GO

create table Gy_WorkItem (
    HItemID int identity(1,1) primary key,
    HNumber varchar(255) default '',
    HName varchar(255) default '',
    HHelpCode varchar(255) default '',
    HShortNumber varchar(255) default '',
    HParentID int default 0,
    HLevel int default 0,
    HEndFlag bit default 0,
    HStopflag bit default 0,
    HRemark varchar(1000) default '',
    HEnglishName varchar(255) default ''
)
GO

create table Gy_WorkPayType (
    HItemID int identity(1,1) primary key,
    HNumber varchar(255) default '',
    HName varchar(255) default '',
    HHelpCode varchar(255) default '',
    HShortNumber varchar(255) default '',
    HParentID int default 0,
    HLevel int default 0,
    HEndFlag bit default 0,
    HStopflag bit default 0,
    HRemark varchar(1000) default ''
)
GO

create table Gy_WorkProce (
    HItemID int identity(1,1) primary key,
    HNumber varchar(255) default '',
    HName varchar(255) default '',
    HStopflag bit default 0,
    HShortNumber varchar(255) default '',
    HParentID int default 0,
    HLevel int default 0,
    HEndFlag bit default 0,
    HRemark varchar(1000) default '',
    HHelpCode varchar(255) default '',
    HMakeTime varchar(255) default ''
)
GO

create table Gy_WorkShift (
    HInterID int default 0,
    HNumber varchar(255) default '',
    HName varchar(255) default '',
    HNote varchar(1000) default '',
    HDeptID int default 0,
    HWorkTimes decimal(18,6) default 0,
    HStopflag bit default 0,
    HRemark varchar(1000) default ''
)
GO

create table Gy_WorkShiftSub (
    HInterID int default 0,
    HEntryID int default 0,
    HSno int default 0,
    HStartDate datetime null,
    HEndDate datetime null,
    HOverDay bit default 0
)
GO

create table Gy_WorkTool (
    HItemID int identity(1,1) primary key,
    HNumber varchar(255) default '',
    HName varchar(255) default '',
    HHelpCode varchar(255) default '',
    HShortNumber varchar(255) default '',
    HParentID int default 0,
    HLevel int default 0,
    HEndFlag bit default 0,
    HStopflag bit default 0,
    HRemark varchar(1000) default '',
    HMakeTime varchar(255) default ''
)
GO

create table Gy_WorkType (
    HItemID int identity(1,1) primary key,
    HNumber varchar(255) default '',
    HName varchar(255) default '',
    HHelpCode varchar(255) default '',
    HShortNumber varchar(255) default '',
    HParentID int default 0,
    HForEmp varchar(255) default '',
    HLevel int default 0,
    HEndFlag bit default 0,
    HStopflag bit default 0,
    HRemark varchar(1000) default '',
    HPayMoney decimal(18,6) default 0,
    HDayMoney decimal(18,6) default 0
)
GO

create table Gy_WorkTypeSub (
    HItemID int identity(1,1) primary key,
    HWorkTypeID int default 0,
    HWorkCenterID int default 0
)
GO

create table Gy_YDKMaterRelation (
    HItemID int identity(1,1) primary key,
    HChecker varchar(255) default '',
    HCheckDate datetime null,
    HUsed int default 0,
    HInterID int default 0,
    HEntryID int default 0,
    HMaterID int default 0,
    HYDKMaterID int default 0,
    HBeginDate datetime null,
    HEndDate datetime null,
    HRemark varchar(1000) default '',
    HMaker varchar(255) default '',
    HMakeDate datetime null,
    HPrice decimal(18,6) default 0
)
GO

create table h_b_Gy_Supplier_Extend (
    HItemID int default 0,
    HUserID varchar(255) default '',
    HPassWord varchar(255) default '',
    HNumber varchar(255) default '',
    HName varchar(255) default '',
    HHelpCode varchar(255) default '',
    HShortNumber varchar(255) default '',
    HParentID int default 0,
    HLevel int default 0,
    HEndFlag bit default 0,
    HStopflag bit default 0,
    HRemark varchar(1000) default ''
)
GO

create table K3_Currency_Extend (
    HItemID int default 0,
    HNumber varchar(255) default '',
    HhgNumber varchar(255) default '',
    HName varchar(255) default '',
    HHelpCode varchar(255) default '',
    HShortNumber varchar(255) default '',
    HParentID int default 0,
    HLevel int default 0,
    HEndFlag bit default 0,
    HStopflag bit default 0,
    HRemark varchar(1000) default ''
)
GO

create table K3_Customer_Extend (
    HItemID int default 0,
    HNumber varchar(255) default '',
    HBarCode varchar(255) default '',
    HName varchar(255) default '',
    HHelpCode varchar(255) default '',
    HShortNumber varchar(255) default '',
    HParentID int default 0,
    HLevel int default 0,
    HEndFlag bit default 0,
    HStopflag bit default 0,
    HRemark varchar(1000) default ''
)
GO

create table K3_Employee_Extend (
    HItemID int default 0,
    HNumber varchar(255) default '',
    HName varchar(255) default '',
    HShortNumber varchar(255) default '',
    HEmpRate decimal(18,6) default 0,
    HExamRate decimal(18,6) default 0,
    HBirthday datetime null,
    HInsuranceDate datetime null,
    HContractBDate datetime null,
    HContractEDate datetime null,
    HJobCardEDate datetime null,
    HCheckCardEDate datetime null,
    HHealthCardEDate datetime null,
    HContractYear varchar(255) default '',
    HInsuranceStatus varchar(255) default '',
    HSignStatus bit default 0,
    HSex varchar(255) default '',
    HMarr varchar(255) default '',
    HEmail varchar(255) default '',
    HNowAdd varchar(255) default '',
    HHomeAdd varchar(255) default '',
    HIDCard varchar(255) default '',
    HLinkPhone varchar(255) default '',
    HMobilePhone varchar(255) default '',
    HFax varchar(255) default '',
    HOldCompany varchar(255) default '',
    HInsuranceNo varchar(255) default '',
    HJobCardNo varchar(255) default '',
    HArchivesNo varchar(255) default '',
    HWorkType varchar(255) default '',
    HDimissionReason varchar(1000) default '',
    HDimissionDate datetime null,
    HInComDate datetime null,
    HSignDate datetime null,
    HPostID int default 0,
    HDormID int default 0,
    HEmpType varchar(255) default '',
    HPayType varchar(255) default '',
    HOverType bit default 0,
    HNoBrushFlag bit default 0,
    HShiftFlag bit default 0,
    HStopwagesFlag bit default 0,
    HPostalCode varchar(255) default '',
    HBank varchar(255) default '',
    HBasePay decimal(18,6) default 0,
    HOtherDeduct3 decimal(18,6) default 0,
    HInsurance decimal(18,6) default 0,
    HMedicare decimal(18,6) default 0,
    HDrydock decimal(18,6) default 0,
    HBankAccount varchar(255) default '',
    HGroupID int default 0,
    HDeptID int default 0,
    HWorkTypeID int default 0,
    HCTPrjID int default 0,
    HRemark varchar(1000) default '',
    HHelpCode varchar(255) default '',
    HParentID int default 0,
    HLevel int default 0,
    HEndFlag bit default 0,
    HStopflag bit default 0
)
GO

create table K3_EquipFile_Extend (
    HItemID int default 0,
    HNumber varchar(255) default '',
    HBarCode varchar(255) default '',
    HName varchar(255) default '',
    HHelpCode varchar(255) default '',
    HShortNumber varchar(255) default '',
    HParentID int default 0,
    HLevel int default 0,
    HEndFlag bit default 0,
    HStopflag bit default 0,
    HRemark varchar(1000) default ''
)
GO

create table K3_Group_Extend (
    HItemID int default 0,
    HNumber varchar(255) default '',
    HBarCode varchar(255) default '',
    HName varchar(255) default '',
    HHelpCode varchar(255) default '',
    HShortNumber varchar(255) default '',
    HParentID int default 0,
    HLevel int default 0,
    HEndFlag bit default 0,
    HStopflag bit default 0,
    HRemark varchar(1000) default ''
)
GO

create table K3_Material_Extend (
    HItemID int default 0,
    HNumber varchar(255) default '',
    HhgNumber varchar(255) default '',
    HBigPackPrice decimal(18,6) default 0,
    HColorMidPackPrice decimal(18,6) default 0,
    HWhiteMidPackPrice decimal(18,6) default 0,
    HColorSmlPackPrice decimal(18,6) default 0,
    HWhiteSmlPackPrice decimal(18,6) default 0,
    HPaperCardPrice decimal(18,6) default 0,
    HPlasticBagPrice decimal(18,6) default 0,
    HPlasticCardPrice decimal(18,6) default 0,
    HPhaseFlag bit default 0,
    HBarCode varchar(255) default '',
    HProcID int default 0,
    HMaterID int default 0,
    HMaterNumber varchar(255) default '',
    HModel varchar(255) default '',
    HPriceDecimal int default 0,
    HQtyDecimal int default 0,
    HUnitID int default 0,
    HUnitName varchar(255) default '',
    HUnitNumber varchar(255) default '',
    HName varchar(255) default '',
    HHelpCode varchar(255) default '',
    HShortNumber varchar(255) default '',
    HParentID int default 0,
    HLevel int default 0,
    HEndFlag bit default 0,
    HStopflag bit default 0,
    HRemark varchar(1000) default ''
)
GO

create table K3_Mould_Extend (
    HItemID int default 0,
    HNumber varchar(255) default '',
    HBarCode varchar(255) default '',
    HPhaseFlag bit default 0,
    HhgNumber varchar(255) default '',
    HProcID int default 0,
    HDesignLife int default 0,
    HLeaveLife int default 0,
    HModel varchar(255) default '',
    HPicNo varchar(255) default '',
    HUseLife int default 0,
    HName varchar(255) default '',
    HHelpCode varchar(255) default '',
    HShortNumber varchar(255) default '',
    HParentID int default 0,
    HLevel int default 0,
    HEndFlag bit default 0,
    HStopflag bit default 0,
    HRemark varchar(1000) default ''
)
GO

create table K3_PrjGroupMain_Extend (
    HBQty decimal(18,6) default 0,
    HEQty decimal(18,6) default 0,
    HEntryID int default 0,
    HInterID int default 0,
    HPrjID int default 0,
    HPrjName varchar(255) default ''
)
GO

create table K3_PrjGroupSub_Extend (
    HInterID int default 0,
    HName varchar(255) default '',
    HRemark varchar(1000) default ''
)
GO

create table K3_Process_Extend (
    HItemID int default 0,
    HNumber varchar(255) default '',
    HBarCode varchar(255) default '',
    HName varchar(255) default '',
    HHelpCode varchar(255) default '',
    HShortNumber varchar(255) default '',
    HParentID int default 0,
    HLevel int default 0,
    HEndFlag bit default 0,
    HStopflag bit default 0,
    HRemark varchar(1000) default ''
)
GO

create table K3_SellStyle_Extend (
    HItemID int default 0,
    HNumber varchar(255) default '',
    HRemark varchar(1000) default '',
    HName varchar(255) default '',
    HHelpCode varchar(255) default '',
    HShortNumber varchar(255) default '',
    HParentID int default 0,
    HLevel int default 0,
    HEndFlag bit default 0,
    HStopflag bit default 0
)
GO

create table K3_SettleStyle_Extend (
    HItemID int default 0,
    HNumber varchar(255) default '',
    HRemark varchar(1000) default '',
    HName varchar(255) default '',
    HHelpCode varchar(255) default '',
    HShortNumber varchar(255) default '',
    HParentID int default 0,
    HLevel int default 0,
    HEndFlag bit default 0,
    HStopflag bit default 0
)
GO

create table K3_Source (
    HItemID int default 0,
    HNumber varchar(255) default '',
    HName varchar(255) default '',
    HBarCode varchar(255) default '',
    HHelpCode varchar(255) default '',
    HShortNumber varchar(255) default '',
    HParentID int default 0,
    HLevel int default 0,
    HEndFlag bit default 0,
    HStopflag bit default 0,
    HRemark varchar(1000) default ''
)
GO

create table K3_StockPlace_Extend (
    HItemID int default 0,
    HNumber varchar(255) default '',
    HBarCode varchar(255) default '',
    HSPGroupID int default 0,
    HRemark varchar(1000) default '',
    HName varchar(255) default '',
    HHelpCode varchar(255) default '',
    HShortNumber varchar(255) default '',
    HParentID int default 0,
    HLevel int default 0,
    HEndFlag bit default 0,
    HStopflag bit default 0
)
GO

create table K3_Supplier_Extend (
    HItemID int default 0,
    HNumber varchar(255) default '',
    HBarCode varchar(255) default '',
    HName varchar(255) default '',
    HHelpCode varchar(255) default '',
    HShortNumber varchar(255) default '',
    HParentID int default 0,
    HLevel int default 0,
    HEndFlag bit default 0,
    HStopflag bit default 0,
    HRemark varchar(1000) default ''
)
GO

create table K3_Unit_Extend (
    HItemID int default 0,
    HNumber varchar(255) default '',
    HhgNumber varchar(255) default '',
    HBarCode varchar(255) default '',
    HName varchar(255) default '',
    HHelpCode varchar(255) default '',
    HShortNumber varchar(255) default '',
    HParentID int default 0,
    HLevel int default 0,
    HEndFlag bit default 0,
    HStopflag bit default 0,
    HRemark varchar(1000) default ''
)
GO

create table K3_Warehouse_Extend (
    HItemID int default 0,
    HNumber varchar(255) default '',
    HhgNumber varchar(255) default '',
    HBarCode varchar(255) default '',
    HProcID int default 0,
    HName varchar(255) default '',
    HHelpCode varchar(255) default '',
    HShortNumber varchar(255) default '',
    HParentID int default 0,
    HLevel int default 0,
    HEndFlag bit default 0,
    HStopflag bit default 0,
    HRemark varchar(1000) default ''
)
GO

create table K3_WorkCenter (
    HItemID int default 0,
    HNumber varchar(255) default '',
    HName varchar(255) default '',
    HBarCode varchar(255) default '',
    HHelpCode varchar(255) default '',
    HShortNumber varchar(255) default '',
    HParentID int default 0,
    HLevel int default 0,
    HEndFlag bit default 0,
    HStopflag bit default 0,
    HRemark varchar(1000) default ''
)
GO

create table OF_ReceiveExpressPassWord (
    HItemID int identity(1,1) primary key,
    HUserName varchar(255) default '',
    HExpressPsd varchar(255) default '',
    HNumber varchar(255) default '',
    HName varchar(255) default '',
    HShortNumber varchar(255) default '',
    HHelpCode varchar(255) default '',
    HLevel int default 0,
    HParentID int default 0,
    HEndflag bit default 0,
    HStopflag bit default 0,
    HRemark varchar(1000) default ''
)
GO

create table Pay_PeriodInfoSet (
    HItemID int identity(1,1) primary key,
    HNumber varchar(255) default '',
    HName varchar(255) default '',
    HHelpCode varchar(255) default '',
    HShortNumber varchar(255) default '',
    HParentID int default 0,
    HLevel int default 0,
    HEndFlag bit default 0,
    HStopflag bit default 0,
    HRemark varchar(1000) default '',
    HRedBlueFlag bit default 0,
    HSourceBillType varchar(255) default '',
    HYear int default 0,
    HPeriod int default 0,
    HWorkTimes decimal(18,6) default 0,
    HOverWorkTimes decimal(18,6) default 0,
    HBasePay decimal(18,6) default 0,
    HSourceBillTypeName varchar(255) default '',
    HViewName varchar(255) default '',
    HReportTitle varchar(255) default '',
    HCondtion varchar(255) default '',
    HOrderSql varchar(1000) default '',
    HKeyCol varchar(255) default ''
)
GO

create table Xt_BillSourceSet (
    HItemID int identity(1,1) primary key,
    HNumber varchar(255) default '',
    HName varchar(255) default '',
    HStopflag bit default 0,
    HCondtion varchar(255) default '',
    HKeyCol varchar(255) default '',
    HOrderSql varchar(1000) default '',
    HRedBlueFlag bit default 0,
    HReportTitle varchar(255) default '',
    HSourceBillType varchar(255) default '',
    HSourceBillTypeName varchar(255) default '',
    HViewName varchar(255) default '',
    HHelpCode varchar(255) default '',
    HShortNumber varchar(255) default '',
    HParentID int default 0,
    HLevel int default 0,
    HEndFlag bit default 0,
    HRemark varchar(1000) default ''
)
GO

-- 单据内码与单据号的流水（每种单据类型一行，h_p_Xt_CreateBillID / h_p_Xt_CreateBillCode 用）
create table Xt_BillID (
    HBillType varchar(50) not null primary key,
    HBillID int default 0,
    HBillCode int default 0
)
GO

create table Xt_Log (
    HModule varchar(255) default '',
    HContent varchar(1000) default '',
    HUser varchar(255) default '',
    HDate datetime null
)
GO

create table Xt_MainMenuSet (
    HItemID int identity(1,1) primary key,
    HNumber varchar(255) default '',
    HName varchar(255) default '',
    HStopflag bit default 0,
    HSelFlag bit default 0,
    HShowFlag bit default 0,
    HHelpCode varchar(255) default '',
    HShortNumber varchar(255) default '',
    HParentID int default 0,
    HLevel int default 0,
    HEndFlag bit default 0,
    HRemark varchar(1000) default ''
)
GO

create table Xt_ModuleParameterMain (
    HInterID int default 0,
    HBillType varchar(255) default '',
    HUserID int default 0,
    HModuleName varchar(255) default '',
    HFreezeCol int default 0,
    HFontSize int default 0,
    HHeadHeight int default 0,
    HContextHeight int default 0,
    HSortFlag varchar(255) default '',
    HSelTotal varchar(255) default ''
)
GO

create table Xt_ModuleParameterSub (
    HInterID int default 0,
    HEntryID int default 0,
    HCellName varchar(255) default '',
    HHideFlag bit default 0,
    HDuiQi varchar(255) default '',
    HDecimal int default 0,
    HEditFlag varchar(255) default ''
)
GO

create table Xt_PrintBill (
    HItemID int identity(1,1) primary key,
    HPrintType varchar(255) default '',
    HPrintMan varchar(255) default '',
    HPrintDate varchar(255) default '',
    HCardID int default 0,
    HLevel int default 0,
    HNumber varchar(255) default '',
    HName varchar(255) default '',
    HHelpCode varchar(255) default '',
    HShortNumber varchar(255) default '',
    HParentID int default 0,
    HEndFlag bit default 0,
    HStopflag bit default 0,
    HRemark varchar(1000) default ''
)
GO

create table Xt_UserRelationSupplier (
    HItemID int identity(1,1) primary key,
    HChecker varchar(255) default '',
    HCheckDate varchar(255) default '',
    HStopflag int default 0,
    HMaterID int default 0,
    HProcID int default 0,
    HBeginDate datetime null,
    HEndDate datetime null,
    HCostFlag int default 0,
    HDeptID int default 0,
    HPrice decimal(18,6) default 0,
    HRemark varchar(1000) default '',
    HMaker varchar(255) default '',
    HMakeDate varchar(255) default '',
    HUserID int default 0,
    HSupID int default 0
)
GO
