-- K3 基础资料帮助视图与 K3 单据源单列表：读 K3 的表（stubs/K3），本系统的扩展信息取自 K3_…_Extend 表
-- （测试时 K3 的表与本系统的表同在一库；实际部署时这些视图读 K3 表处需加 K3 库名前缀）

-- 物料（前七列的次序为帮助列表按列序读取的：内码、代码、名称、规格、单位代码、单位、单位内码）
create view h_v_K3_Material
as
select i.FItemID HItemID, i.FNumber HNumber, i.FName HName, i.FModel HModel, u.FNumber HUnitNumber, u.FName HUnitName,
    i.FUnitID HUnitID, i.FHelpCode HHelpCode, i.FShortNumber HShortNumber, i.FParentID HParentID, i.FLevel HLevel, 1 HEndFlag,
    i.FDeleted HStopflag, i.FChartNumber HPicNo, i.FErpClsID HErpClsID, i.FAcctID HAcctID, i.FUnitGroupID HUnitGroupID,
    i.FQtyDecimal HQtyDecimal, i.FPriceDecimal HPriceDecimal,
    isnull(e.HRemark, '') HRemark, isnull(e.HhgNumber, '') HhgNumber, isnull(e.HBarCode, '') HBarCode,
    isnull(e.HPhaseFlag, 0) HPhaseFlag, isnull(e.HProcID, 0) HProcID,
    isnull(e.HBigPackPrice, 0) HBigPackPrice, isnull(e.HColorMidPackPrice, 0) HColorMidPackPrice,
    isnull(e.HWhiteMidPackPrice, 0) HWhiteMidPackPrice, isnull(e.HColorSmlPackPrice, 0) HColorSmlPackPrice,
    isnull(e.HWhiteSmlPackPrice, 0) HWhiteSmlPackPrice, isnull(e.HPaperCardPrice, 0) HPaperCardPrice,
    isnull(e.HPlasticBagPrice, 0) HPlasticBagPrice, isnull(e.HPlasticCardPrice, 0) HPlasticCardPrice
from t_ICItem i
left join t_MeasureUnit u on i.FUnitID = u.FMeasureUnitID
left join K3_Material_Extend e on i.FItemID = e.HItemID
GO

-- 物料组（末级组：没有下级组）
create view h_v_K3_MaterGroup
as
select g.FItemID HItemID, g.FNumber HNumber, g.FName HName, g.FShortNumber HShortNumber, g.FParentID HParentID, g.FLevel HLevel,
    case when exists (select 1 from t_Item c where c.FItemClassID = 4 and c.FDetail = 0 and c.FParentID = g.FItemID) then 0 else 1 end HEndFlag,
    g.FDeleted HStopflag, '' HRemark, '' HhgNumber, '' HBarCode
from t_Item g
where g.FItemClassID = 4 and g.FDetail = 0
GO

-- 物料分类
create view h_v_K3_MaterType
as
select FInterID HItemID, FID HNumber, FName HName, FDeleted HStopflag
from t_SubMessage
where FTypeID = 102
GO

-- 物料属性
create view h_v_K3_ErpCls
as
select FInterID HItemID, FID HNumber, FName HName, FDeleted HStopflag, '' HRemark, '' HhgNumber, '' HBarCode
from t_SubMessage
where FTypeID = 24
GO

-- 区域
create view h_v_K3_Region
as
select FInterID HItemID, FID HNumber, FName HName, FDeleted HStopflag
from t_SubMessage
where FTypeID = 26
GO

-- 等量分类
create view h_v_K3_StockPlaceWeight
as
select FInterID HItemID, FID HNumber, FName HName, FDeleted HStopflag
from t_SubMessage
where FTypeID = 103
GO

-- 工序
create view h_v_K3_Process
as
select p.FInterID HItemID, p.FID HNumber, p.FName HName, p.FDeleted HStopflag, 1 HEndFlag,
    isnull(e.HBarCode, '') HBarCode, isnull(e.HRemark, '') HRemark
from t_SubMessage p
left join K3_Process_Extend e on p.FInterID = e.HItemID
where p.FTypeID = 61
GO

-- 销售方式
create view h_v_K3_SellStyle
as
select s.FInterID HItemID, s.FID HNumber, s.FName HName, s.FDeleted HStopflag, isnull(e.HRemark, '') HRemark
from t_SubMessage s
left join K3_SellStyle_Extend e on s.FInterID = e.HItemID
where s.FTypeID = 101
GO

