-- 基础资料帮助视图：本系统的 Gy_… 资料、接口（IF，取 K3 的资料）、A3 资料（本系统的 A3_…_Extend 表），
-- 以及按物料、条码等读取的视图

-- ===== 本系统基础资料 =====

-- 物料（前七列的次序为帮助列表按列序读取的：内码、代码、名称、规格、单位代码、单位、单位内码）
create view h_v_Gy_Material
as
select m.HItemID, m.HNumber, m.HName, m.HModel, u.HNumber HUnitNumber, u.HName HUnitName, m.HUnitID, m.HHelpCode,
    m.HShortNumber, m.HParentID, m.HLevel, m.HEndFlag, m.HStopflag, m.HRemark, m.HMaterClsID, m.HMaterTypeID, m.HUnitGroupID, m.HWhID,
    m.HRoutingID, m.HBomID, m.HSecUnitID, m.HSecUnitRate, m.HHighStock, m.HLowStock, m.HSafeStock, m.HOrderPrice, m.HSalePrice,
    m.HKeepDays, m.HPlanPrice, m.HstdPrice, m.HQtyMin, m.HQtyMax, m.HVersion, m.HEngName, m.HEngModel, m.HPropertyTypeID,
    m.HSPGroupID, m.HSPID, m.HSubjoin, m.HSubjoin2, m.HColor, m.HErpclsID, m.HPicNo
from Gy_Material m
left join Gy_Unit u on m.HUnitID = u.HItemID
GO

-- 模具
create view h_v_Gy_Mould
as
select HItemID, HNumber, HName, HHelpCode, HShortNumber, HParentID, HLevel, HEndflag, HStopflag, HRemark, HBarCode, HhgNumber,
    HPhaseFlag, HProcID, HDesignLife, HUseLife, HLeaveLife, HWHID, HSPID
from Gy_Mould
GO

-- 班次
create view h_v_Gy_WorkShift
as
select HInterID HItemID, HNumber, HName, HNote, HDeptID, HWorkTimes, HStopflag, HRemark
from Gy_WorkShift
GO

-- 条码档案（含物料、单位、供应商、班组名称）
create view h_v_Gy_BarCodeBill
as
select b.HItemID, b.HBarCode, b.HBarCodeType, b.HBatchNo, b.HMaterID, i.HNumber HMaterNumber, i.HName HMaterName,
    i.HModel HMaterModel, b.HUnitID, u.HName HUnitName, b.HQty, b.HSupID, p.HName HSupName, b.HGroupID, g.HName HGroupName,
    b.HSourceBillNo, b.HSourceBillType, b.HSourceInterID, b.HSourceEntryID, b.HPrintQty, b.HStopflag, b.HRemark
from Gy_BarCodeBill b
left join Gy_Material i on b.HMaterID = i.HItemID
left join Gy_Unit u on b.HUnitID = u.HItemID
left join Gy_Supplier p on b.HSupID = p.HItemID
left join Gy_Group g on b.HGroupID = g.HItemID
GO

-- 供应商网上登录用户
create view h_v_Gy_Supplier_UserList
as
select HItemID hcusid, HNumber hcusnumber, HName hcusname, HStopflag, HUserID FuserID, HPassWord hpassword, HRemark
from h_b_Gy_Supplier_Extend
GO

-- 物料的生产资源：物料工艺路线各工序的工作中心下的资源（HSourceID 为资源内码）
create view h_v_Sc_GetSource
as
select s.*, s.HItemID HSourceID, r.HMaterID, rs.HProcNo
from Gy_RoutingBillMain r
inner join Gy_RoutingBillSub rs on r.HInterID = rs.HInterID
inner join Gy_Source s on rs.HCenterID = s.HCenterID
GO

-- 生产资源（含所属工作中心）
create view h_v_Sc_GetSource2
as
select s.*, c.HNumber HCenterNumber, c.HName HCenterName
from Gy_Source s
left join Gy_WorkCenter c on s.HCenterID = c.HItemID
GO

-- 称重扫描临时记录（含物料名称）
create view h_v_KF_PonderationBillMain_Temp
as
select t.*, i.HNumber HMaterNumber, i.HName HMaterName, i.HModel HMaterModel
from KF_PonderationBillMain_Temp t
left join Gy_Material i on t.HMaterID = i.HItemID
GO

-- 扫描记录的客户：源单为 K3 发货通知单
create view h_v_K3_GetCusAndBarCodeList
as
select t.HInterID, t.HBillType, t.HBarCode, t.HMaterID, t.HQty, t.HSourceInterID, t.HSourceEntryID, t.HSourceBillNo,
    o.FCustID HCusID, c.FNumber 客户代码, c.FName 客户
from KF_PonderationBillMain_Temp t
left join SEOutStock o on t.HSourceInterID = o.FInterID
left join t_Organization c on o.FCustID = c.FItemID
GO

-- 消费部门
create view h_v_xf_Department
as
select HItemID, HNumber, HName, HStopflag
from Gy_Department
GO

-- ===== 接口资料（取 K3 的资料；模具仓位为本系统的） =====

create view h_v_IF_Material
as
select * from h_v_K3_Material
GO

create view h_v_IF_Emp
as
select * from h_v_K3_Employee
GO

create view h_v_IF_Customer
as
select * from h_v_K3_Customer
GO

create view h_v_IF_Department
as
select * from h_v_K3_Department
GO

create view h_v_IF_Unit
as
select * from h_v_K3_Unit
GO

create view h_v_IF_Warehouse
as
select * from h_v_K3_Warehouse
GO

create view h_v_IF_StockPlace
as
select * from h_v_K3_StockPlace
GO

create view h_v_IF_StockPlaceGroup
as
select * from h_v_K3_StockPlaceGroup
GO

create view h_v_IF_Process
as
select * from h_v_K3_Process
GO

create view h_v_IF_Group
as
select * from h_v_K3_Group
GO

create view h_v_IF_Source
as
select * from h_v_K3_Source
GO

create view h_v_IF_Area
as
select * from h_v_K3_Region
GO

create view h_v_IF_MouldStock
as
select HItemID, HNumber, HName, HAddress, HStopflag, HRemark
from Gy_MouldStock
GO

-- ===== A3 资料（本系统的 A3_…_Extend 表） =====

create view h_v_A3_Currency
as
select HItemID, HNumber, HName, HStopflag, HRemark
from A3_Currency_Extend
GO

create view h_v_A3_Customer
as
select HItemID, HNumber, HName, HBarCode, HStopflag, HRemark
from A3_Customer_Extend
GO

create view h_v_A3_Employee
as
select HItemID, HNumber, HName, HBarCode, HStopflag, HRemark
from A3_Employee_Extend
GO

create view h_v_A3_Material
as
select HItemID, HNumber, HName, HModel, HBarCode, HStopflag, HRemark
from A3_Material_Extend
GO

create view h_v_A3_Supplier
as
select HItemID, HNumber, HName, HBarCode, HStopflag, HRemark
from A3_Supplier_Extend
GO

create view h_v_A3_WareHouse
as
select HItemID, HNumber, HName, HBarCode, HStopflag, HRemark
from A3_WareHouse_Extend
GO
