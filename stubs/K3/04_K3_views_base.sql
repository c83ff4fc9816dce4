-- 金蝶 K3 数据库的替身（stand-in for Kingdee K3's database）：h_v_K3_… 等视图所读的 K3 基础资料表与单据表，
-- 只含这些视图用到的列（FDeleted = 禁用，FDetail = 明细）

-- 核算项目总表（物料组等分组：FItemClassID 4 = 物料，FDetail = 0 为组；另存 K3 班组 3001、模具 3002、设备 3003）
create table t_Item (
    FItemID int default 0,
    FItemClassID int default 0,
    FNumber varchar(255) default '',
    FName varchar(255) default '',
    FShortNumber varchar(255) default '',
    FParentID int default 0,
    FLevel int default 1,
    FDetail bit default 1,
    FDeleted bit default 0
)
GO

-- 物料
create table t_ICItem (
    FItemID int default 0,
    FNumber varchar(255) default '',
    FName varchar(255) default '',
    FModel varchar(255) default '',
    FHelpCode varchar(255) default '',
    FShortNumber varchar(255) default '',
    FParentID int default 0,
    FLevel int default 1,
    FAcctID int default 0,
    FChartNumber varchar(255) default '',
    FErpClsID int default 0,
    FUnitID int default 0,
    FUnitGroupID int default 0,
    FDefaultLoc int default 0,
    FQtyDecimal int default 0,
    FPriceDecimal int default 0,
    FDeleted bit default 0
)
GO

-- 部门
create table t_Department (
    FItemID int default 0,
    FNumber varchar(255) default '',
    FName varchar(255) default '',
    FShortNumber varchar(255) default '',
    FParentID int default 0,
    FDeleted bit default 0
)
GO

-- 职员
create table t_Emp (
    FItemID int default 0,
    FNumber varchar(255) default '',
    FName varchar(255) default '',
    FShortNumber varchar(255) default '',
    FDepartmentID int default 0,
    FDeleted bit default 0
)
GO

-- 仓库（FSPGroupID 为其仓位组）
create table t_Stock (
    FItemID int default 0,
    FNumber varchar(255) default '',
    FName varchar(255) default '',
    FShortNumber varchar(255) default '',
    FSPGroupID int default 0,
    FDeleted bit default 0
)
GO

-- 仓位
create table t_StockPlace (
    FSPID int default 0,
    FNumber varchar(255) default '',
    FName varchar(255) default '',
    FSPGroupID int default 0,
    FDeleted bit default 0
)
GO

-- 仓位组
create table t_StockPlaceGroup (
    FSPGroupID int default 0,
    FNumber varchar(255) default '',
    FName varchar(255) default '',
    FDeleted bit default 0
)
GO

-- 计量单位
create table t_MeasureUnit (
    FMeasureUnitID int default 0,
    FNumber varchar(255) default '',
    FName varchar(255) default '',
    FUnitGroupID int default 0,
    FDeleted bit default 0
)
GO

-- 计量单位组（FDefaultUnitID 为默认单位）
create table t_UnitGroup (
    FUnitGroupID int default 0,
    FNumber varchar(255) default '',
    FName varchar(255) default '',
    FDefaultUnitID int default 0,
    FDeleted bit default 0
)
GO

-- 供应商
create table t_Supplier (
    FItemID int default 0,
    FNumber varchar(255) default '',
    FName varchar(255) default '',
    FShortNumber varchar(255) default '',
    FDeleted bit default 0
)
GO

-- 客户
create table t_Organization (
    FItemID int default 0,
    FNumber varchar(255) default '',
    FName varchar(255) default '',
    FShortNumber varchar(255) default '',
    FDeleted bit default 0
)
GO

-- 币别
create table t_Currency (
    FCurrencyID int default 0,
    FNumber varchar(255) default '',
    FName varchar(255) default '',
    FDeleted bit default 0
)
GO