-- 结算方式
create view h_v_K3_SettleStyle
as
select s.FItemID HItemID, s.FNumber HNumber, s.FName HName, s.FDeleted HStopflag, isnull(e.HRemark, '') HRemark
from t_Settle s
left join K3_SettleStyle_Extend e on s.FItemID = e.HItemID
GO

-- 辅助属性
create view h_v_K3_Property
as
select FItemID HItemID, FNumber HNumber, FName HName, FDeleted HStopflag
from t_AuxItem
GO

-- 部门（K3 部门没有扩展表：车间级别、工序、备注为空）
create view h_v_K3_Department
as
select FItemID HItemID, FNumber HNumber, FName HName, FShortNumber HShortNumber, FParentID HParentID, 1 HEndFlag,
    FDeleted HStopflag, '' HWorkShopLev, 0 HProcID, '' HRemark
from t_Department
GO

-- 职员（帮助列表）
create view h_v_K3_Emp
as
select FItemID HItemID, FNumber HNumber, FName HName, FShortNumber HShortNumber, FDepartmentID HDeptID, 1 HEndFlag, FDeleted HStopflag
from t_Emp
GO

-- 职员（含本系统的人事扩展信息）
create view h_v_K3_Employee
as
select p.FItemID HItemID, p.FNumber HNumber, p.FName HName, p.FShortNumber HShortNumber, 1 HLevel, 0 HParentID, 1 HEndFlag,
    p.FDeleted HStopflag, p.FDepartmentID HDeptID,
    e.HEmpRate, e.HPostID, e.HEmpType, e.HBasePay, e.HExamRate, e.HInsurance, e.HMedicare, e.HOtherDeduct3, e.HDrydock,
    e.HNoBrushFlag, e.HShiftFlag, isnull(e.HRemark, '') HRemark, e.HOverType, e.HStopwagesFlag, e.HBirthday, e.HInsuranceDate,
    e.HContractBDate, e.HContractEDate, e.HJobCardEDate, e.HCheckCardEDate, e.HHealthCardEDate, e.HDormID, e.HContractYear,
    e.HInsuranceStatus, e.HSignStatus, e.HPayType, e.HWorkType, e.HDimissionReason, e.HMarr, e.HNowAdd, e.HHomeAdd,
    e.HOldCompany, e.HInsuranceNo, e.HJobCardNo, e.HArchivesNo, e.HInComDate, e.HDimissionDate, e.HLinkPhone, e.HSex,
    e.HIDCard, e.HMobilePhone, e.HFax, e.HPostalCode, e.HBank, e.HBankAccount, e.HGroupID, e.HCTPrjID, e.HWorkTypeID
from t_Emp p
left join K3_Employee_Extend e on p.FItemID = e.HItemID
GO

-- 客户
create view h_v_K3_Customer
as
select c.FItemID HItemID, c.FNumber HNumber, c.FName HName, c.FShortNumber HShortNumber, 1 HEndFlag, c.FDeleted HStopflag,
    isnull(e.HBarCode, '') HBarCode, isnull(e.HRemark, '') HRemark
from t_Organization c
left join K3_Customer_Extend e on c.FItemID = e.HItemID
GO

-- 供应商
create view h_v_K3_Supplier
as
select s.FItemID HItemID, s.FNumber HNumber, s.FName HName, s.FShortNumber HShortNumber, 1 HEndFlag, s.FDeleted HStopflag,
    isnull(e.HBarCode, '') HBarCode, isnull(e.HRemark, '') HRemark
from t_Supplier s
left join K3_Supplier_Extend e on s.FItemID = e.HItemID
GO

-- 币别
create view h_v_K3_Currency
as
select c.FCurrencyID HItemID, c.FNumber HNumber, c.FName HName, c.FDeleted HStopflag,
    isnull(e.HhgNumber, '') HhgNumber, isnull(e.HRemark, '') HRemark
from t_Currency c
left join K3_Currency_Extend e on c.FCurrencyID = e.HItemID
GO

-- 计量单位（FUnitGroupID 供按单位组筛选）
create view h_v_K3_Unit
as
select u.FMeasureUnitID HItemID, u.FNumber HNumber, u.FName HName, u.FUnitGroupID, u.FDeleted HStopflag,
    isnull(e.HhgNumber, '') HhgNumber, isnull(e.HBarCode, '') HBarCode, isnull(e.HRemark, '') HRemark
