-- 源单列表视图所依据、而本层没有数据访问类写入的单据表（由其他界面录入）

-- 采购申请单（1101）
create table Cg_PORequestBillMain (
    HInterID int default 0,
    HBillNo varchar(255) default '',
    HDate datetime null,
    HBillType varchar(255) default '',
    HBillStatus int default 0,
    HYear int default 0,
    HPeriod int default 0,
    HRemark varchar(1000) default '',
    HMaker varchar(255) default '',
    HMakeDate varchar(255) default '',
    HChecker varchar(255) default '',
    HCheckDate varchar(255) default '',
    HCloseMan varchar(255) default '',
    HCloseDate varchar(255) default '',
    HDeleteMan varchar(255) default '',
    HDeleteDate varchar(255) default '',
    HDeptID int default 0,
    HEmpID int default 0
)
GO

create table Cg_PORequestBillSub (
    HInterID int default 0,
    HEntryID int default 0,
    HMaterID int default 0,
    HUnitID int default 0,
    HQty decimal(18,6) default 0,
    HRelationQty decimal(18,6) default 0,
    HCloseMan varchar(255) default '',
    HRemark varchar(1000) default '',
    HSourceInterID int default 0,
    HSourceEntryID int default 0,
    HSourceBillType varchar(255) default '',
    HSourceBillNo varchar(255) default '',
    HNeedDate datetime null
)
GO

-- 销售订单（1401）
create table Xs_SeOrderBillMain (
    HInterID int default 0,
    HBillNo varchar(255) default '',
    HDate datetime null,
    HBillType varchar(255) default '',
    HBillStatus int default 0,
    HYear int default 0,
    HPeriod int default 0,
    HRemark varchar(1000) default '',
    HMaker varchar(255) default '',
    HMakeDate varchar(255) default '',
    HChecker varchar(255) default '',
    HCheckDate varchar(255) default '',
    HCloseMan varchar(255) default '',
    HCloseDate varchar(255) default '',
    HDeleteMan varchar(255) default '',
    HDeleteDate varchar(255) default '',
    HCusID int default 0,
    HDeptID int default 0,
    HEmpID int default 0
)
GO

create table Xs_SeOrderBillSub (
    HInterID int default 0,
    HEntryID int default 0,
    HMaterID int default 0,
    HUnitID int default 0,
    HQty decimal(18,6) default 0,
    HRelationQty decimal(18,6) default 0,
    HCloseMan varchar(255) default '',
    HRemark varchar(1000) default '',
    HSourceInterID int default 0,
    HSourceEntryID int default 0,
    HSourceBillType varchar(255) default '',
    HSourceBillNo varchar(255) default '',
    HPrice decimal(18,6) default 0,
    HMoney decimal(18,6) default 0,
    HDate datetime null
)
GO

-- 销售计划（1415）
create table Xs_SellPlanBillMain (
    HInterID int default 0,
    HBillNo varchar(255) default '',
    HDate datetime null,
    HBillType varchar(255) default '',
    HBillStatus int default 0,
    HYear int default 0,
    HPeriod int default 0,
    HRemark varchar(1000) default '',
    HMaker varchar(255) default '',
    HMakeDate varchar(255) default '',
    HChecker varchar(255) default '',
    HCheckDate varchar(255) default '',
    HCloseMan varchar(255) default '',
    HCloseDate varchar(255) default '',
    HDeleteMan varchar(255) default '',
    HDeleteDate varchar(255) default '',
    HCusID int default 0,
    HDeptID int default 0
)
GO

create table Xs_SellPlanBillSub (
    HInterID int default 0,
    HEntryID int default 0,
    HMaterID int default 0,
    HUnitID int default 0,
    HQty decimal(18,6) default 0,
    HRelationQty decimal(18,6) default 0,
    HCloseMan varchar(255) default '',
    HRemark varchar(1000) default '',
    HSourceInterID int default 0,
    HSourceEntryID int default 0,
    HSourceBillType varchar(255) default '',
    HSourceBillNo varchar(255) default '',
    HDate datetime null
)
GO


-- 生产派工单（3708）
create table Sc_ICMOSortBillMain (
    HInterID int default 0,
    HBillNo varchar(255) default '',
    HDate datetime null,
    HBillType varchar(255) default '',
    HBillStatus int default 0,
    HYear int default 0,
    HPeriod int default 0,
    HRemark varchar(1000) default '',
    HMaker varchar(255) default '',
    HMakeDate varchar(255) default '',
    HChecker varchar(255) default '',
    HCheckDate varchar(255) default '',
    HCloseMan varchar(255) default '',
    HCloseDate varchar(255) default '',
    HDeleteMan varchar(255) default '',
    HDeleteDate varchar(255) default '',
    HDeptID int default 0,
    HICMOInterID int default 0,
    HICMOBillNo varchar(255) default '',
    HMaterialStatus varchar(255) default '',
    HExecuteStatus varchar(255) default ''
)
GO