-- 辅助资料（FTypeID：24 物料属性，26 区域，61 工序，101 销售方式，102 物料分类，103 等量分类）
create table t_SubMessage (
    FInterID int default 0,
    FTypeID int default 0,
    FID varchar(255) default '',
    FName varchar(255) default '',
    FDeleted bit default 0
)
GO

-- 结算方式
create table t_Settle (
    FItemID int default 0,
    FNumber varchar(255) default '',
    FName varchar(255) default '',
    FDeleted bit default 0
)
GO

-- 辅助属性
create table t_AuxItem (
    FItemID int default 0,
    FNumber varchar(255) default '',
    FName varchar(255) default '',
    FDeleted bit default 0
)
GO

-- BOM 组
create table ICBOMGroup (
    FInterID int default 0,
    FNumber varchar(255) default '',
    FName varchar(255) default '',
    FParentID int default 0,
    FDeleted bit default 0
)
GO

-- 成本对象
create table cbCostObj (
    FItemID int default 0,
    FNumber varchar(255) default '',
    FName varchar(255) default '',
    FDeleted bit default 0
)
GO

-- 即时库存
create table ICInventory (
    FItemID int default 0,
    FStockID int default 0,
    FStockPlaceID int default 0,
    FBatchNo varchar(255) default '',
    FQty decimal(18,6) default 0
)
GO

-- 收料通知单（FTranType 72；FStatus 0 未审核，1 审核）
create table POInStock (
    FInterID int default 0,
    FTranType int default 72,
    FBillNo varchar(255) default '',
    FDate datetime null,
    FSupplyID int default 0,
    FDeptID int default 0,
    FEmpID int default 0,
    FStatus int default 0,
    FCheckerID int default 0
)
GO

create table POInStockEntry (
    FInterID int default 0,
    FEntryID int default 0,
    FItemID int default 0,
    FUnitID int default 0,
    FBatchNo varchar(255) default '',
    FAuxQty decimal(18,6) default 0,
    FAuxCommitQty decimal(18,6) default 0,
    FAuxPrice decimal(18,6) default 0,
    FAmount decimal(18,6) default 0,
    FStockID int default 0,
    FSourceBillNo varchar(255) default '',
    FSourceInterId int default 0,
    FSourceEntryID int default 0
)
GO

-- 发货通知单（FTranType 83）与退货通知单（FTranType 82）
create table SEOutStock (
    FInterID int default 0,
    FTranType int default 83,
    FBillNo varchar(255) default '',
    FDate datetime null,
    FCustID int default 0,
    FDeptID int default 0,
    FEmpID int default 0,
    FStatus int default 0,
    FCheckerID int default 0
)
GO

create table SEOutStockEntry (
    FInterID int default 0,
    FEntryID int default 0,
    FItemID int default 0,
    FUnitID int default 0,
    FBatchNo varchar(255) default '',
    FAuxQty decimal(18,6) default 0,
    FAuxCommitQty decimal(18,6) default 0,
    FAuxPrice decimal(18,6) default 0,
    FAmount decimal(18,6) default 0,
    FStockID int default 0,
    FOrderBillNo varchar(255) default '',
    FOrderInterID int default 0,
    FOrderEntryID int default 0
)
GO

-- 委外订单（FTranType 1007105）
create table ICSubContract (
    FInterID int default 0,
    FBillNo varchar(255) default '',
    FDate datetime null,
    FSupplyID int default 0,
    FDeptID int default 0,
    FStatus int default 0,
    FCheckerID int default 0
)
GO

create table ICSubContractEntry (
    FInterID int default 0,
    FEntryID int default 0,
    FItemID int default 0,
    FUnitID int default 0,
    FAuxQty decimal(18,6) default 0,
    FAuxStockQty decimal(18,6) default 0,
    FAuxPrice decimal(18,6) default 0,
    FAmount decimal(18,6) default 0,
    FFetchDate datetime null
)
GO