from t_MeasureUnit u
left join K3_Unit_Extend e on u.FMeasureUnitID = e.HItemID
GO

-- 计量单位组（HUnitID、HUnitName 为默认单位）
create view h_v_K3_UnitGroup
as
select g.FUnitGroupID HItemID, g.FNumber HNumber, g.FName HName, g.FDeleted HStopflag, '' HRemark, '' HhgNumber, '' HBarCode,
    g.FDefaultUnitID HUnitID, isnull(u.FName, '') HUnitName
from t_UnitGroup g
left join t_MeasureUnit u on g.FDefaultUnitID = u.FMeasureUnitID
GO

-- 仓库
create view h_v_K3_Warehouse
as
select s.FItemID HItemID, s.FNumber HNumber, s.FName HName, s.FShortNumber HShortNumber, 1 HEndFlag, s.FDeleted HStopflag,
    s.FSPGroupID HSPGroupID, isnull(e.HProcID, 0) HProcID, isnull(e.HhgNumber, '') HhgNumber,
    isnull(e.HBarCode, '') HBarCode, isnull(e.HRemark, '') HRemark
from t_Stock s
left join K3_Warehouse_Extend e on s.FItemID = e.HItemID
GO

-- 仓位
create view h_v_K3_StockPlace
as
select p.FSPID HItemID, p.FNumber HNumber, p.FName HName, p.FDeleted HStopflag, p.FSPGroupID HSPGroupID,
    isnull(e.HBarCode, '') HBarCode, isnull(e.HRemark, '') HRemark
from t_StockPlace p
left join K3_StockPlace_Extend e on p.FSPID = e.HItemID
GO

-- 仓库下的仓位（按 HWhID 筛选）
create view h_v_K3_StockPlaceByWH
as
select p.FSPID HItemID, p.FNumber HNumber, p.FName HName, p.FDeleted HStopflag, p.FSPGroupID HSPGroupID, s.FItemID HWhID
from t_Stock s
inner join t_StockPlace p on s.FSPGroupID = p.FSPGroupID
GO

-- 物料默认仓库下的仓位（按 HMaterID 筛选）
create view h_v_K3_StockPlaceByMater
as
select p.FSPID HItemID, p.FNumber HNumber, p.FName HName, p.FDeleted HStopflag, p.FSPGroupID HSPGroupID,
    i.FItemID HMaterID, s.FItemID HWhID
from t_ICItem i
inner join t_Stock s on i.FDefaultLoc = s.FItemID
inner join t_StockPlace p on s.FSPGroupID = p.FSPGroupID
GO

-- 仓位组
create view h_v_K3_StockPlaceGroup
as
select FSPGroupID HItemID, FNumber HNumber, FName HName, FDeleted HStopflag
from t_StockPlaceGroup
GO

-- BOM 组
create view h_v_K3_ICBOMGroup
as
select FInterID HItemID, FNumber HNumber, FName HName, FParentID HParentID, FDeleted HStopflag
from ICBOMGroup
GO

-- 成本对象
create view h_v_K3_cbCostObj
as
select FItemID HItemID, FNumber HNumber, FName HName, FDeleted HStopflag
from cbCostObj
GO

-- K3 用户
create view h_v_K3_User
as
select FUserID HItemID, FName HNumber, FName HName
from t_User
GO

-- 班组
create view h_v_K3_Group
as
select g.FItemID HItemID, g.FNumber HNumber, g.FName HName, g.FDeleted HStopflag,
    isnull(e.HBarCode, '') HBarCode, isnull(e.HRemark, '') HRemark
from t_Item g
left join K3_Group_Extend e on g.FItemID = e.HItemID
where g.FItemClassID = 3001
GO

-- 模具
create view h_v_K3_Mould
as
select m.FItemID HItemID, m.FNumber HNumber, m.FName HName, m.FDeleted HStopflag,
    isnull(e.HModel, '') HModel, isnull(e.HPicNo, '') HPicNo, isnull(e.HDesignLife, 0) HDesignLife,
    isnull(e.HUseLife, 0) HUseLife, isnull(e.HLeaveLife, 0) HLeaveLife, isnull(e.HhgNumber, '') HhgNumber,
    isnull(e.HPhaseFlag, 0) HPhaseFlag, isnull(e.HBarCode, '') HBarCode, isnull(e.HProcID, 0) HProcID,
    isnull(e.HRemark, '') HRemark