create table Sc_ICMOSortBillSub (
    HInterID int default 0,
    HEntryID int default 0,
    HMaterID int default 0,
    HUnitID int default 0,
    HQty decimal(18,6) default 0,
    HRelationQty decimal(18,6) default 0,
    HCloseMan varchar(255) default '',
    HRemark varchar(1000) default '',
    HSourceInterID int default 0,
    HSourceEntryID int default 0,
    HSourceBillType varchar(255) default '',
    HSourceBillNo varchar(255) default '',
    HSourceID int default 0,
    HGroupID int default 0
)
GO

-- 生产汇报单（3711）
create table Sc_ICMOReportBillMain (
    HInterID int default 0,
    HBillNo varchar(255) default '',
    HDate datetime null,
    HBillType varchar(255) default '',
    HBillStatus int default 0,
    HYear int default 0,
    HPeriod int default 0,
    HRemark varchar(1000) default '',
    HMaker varchar(255) default '',
    HMakeDate varchar(255) default '',
    HChecker varchar(255) default '',
    HCheckDate varchar(255) default '',
    HCloseMan varchar(255) default '',
    HCloseDate varchar(255) default '',
    HDeleteMan varchar(255) default '',
    HDeleteDate varchar(255) default '',
    HDeptID int default 0
)
GO

create table Sc_ICMOReportBillSub (
    HInterID int default 0,
    HEntryID int default 0,
    HMaterID int default 0,
    HUnitID int default 0,
    HQty decimal(18,6) default 0,
    HRelationQty decimal(18,6) default 0,
    HCloseMan varchar(255) default '',
    HRemark varchar(1000) default '',
    HSourceInterID int default 0,
    HSourceEntryID int default 0,
    HSourceBillType varchar(255) default '',
    HSourceBillNo varchar(255) default '',
    HICMOInterID int default 0,
    HICMOBillNo varchar(255) default ''
)
GO

-- 工序派工单（3712）
create table Sc_ProcessSendWorkMain (
    HInterID int default 0,
    HBillNo varchar(255) default '',
    HDate datetime null,
    HBillType varchar(255) default '',
    HBillStatus int default 0,
    HYear int default 0,
    HPeriod int default 0,
    HRemark varchar(1000) default '',
    HMaker varchar(255) default '',
    HMakeDate varchar(255) default '',
    HChecker varchar(255) default '',
    HCheckDate varchar(255) default '',
    HCloseMan varchar(255) default '',
    HCloseDate varchar(255) default '',
    HDeleteMan varchar(255) default '',
    HDeleteDate varchar(255) default ''
)
GO

create table Sc_ProcessSendWorkSub (
    HInterID int default 0,
    HEntryID int default 0,
    HMaterID int default 0,
    HUnitID int default 0,
    HQty decimal(18,6) default 0,
    HRelationQty decimal(18,6) default 0,
    HCloseMan varchar(255) default '',
    HRemark varchar(1000) default '',
    HSourceInterID int default 0,
    HSourceEntryID int default 0,
    HSourceBillType varchar(255) default '',
    HSourceBillNo varchar(255) default '',
    HDeptID int default 0,
    HProcID int default 0
)
GO

-- 工序派工单（3713）
create table Sc_ProcPlanSortBillMain (
    HInterID int default 0,
    HBillNo varchar(255) default '',
    HDate datetime null,
    HBillType varchar(255) default '',
    HBillStatus int default 0,
    HYear int default 0,
    HPeriod int default 0,
    HRemark varchar(1000) default '',
    HMaker varchar(255) default '',
    HMakeDate varchar(255) default '',
    HChecker varchar(255) default '',
    HCheckDate varchar(255) default '',
    HCloseMan varchar(255) default '',
    HCloseDate varchar(255) default '',
    HDeleteMan varchar(255) default '',
    HDeleteDate varchar(255) default ''
)
GO

create table Sc_ProcPlanSortBillSub (
    HInterID int default 0,
    HEntryID int default 0,
    HMaterID int default 0,
    HUnitID int default 0,
    HQty decimal(18,6) default 0,
    HRelationQty decimal(18,6) default 0,
    HCloseMan varchar(255) default '',
    HRemark varchar(1000) default '',
    HSourceInterID int default 0,
    HSourceEntryID int default 0,
    HSourceBillType varchar(255) default '',
    HSourceBillNo varchar(255) default '',
    HDeptID int default 0,
    HProcID int default 0
)
GO