from t_Item m
left join K3_Mould_Extend e on m.FItemID = e.HItemID
where m.FItemClassID = 3002
GO

-- 设备
create view h_v_K3_EquipFile
as
select q.FItemID HItemID, q.FNumber HNumber, q.FName HName, q.FDeleted HStopflag,
    isnull(e.HBarCode, '') HBarCode, isnull(e.HRemark, '') HRemark
from t_Item q
left join K3_EquipFile_Extend e on q.FItemID = e.HItemID
where q.FItemClassID = 3003
GO

-- K3 生产资源（本系统的 K3_Source）
create view h_v_K3_Source
as
select HItemID, HNumber, HName, HBarCode, HHelpCode, HShortNumber, HParentID, HLevel, HEndFlag, HStopflag, HRemark
from K3_Source
GO

-- K3 工作中心（本系统的 K3_WorkCenter）
create view h_v_K3_WorkCenter
as
select HItemID, HNumber, HName, HBarCode, HHelpCode, HShortNumber, HParentID, HLevel, HEndFlag, HStopflag, HRemark
from K3_WorkCenter
GO

-- 方案组（表头 K3_PrjGroupSub_Extend，表体 K3_PrjGroupMain_Extend）
create view h_v_K3_PrjGroup_ExtendList
as
select m.HInterID HMainID, m.HName 方案组, m.HRemark 备注, s.HEntryID HSubID, s.HBQty 起始数量, s.HEQty 截至数量,
    s.HPrjID 方案编号, s.HPrjName 计算方式
from K3_PrjGroupSub_Extend m
left join K3_PrjGroupMain_Extend s on m.HInterID = s.HInterID
GO

-- 即时库存
create view h_v_KF_ICInventoryList
as
select v.FItemID HMaterID, i.FNumber 物料代码, i.FName 物料名称, i.FModel 规格型号,
    v.FStockID HWHID, s.FName 仓库, v.FStockPlaceID HSPID, v.FBatchNo 批次, v.FQty 即时库存
from ICInventory v
left join t_ICItem i on v.FItemID = i.FItemID
left join t_Stock s on v.FStockID = s.FItemID
GO

-- ===== K3 单据源单列表 =====

-- 采购订单（71）
create view h_v_K3_POOrderBillList
as
select o.FInterID hmainid, e.FEntryID hsubid, o.FBillNo 单据号, o.Fdate 日期, o.FTranType HTranType,
    o.FSupplyID HSupID, s.FNumber 供应商代码, s.FName 供应商, e.FItemID HMaterID, i.FNumber 物料代码, i.FName 物料名称,
    i.FModel 规格型号, e.FUnitID HUnitID, u.FName 单位, e.Fauxqty 数量, e.Fauxprice 单价, e.Famount 金额, e.Fdate 交货日期
from POOrder o
inner join POOrderEntry e on o.FInterID = e.FInterID
left join t_Supplier s on o.FSupplyID = s.FItemID
left join t_ICItem i on e.FItemID = i.FItemID
left join t_MeasureUnit u on e.FUnitID = u.FMeasureUnitID
GO

-- 收料通知单（72）
create view h_v_K3_POInStockBillList_Lite
as
select o.FInterID hmainid, e.FEntryID hsubid, o.FBillNo 单据号, o.FDate 日期, o.FTranType HTranType,
    o.FSupplyID HSupID, s.FNumber 供应商代码, s.FName 供应商, e.FItemID HMaterID, i.FNumber 物料代码, i.FName 物料名称,
    i.FModel 规格型号, e.FUnitID HUnitID, u.FName 单位, e.FBatchNo 批次, e.FAuxQty 数量, e.FAuxCommitQty 关联数量,
    e.FAuxPrice 单价, e.FAmount 金额
from POInStock o
inner join POInStockEntry e on o.FInterID = e.FInterID
left join t_Supplier s on o.FSupplyID = s.FItemID
left join t_ICItem i on e.FItemID = i.FItemID
left join t_MeasureUnit u on e.FUnitID = u.FMeasureUnitID
GO

-- 收料通知单（作源单）
create view h_v_Cg_POInStockBillList_Source
as
select * from h_v_K3_POInStockBillList_Lite
GO

-- 收料通知单（作检验申请的源单）
create view h_v_K3_PoinStockList_Source
as
select * from h_v_K3_POInStockBillList_Lite
GO

-- 销售订单（81）
create view h_v_Xs_SeOrderBillList_K3
as
select o.FInterID hmainid, e.FEntryID hsubid, o.FBillNo 单据号, o.Fdate 日期, o.FTranType HTranType,
    o.FCustID HCusID, c.FNumber 客户代码, c.FName 客户, e.FItemID HMaterID, i.FNumber 物料代码, i.FName 物料名称,
    i.FModel 规格型号, e.FUnitID HUnitID, u.FName 单位, e.Fauxqty 数量, e.Fauxprice 单价, e.Famount 金额, e.FDate 交货日期
from SEOrder o
inner join SEOrderEntry e on o.FInterID = e.FInterID
left join t_Organization c on o.FCustID = c.FItemID
left join t_ICItem i on e.FItemID = i.FItemID
left join t_MeasureUnit u on e.FUnitID = u.FMeasureUnitID
GO

-- 发货通知单（83）
create view h_v_Xs_SeOutStockBillList_K3
as
select o.FInterID hmainid, e.FEntryID hsubid, o.FBillNo 单据号, o.FDate 日期, o.FTranType HTranType,
    o.FCustID HCusID, c.FNumber 客户代码, c.FName 客户, e.FItemID HMaterID, i.FNumber 物料代码, i.FName 物料名称,
    i.FModel 规格型号, e.FUnitID HUnitID, u.FName 单位, e.FBatchNo 批次, e.FAuxQty 数量, e.FAuxCommitQty 关联数量,
    e.FAuxPrice 单价, e.FAmount 金额, e.FOrderBillNo 订单号
from SEOutStock o
inner join SEOutStockEntry e on o.FInterID = e.FInterID
left join t_Organization c on o.FCustID = c.FItemID
left join t_ICItem i on e.FItemID = i.FItemID
left join t_MeasureUnit u on e.FUnitID = u.FMeasureUnitID
where o.FTranType = 83
GO

-- 退货通知单（82）
create view h_v_Xs_SeOutStockBackBillList_K3
as
select o.FInterID hmainid, e.FEntryID hsubid, o.FBillNo 单据号, o.FDate 日期, o.FTranType HTranType,
    o.FCustID HCusID, c.FNumber 客户代码, c.FName 客户, e.FItemID HMaterID, i.FNumber 物料代码, i.FName 物料名称,
    i.FModel 规格型号, e.FUnitID HUnitID, u.FName 单位, e.FBatchNo 批次, e.FAuxQty 数量, e.FAuxCommitQty 关联数量,
    e.FAuxPrice 单价, e.FAmount 金额, e.FOrderBillNo 订单号
from SEOutStock o
inner join SEOutStockEntry e on o.FInterID = e.FInterID
left join t_Organization c on o.FCustID = c.FItemID
left join t_ICItem i on e.FItemID = i.FItemID
left join t_MeasureUnit u on e.FUnitID = u.FMeasureUnitID
where o.FTranType = 82
GO

-- 发货通知单（精简）
create view h_v_K3_SeOutStockBillList_Lite
as
select * from h_v_Xs_SeOutStockBillList_K3
GO

-- 委外订单
create view h_v_K3_WWOrderBillList_Lite
as
select o.FInterID hmainid, e.FEntryID hsubid, o.FBillNo 单据号, o.FDate 日期, o.FSupplyID HSupID, s.FNumber 供应商代码,
    s.FName 供应商, e.FItemID HMaterID, i.FNumber 物料代码, i.FName 物料名称, i.FModel 规格型号, e.FUnitID HUnitID,
    u.FName 单位, e.FAuxQty 数量, e.FAuxStockQty 入库数量, e.FAuxPrice 单价, e.FAmount 金额, e.FFetchDate 交货日期
from ICSubContract o
inner join ICSubContractEntry e on o.FInterID = e.FInterID
left join t_Supplier s on o.FSupplyID = s.FItemID
left join t_ICItem i on e.FItemID = i.FItemID
left join t_MeasureUnit u on e.FUnitID = u.FMeasureUnitID
GO