-- 工序汇报单（3714）
create table Sc_ProcessReportMain (
    HInterID int default 0,
    HBillNo varchar(255) default '',
    HDate datetime null,
    HBillType varchar(255) default '',
    HBillStatus int default 0,
    HYear int default 0,
    HPeriod int default 0,
    HRemark varchar(1000) default '',
    HMaker varchar(255) default '',
    HMakeDate varchar(255) default '',
    HChecker varchar(255) default '',
    HCheckDate varchar(255) default '',
    HCloseMan varchar(255) default '',
    HCloseDate varchar(255) default '',
    HDeleteMan varchar(255) default '',
    HDeleteDate varchar(255) default ''
)
GO

create table Sc_ProcessReportSub (
    HInterID int default 0,
    HEntryID int default 0,
    HMaterID int default 0,
    HUnitID int default 0,
    HQty decimal(18,6) default 0,
    HRelationQty decimal(18,6) default 0,
    HCloseMan varchar(255) default '',
    HRemark varchar(1000) default '',
    HSourceInterID int default 0,
    HSourceEntryID int default 0,
    HSourceBillType varchar(255) default '',
    HSourceBillNo varchar(255) default '',
    HDeptID int default 0,
    HProcID int default 0
)
GO

-- 模具设计申请单（3811）
create table Sc_MouldDesignRequestBillMain (
    HInterID int default 0,
    HBillNo varchar(255) default '',
    HDate datetime null,
    HBillType varchar(255) default '',
    HBillStatus int default 0,
    HYear int default 0,
    HPeriod int default 0,
    HRemark varchar(1000) default '',
    HMaker varchar(255) default '',
    HMakeDate varchar(255) default '',
    HChecker varchar(255) default '',
    HCheckDate varchar(255) default '',
    HCloseMan varchar(255) default '',
    HCloseDate varchar(255) default '',
    HDeleteMan varchar(255) default '',
    HDeleteDate varchar(255) default '',
    HDeptID int default 0
)
GO

create table Sc_MouldDesignRequestBillSub (
    HInterID int default 0,
    HEntryID int default 0,
    HMaterID int default 0,
    HUnitID int default 0,
    HQty decimal(18,6) default 0,
    HRelationQty decimal(18,6) default 0,
    HCloseMan varchar(255) default '',
    HRemark varchar(1000) default '',
    HSourceInterID int default 0,
    HSourceEntryID int default 0,
    HSourceBillType varchar(255) default '',
    HSourceBillNo varchar(255) default ''
)
GO

-- 模具设计计划单（3810）
create table Sc_MouldDesignPlanBillMain (
    HInterID int default 0,
    HBillNo varchar(255) default '',
    HDate datetime null,
    HBillType varchar(255) default '',
    HBillStatus int default 0,
    HYear int default 0,
    HPeriod int default 0,
    HRemark varchar(1000) default '',
    HMaker varchar(255) default '',
    HMakeDate varchar(255) default '',
    HChecker varchar(255) default '',
    HCheckDate varchar(255) default '',
    HCloseMan varchar(255) default '',
    HCloseDate varchar(255) default '',
    HDeleteMan varchar(255) default '',
    HDeleteDate varchar(255) default '',
    HDeptID int default 0
)
GO

create table Sc_MouldDesignPlanBillSub (
    HInterID int default 0,
    HEntryID int default 0,
    HMaterID int default 0,
    HUnitID int default 0,
    HQty decimal(18,6) default 0,
    HRelationQty decimal(18,6) default 0,
    HCloseMan varchar(255) default '',
    HRemark varchar(1000) default '',
    HSourceInterID int default 0,
    HSourceEntryID int default 0,
    HSourceBillType varchar(255) default '',
    HSourceBillNo varchar(255) default ''
)
GO

-- 客户投诉单（3030，明细表 Crm_CusAppealBillSub 已有）
create table Crm_CusAppealBillMain (
    HInterID int default 0,
    HBillNo varchar(255) default '',
    HDate datetime null,
    HBillType varchar(255) default '',
    HBillStatus int default 0,
    HYear int default 0,
    HPeriod int default 0,
    HRemark varchar(1000) default '',
    HMaker varchar(255) default '',
    HMakeDate varchar(255) default '',
    HChecker varchar(255) default '',
    HCheckDate varchar(255) default '',
    HCloseMan varchar(255) default '',
    HCloseDate varchar(255) default '',
    HDeleteMan varchar(255) default '',
    HDeleteDate varchar(255) default '',
    HCusID int default 0
)
GO