-- 生产任务单（85；入库数量为该任务单的产品入库数，状态按 FStatus：0 计划、5 确认、1 下达、3 结案）
create view h_v_K3_ICMOBillList
as
select m.FInterID hmainid, 0 hsubid, m.FBillNo 单据号, m.FPlanCommitDate 日期, 85 HTranType, m.FWorkShop HDeptID,
    d.FName 部门, m.FItemID HMaterID, i.FNumber 物料代码, i.FName 物料名称, i.FModel 规格型号, m.FUnitID HUnitID,
    u.FName 单位, m.FGMPBatchNo 批次, m.Fauxqty 任务数量,
    isnull((select sum(e.Fauxqty) from ICStockBillEntry e inner join ICStockBill b on e.FInterID = b.FInterID
            where b.FTranType = 2 and e.FICMOInterID = m.FInterID), 0) 入库数量,
    m.FPlanCommitDate 计划开工日期, m.FPlanFinishDate 计划完工日期,
    case m.FStatus when 0 then '计划' when 5 then '确认' when 1 then '下达' when 3 then '结案' else '' end 状态
from ICMO m
left join t_Department d on m.FWorkShop = d.FItemID
left join t_ICItem i on m.FItemID = i.FItemID
left join t_MeasureUnit u on m.FUnitID = u.FMeasureUnitID
GO

create view h_v_K3_ICMOBillList_Lite
as
select * from h_v_K3_ICMOBillList
GO

-- 生产任务单（按单据号帮助）
create view h_v_Kf_ICMOBillList_K3
as
select * from h_v_K3_ICMOBillList
GO

-- 生产投料单（88）
create view h_v_K3_PPBomList
as
select p.FInterID hmainid, e.FEntryID hsubid, p.FBillNo 单据号, p.FDate 日期, p.FICMOInterID HICMOInterID,
    m.FBillNo 生产任务单号, p.FWorkShop HDeptID, d.FName 部门, e.FItemID HMaterID, i.FNumber 物料代码, i.FName 物料名称,
    i.FModel 规格型号, e.FUnitID HUnitID, u.FName 单位, e.FAuxQtyMust 应发数量, e.FAuxQtyPick 已领数量,
    isnull((select sum(r.HQty) from Kf_MateOutRequestBillSub r
            where r.HSourceBillType = '88' and r.HSourceInterID = e.FInterID and r.HSourceEntryID = e.FEntryID), 0) 已申请数量,
    e.FStockID HWHID, e.FBatchNo 批次,
    case m.FStatus when 0 then '计划' when 5 then '确认' when 1 then '下达' when 3 then '结案' else '' end 状态
from PPBom p
inner join PPBomEntry e on p.FInterID = e.FInterID
left join ICMO m on p.FICMOInterID = m.FInterID
left join t_Department d on p.FWorkShop = d.FItemID
left join t_ICItem i on e.FItemID = i.FItemID
left join t_MeasureUnit u on e.FUnitID = u.FMeasureUnitID
GO

create view h_v_K3_PPBomList_Lite
as
select * from h_v_K3_PPBomList
GO

-- K3 出入库单（调拨 41、销售出库 21、生产领料 24）的公共列表
create view h_v_K3_ICStockBillList
as
select b.FInterID hmainid, e.FEntryID hsubid, b.FBillNo 单据号, b.Fdate 日期, b.FTranType HTranType, b.FROB 红蓝单标记,
    b.FDeptID HDeptID, d.FName 部门, b.FSupplyID HSupplyID, e.FItemID HMaterID, i.FNumber 物料代码, i.FName 物料名称,
    i.FModel 规格型号, e.FUnitID HUnitID, u.FName 单位, e.FBatchNo 批次, e.Fauxqty 数量, e.Fauxprice 单价, e.Famount 金额,
    e.FSCStockID HSCWHID, e.FDCStockID HWHID, e.FICMOInterID HICMOInterID, e.FICMOBillNo 生产任务单号
from ICStockBill b
inner join ICStockBillEntry e on b.FInterID = e.FInterID
left join t_Department d on b.FDeptID = d.FItemID
left join t_ICItem i on e.FItemID = i.FItemID
left join t_MeasureUnit u on e.FUnitID = u.FMeasureUnitID
GO

-- 调拨单（41）
create view h_v_Kf_MoveStockBillList_K3
as
select * from h_v_K3_ICStockBillList where HTranType = 41
GO

-- 生产领料单（24）
create view h_v_Kf_MateOutBillList_K3
as
select * from h_v_K3_ICStockBillList where HTranType = 24
GO

-- 销售出库单（21；购货单位为客户）
create view h_v_Kf_SeOutBillList_K3
as
select l.*, c.FNumber 客户代码, c.FName 客户
from h_v_K3_ICStockBillList l
left join t_Organization c on l.HSupplyID = c.FItemID
where l.HTranType = 21
GO
