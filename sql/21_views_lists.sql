-- 源单列表视图（Cls_S_… 的 ViewName、ViewName2）及按单据读取的列表视图：
-- hmainid = 表头内码，hsubid = 明细内码（单表头单据为 0），单据号；审核人、关闭人、行关闭人、数量、关联数量供各类的过滤条件

-- ===== 采购 =====

-- 采购订单（1102）
create view h_v_Cg_POOrderBillList
as
select m.HInterID hmainid, s.HEntryID hsubid, m.HBillNo 单据号, m.HDate 日期, m.HBillType, m.HSupID, p.HNumber 供应商代码,
    p.HName 供应商, m.HDeptID, d.HName 部门, s.HMaterID, i.HNumber 物料代码, i.HName 物料名称, i.HModel 规格型号,
    s.HUnitID, u.HName 单位, s.HQty 数量, s.HRelationQty 关联数量, s.HPrice 单价, s.HMoney 金额, s.HDate 交货日期,
    m.HMaker 制单人, m.HChecker 审核人, m.HCloseMan 关闭人, s.HCloseMan 行关闭人, s.HRemark 备注
from Cg_POOrderBillMain m
inner join Cg_POOrderBillSub s on m.HInterID = s.HInterID
left join Gy_Supplier p on m.HSupID = p.HItemID
left join Gy_Department d on m.HDeptID = d.HItemID
left join Gy_Material i on s.HMaterID = i.HItemID
left join Gy_Unit u on s.HUnitID = u.HItemID
GO

-- 收料通知单（1103）与退料通知单（1105）同表，按单据类型区分
create view h_v_Cg_POInStockBillList
as
select m.HInterID hmainid, s.HEntryID hsubid, m.HBillNo 单据号, m.HDate 日期, m.HBillType, m.HSupID, p.HNumber 供应商代码,
    p.HName 供应商, s.HMaterID, i.HNumber 物料代码, i.HName 物料名称, i.HModel 规格型号, s.HUnitID, u.HName 单位,
    s.HQty 数量, s.HPassQty 合格数量, s.HRelationQty 关联数量, s.HPrice 单价, s.HMoney 金额, s.HWHID, w.HName 仓库,
    s.HPOOrderBillNo 采购订单号, m.HMaker 制单人, m.HChecker 审核人, m.HCloseMan 关闭人, s.HCloseMan 行关闭人, s.HRemark 备注
from Cg_POInStockBillMain m
inner join Cg_POInStockBillSub s on m.HInterID = s.HInterID
left join Gy_Supplier p on m.HSupID = p.HItemID
left join Gy_Material i on s.HMaterID = i.HItemID
left join Gy_Unit u on s.HUnitID = u.HItemID
left join Gy_Warehouse w on s.HWHID = w.HItemID
where m.HBillType = '1103'
GO

create view h_v_Cg_POInStockBackBillList
as
select m.HInterID hmainid, s.HEntryID hsubid, m.HBillNo 单据号, m.HDate 日期, m.HBillType, m.HSupID, p.HNumber 供应商代码,
    p.HName 供应商, s.HMaterID, i.HNumber 物料代码, i.HName 物料名称, i.HModel 规格型号, s.HUnitID, u.HName 单位,
    s.HQty 数量, s.HRelationQty 关联数量, s.HPrice 单价, s.HMoney 金额, s.HWHID, w.HName 仓库,
    m.HMaker 制单人, m.HChecker 审核人, m.HCloseMan 关闭人, s.HCloseMan 行关闭人, s.HRemark 备注
from Cg_POInStockBillMain m
inner join Cg_POInStockBillSub s on m.HInterID = s.HInterID
left join Gy_Supplier p on m.HSupID = p.HItemID
left join Gy_Material i on s.HMaterID = i.HItemID
left join Gy_Unit u on s.HUnitID = u.HItemID
left join Gy_Warehouse w on s.HWHID = w.HItemID
where m.HBillType = '1105'
GO

-- 采购申请单（1101）
create view h_v_Cg_PORequestBillList
as
select m.HInterID hmainid, s.HEntryID hsubid, m.HBillNo 单据号, m.HDate 日期, m.HBillType, m.HDeptID, d.HName 部门,
    s.HMaterID, i.HNumber 物料代码, i.HName 物料名称, i.HModel 规格型号, s.HUnitID, u.HName 单位,
    s.HQty 数量, s.HRelationQty 关联数量, s.HNeedDate 需求日期, m.HMaker 制单人, m.HChecker 审核人, m.HCloseMan 关闭人,
    s.HCloseMan 行关闭人, s.HRemark 备注
from Cg_PORequestBillMain m
inner join Cg_PORequestBillSub s on m.HInterID = s.HInterID
left join Gy_Department d on m.HDeptID = d.HItemID
left join Gy_Material i on s.HMaterID = i.HItemID
left join Gy_Unit u on s.HUnitID = u.HItemID
GO

-- ===== 销售 =====

-- 销售订单（1401）
create view h_v_Xs_SeOrderBillList
as
select m.HInterID hmainid, s.HEntryID hsubid, m.HBillNo 单据号, m.HDate 日期, m.HBillType, m.HCusID, c.HNumber 客户代码,
    c.HName 客户, s.HMaterID, i.HNumber 物料代码, i.HName 物料名称, i.HModel 规格型号, s.HUnitID, u.HName 单位,
    s.HQty 数量, s.HRelationQty 关联数量, s.HPrice 单价, s.HMoney 金额, s.HDate 交货日期,
    m.HMaker 制单人, m.HChecker 审核人, m.HCloseMan 关闭人, s.HCloseMan 行关闭人, s.HRemark 备注
from Xs_SeOrderBillMain m
inner join Xs_SeOrderBillSub s on m.HInterID = s.HInterID
left join Gy_Customer c on m.HCusID = c.HItemID
left join Gy_Material i on s.HMaterID = i.HItemID
left join Gy_Unit u on s.HUnitID = u.HItemID
GO

-- 发货通知单（1402）与退货通知单（1403）同表，按单据类型区分
create view h_v_Xs_SeOutStockBillList
as
select m.HInterID hmainid, s.HEntryID hsubid, m.HBillNo 单据号, m.HDate 日期, m.HBillType, m.HCusID, c.HNumber 客户代码,
    c.HName 客户, s.HMaterID, i.HNumber 物料代码, i.HName 物料名称, i.HModel 规格型号, s.HUnitID, u.HName 单位,
    s.HQty 数量, s.HRelationQty 关联数量, s.HPrice 单价, s.HMoney 金额, s.HWHID, w.HName 仓库, s.HSeOrderBillNo 销售订单号,
    m.HMaker 制单人, m.HChecker 审核人, m.HCloseMan 关闭人, s.HCloseMan 行关闭人, s.HRemark 备注
from Xs_SeOutStockBillMain m
inner join Xs_SeOutStockBillSub s on m.HInterID = s.HInterID
left join Gy_Customer c on m.HCusID = c.HItemID
left join Gy_Material i on s.HMaterID = i.HItemID
left join Gy_Unit u on s.HUnitID = u.HItemID
left join Gy_Warehouse w on s.HWHID = w.HItemID
where m.HBillType = '1402'
GO

create view h_v_Xs_SeOutStockbackBillList
as
select m.HInterID hmainid, s.HEntryID hsubid, m.HBillNo 单据号, m.HDate 日期, m.HBillType, m.HCusID, c.HNumber 客户代码,
    c.HName 客户, s.HMaterID, i.HNumber 物料代码, i.HName 物料名称, i.HModel 规格型号, s.HUnitID, u.HName 单位,
    s.HQty 数量, s.HRelationQty 关联数量, s.HPrice 单价, s.HMoney 金额, s.HWHID, w.HName 仓库,
    m.HMaker 制单人, m.HChecker 审核人, m.HCloseMan 关闭人, s.HCloseMan 行关闭人, s.HRemark 备注
from Xs_SeOutStockBillMain m
inner join Xs_SeOutStockBillSub s on m.HInterID = s.HInterID
left join Gy_Customer c on m.HCusID = c.HItemID
left join Gy_Material i on s.HMaterID = i.HItemID
left join Gy_Unit u on s.HUnitID = u.HItemID
left join Gy_Warehouse w on s.HWHID = w.HItemID
where m.HBillType = '1403'
GO

-- 销售计划（1415）
create view h_v_Xs_SellPlanBillList
as
select m.HInterID hmainid, s.HEntryID hsubid, m.HBillNo 单据号, m.HDate 日期, m.HBillType, m.HCusID, c.HNumber 客户代码,
    c.HName 客户, s.HMaterID, i.HNumber 物料代码, i.HName 物料名称, i.HModel 规格型号, s.HUnitID, u.HName 单位,
    s.HQty 数量, s.HRelationQty 关联数量, s.HDate 计划日期, m.HMaker 制单人, m.HChecker 审核人, m.HCloseMan 关闭人,
    s.HCloseMan 行关闭人, s.HRemark 备注
from Xs_SellPlanBillMain m
inner join Xs_SellPlanBillSub s on m.HInterID = s.HInterID
left join Gy_Customer c on m.HCusID = c.HItemID
left join Gy_Material i on s.HMaterID = i.HItemID
left join Gy_Unit u on s.HUnitID = u.HItemID
GO

-- ===== 仓库（出入库单同在 Kf_ICStockBillMain/Sub，按单据类型区分；HSupID 为往来单位） =====

create view h_v_Kf_ICStockBillList
as
select m.HInterID hmainid, s.HEntryID hsubid, m.HBillNo 单据号, m.HDate 日期, m.HBillType, m.HSupID, m.HDeptID, d.HName 部门,
    s.HMaterID, i.HNumber 物料代码, i.HName 物料名称, i.HModel 规格型号, s.HUnitID, u.HName 单位, s.HBatchNo 批次,
    s.HQtyMust 应收发数量, s.HQty 数量, s.HQty 实发数量, s.HRelationQty 关联数量, s.HPrice 单价, s.HMoney 金额,
    s.HWHID, w.HName 仓库, s.HSourceBillNo 源单号, m.HMaker 制单人, m.HChecker 审核人, m.HCloseMan 关闭人,
    s.HCloseMan 行关闭人, s.HRemark 备注
from Kf_ICStockBillMain m
inner join Kf_ICStockBillSub s on m.HInterID = s.HInterID
left join Gy_Department d on m.HDeptID = d.HItemID
left join Gy_Material i on s.HMaterID = i.HItemID
left join Gy_Unit u on s.HUnitID = u.HItemID
left join Gy_Warehouse w on s.HWHID = w.HItemID
GO

-- 采购入库单（1201）
create view h_v_Kf_POStockInBillList
as
select l.*, p.HNumber 供应商代码, p.HName 供应商
from h_v_Kf_ICStockBillList l
left join Gy_Supplier p on l.HSupID = p.HItemID
where l.HBillType = '1201'
GO

-- 产品入库单（1202）
create view h_v_Kf_ProductInBillList
as
select l.*, c.HNumber 客户代码, c.HName 客户
from h_v_Kf_ICStockBillList l
left join Gy_Customer c on l.HSupID = c.HItemID
where l.HBillType = '1202'
GO

-- 销售出库单（1205）
create view h_v_Kf_SellOutBillList
as
select l.*, c.HNumber 客户代码, c.HName 客户
from h_v_Kf_ICStockBillList l
left join Gy_Customer c on l.HSupID = c.HItemID
where l.HBillType = '1205'
GO

-- 委外调整单（1222）
create view h_v_Kf_EntrustCheckStockBillList
as
select l.*, c.HNumber 客户代码, c.HName 客户
from h_v_Kf_ICStockBillList l
left join Gy_Customer c on l.HSupID = c.HItemID
where l.HBillType = '1222'
GO

-- 委外工序出库单（1233）
create view h_v_Kf_EntrustProcOutBillList
as
select l.*, p.HNumber 供应商代码, p.HName 供应商
from h_v_Kf_ICStockBillList l
left join Gy_Supplier p on l.HSupID = p.HItemID
where l.HBillType = '1233'
GO

-- 领料申请单（按单据号帮助）
create view h_v_Kf_MateOutRequestBillList
as
select m.HInterID hmainid, s.HEntryID hsubid, m.HBillNo 单据号, m.HDate 日期, m.HBillType, m.HDeptID, d.HName 部门,
    s.HMaterID, i.HNumber 物料代码, i.HName 物料名称, i.HModel 规格型号, s.HUnitID, u.HName 单位, s.HQty 数量,
    s.HRelationQty 关联数量, m.HChecker 审核人, m.HCloseMan 关闭人, s.HRemark 备注
from Kf_MateOutRequestBillMain m
inner join Kf_MateOutRequestBillSub s on m.HInterID = s.HInterID
left join Gy_Department d on m.HDeptID = d.HItemID
left join Gy_Material i on s.HMaterID = i.HItemID
left join Gy_Unit u on s.HUnitID = u.HItemID
GO

-- ===== 生产 =====

-- 生产任务单（3710，本系统的生产任务单作派工的源单）
create view h_v_K3_ICMOBillList_add
as
select m.HInterID hmainid, 0 hsubid, m.HBillNo 单据号, m.HDate 日期, m.HDeptID, d.HName 部门, m.HMaterID, i.HNumber 物料代码,
    i.HName 物料名称, i.HModel 规格型号, m.HUnitID, u.HName 单位, m.HPlanQty 计划数量, m.HPlanBeginDate 计划开工日期,
    m.HPlanEndDate 计划完工日期, m.HSeOrderBillNo 销售订单号, m.HChecker 审核人, m.HCloseMan 关闭人, m.HDeleteMan
from Sc_ICMOBillMain m
left join Gy_Department d on m.HDeptID = d.HItemID
left join Gy_Material i on m.HMaterID = i.HItemID
left join Gy_Unit u on m.HUnitID = u.HItemID
GO

create view h_v_K3_ICMOBillList_add2
as
select * from h_v_K3_ICMOBillList_add
GO

-- 生产派工单（3708；本日计划数为派工数量）
create view h_v_Sc_ICMOSortBillList
as
select m.HInterID hmainid, s.HEntryID hsubid, m.HBillNo 单据号, m.HDate 日期, m.HDeptID, d.HName 部门, m.HICMOInterID,
    m.HICMOBillNo 生产任务单号, s.HMaterID, i.HNumber 物料代码, i.HName 物料名称, i.HModel 规格型号, s.HQty 本日计划数,
    s.HRelationQty, s.HSourceID, s.HGroupID, m.HMaterialStatus 备料状态, m.HExecuteStatus 执行确认,
    m.HChecker 审核人, m.HCloseMan 关闭人, m.HDeleteMan
from Sc_ICMOSortBillMain m
inner join Sc_ICMOSortBillSub s on m.HInterID = s.HInterID
left join Gy_Department d on m.HDeptID = d.HItemID
left join Gy_Material i on s.HMaterID = i.HItemID
GO

create view h_v_Sc_ICMOSortBillHisList_Source
as
select * from h_v_Sc_ICMOSortBillList
GO

-- 生产汇报单（3711）
create view h_v_Sc_ICMOReportBillList
as
select m.HInterID hmainid, s.HEntryID hsubid, m.HBillNo 单据号, m.HDate 日期, m.HDeptID, d.HName 部门, s.HICMOInterID,
    s.HICMOBillNo 生产任务单号, s.HMaterID, i.HNumber 物料代码, i.HName 物料名称, i.HModel 规格型号, s.HQty 数量,
    s.HRelationQty 关联数量, m.HChecker 审核人, m.HCloseMan 关闭人, s.HRemark 备注
from Sc_ICMOReportBillMain m
inner join Sc_ICMOReportBillSub s on m.HInterID = s.HInterID
left join Gy_Department d on m.HDeptID = d.HItemID
left join Gy_Material i on s.HMaterID = i.HItemID
GO

-- 工序计划单（3715）
create view h_v_Sc_ProcessPlanList
as
select m.HInterID hmainid, s.HEntryID hsubid, m.HBillNo 单据号, m.HBillNo 工序计划单号, m.HDate 日期, m.HICMOInterID,
    m.HICMOBillNo 生产任务单号, m.HMaterID, i.HNumber 物料代码, i.HName 物料名称, i.HModel 规格型号, m.HPlanQty 计划数量,
    s.HProcNo 工序号, s.HProcID, p.HName 工序, s.HCenterID, s.HCenterID HWorkCenterID, s.HSourceID, s.HDeptID,
    d.HName 加工车间, s.HQty 数量, s.HRelationQty 关联数量, s.HPlanBeginDate 计划开工日期, s.HPlanEndDate 计划完工日期,
    m.HChecker 审核人, m.HCloseMan 关闭人, s.HCloseMan 行关闭人
from Sc_ProcessPlanMain m
inner join Sc_ProcessPlanSub s on m.HInterID = s.HInterID
left join Gy_Material i on m.HMaterID = i.HItemID
left join Gy_Process p on s.HProcID = p.HItemID
left join Gy_Department d on s.HDeptID = d.HItemID
GO

-- 工序派工单（3712）
create view h_v_Sc_ProcessSendWorkList
as
select m.HInterID hmainid, s.HEntryID hsubid, m.HBillNo 单据号, m.HDate 日期, s.HDeptID, d.HName 部门, s.HProcID, p.HName 工序,
    s.HMaterID, i.HNumber 物料代码, i.HName 物料名称, i.HModel 规格型号, s.HQty 数量, s.HRelationQty 关联数量,
    m.HChecker 审核人, m.HCloseMan 关闭人, s.HRemark 备注
from Sc_ProcessSendWorkMain m
inner join Sc_ProcessSendWorkSub s on m.HInterID = s.HInterID
left join Gy_Department d on s.HDeptID = d.HItemID
left join Gy_Process p on s.HProcID = p.HItemID
left join Gy_Material i on s.HMaterID = i.HItemID
GO

-- 工序派工单（3713）
create view h_v_Sc_ProcPlanSortBill_add
as
select m.HInterID hmainid, s.HEntryID hsubid, m.HBillNo 单据号, m.HDate 日期, s.HDeptID, d.HName 部门, s.HProcID, p.HName 工序,
    s.HMaterID, i.HNumber 物料代码, i.HName 物料名称, i.HModel 规格型号, s.HQty 数量, s.HRelationQty 关联数量,
    m.HChecker 审核人, m.HCloseMan 关闭人, s.HRemark 备注
from Sc_ProcPlanSortBillMain m
inner join Sc_ProcPlanSortBillSub s on m.HInterID = s.HInterID
left join Gy_Department d on s.HDeptID = d.HItemID
left join Gy_Process p on s.HProcID = p.HItemID
left join Gy_Material i on s.HMaterID = i.HItemID
GO

-- 工序汇报单（3714）
create view h_v_Sc_ProcessReportList_Source
as
select m.HInterID hmainid, s.HEntryID hsubid, m.HBillNo 单据号, m.HDate 日期, s.HDeptID, d.HName 部门, s.HProcID, p.HName 工序,
    s.HMaterID, i.HNumber 物料代码, i.HName 物料名称, i.HModel 规格型号, s.HQty 数量, s.HRelationQty 关联数量,
    m.HChecker 审核人, m.HCloseMan 关闭人, s.HRemark 备注
from Sc_ProcessReportMain m
inner join Sc_ProcessReportSub s on m.HInterID = s.HInterID
left join Gy_Department d on s.HDeptID = d.HItemID
left join Gy_Process p on s.HProcID = p.HItemID
left join Gy_Material i on s.HMaterID = i.HItemID
GO

-- ===== 模具 =====

-- 模具加工计划单（3808）
create view h_v_Sc_MouldPlanBillList
as
select m.HInterID hmainid, s.HEntryID hsubid, m.HBillNo 单据号, m.HDate 日期, m.HDeptID, d.HName 部门, m.HMouldID,
    o.HNumber 模具代码, o.HName 模具名称, s.HMaterID, i.HNumber 物料代码, i.HName 物料名称, s.HProcID, p.HName 工序,
    s.HQty 数量, s.HRelationQty 关联数量, s.HBeginDate 开始日期, s.HEndDate 结束日期, m.HChecker 审核人, m.HCloseMan 关闭人,
    s.HCloseMan 行关闭人, s.HRemark 备注
from Sc_MouldPlanBillMain m
inner join Sc_MouldPlanBillSub s on m.HInterID = s.HInterID
left join Gy_Department d on m.HDeptID = d.HItemID
left join Gy_Mould o on m.HMouldID = o.HItemID
left join Gy_Material i on s.HMaterID = i.HItemID
left join Gy_Process p on s.HProcID = p.HItemID
GO

-- 模具设计申请单（3811）
create view h_v_Sc_MouldDesignRequestBillList
as
select m.HInterID hmainid, s.HEntryID hsubid, m.HBillNo 单据号, m.HDate 日期, m.HDeptID, d.HName 申请部门, s.HMaterID,
    i.HNumber 物料代码, i.HName 物料名称, i.HModel 规格型号, s.HQty 数量, s.HRelationQty 关联数量, m.HChecker 审核人,
    m.HCloseMan 关闭人, s.HRemark 备注
from Sc_MouldDesignRequestBillMain m
inner join Sc_MouldDesignRequestBillSub s on m.HInterID = s.HInterID
left join Gy_Department d on m.HDeptID = d.HItemID
left join Gy_Material i on s.HMaterID = i.HItemID
GO

-- 模具设计计划单（3810）
create view h_v_Sc_MouldDesignPlanBillList
as
select m.HInterID hmainid, s.HEntryID hsubid, m.HBillNo 单据号, m.HDate 日期, m.HDeptID, d.HName 部门, s.HMaterID,
    i.HNumber 物料代码, i.HName 物料名称, i.HModel 规格型号, s.HQty 数量, s.HRelationQty 关联数量, m.HChecker 审核人,
    m.HCloseMan 关闭人, s.HRemark 备注
from Sc_MouldDesignPlanBillMain m
inner join Sc_MouldDesignPlanBillSub s on m.HInterID = s.HInterID
left join Gy_Department d on m.HDeptID = d.HItemID
left join Gy_Material i on s.HMaterID = i.HItemID
GO

-- 模具出入库单（HMaterID 为模具）
create view h_v_Sc_MouldStockBillList
as
select m.HInterID hmainid, s.HEntryID hsubid, m.HBillNo 单据号, m.HDate 日期, m.HBillType, s.HMaterID, o.HNumber 模具代码,
    o.HName 模具名称, s.HQty 数量, s.HWHID, s.HSPID, s.HBatchNo 批次, s.HDesignLife 设计寿命, s.HUseLife 使用寿命,
    s.HLeaveLife 剩余寿命, m.HChecker 审核人, m.HCloseMan 关闭人, s.HRemark 备注
from Sc_MouldStockBillMain m
inner join Sc_MouldStockBillSub s on m.HInterID = s.HInterID
left join Gy_Mould o on s.HMaterID = o.HItemID
GO

-- 模具验收入库（寿命）
create view h_v_Sc_MouldProdCheckStockBillList
as
select * from h_v_Sc_MouldStockBillList
GO

-- 模具即时库存（出库类单据：3796 生产领用、3806 委外、3828 其他出库、3830 借出、3832 报废出库，其余为入库）
create view h_v_KF_ICInventoryList_Mould
as
select s.HMaterID, s.HWHID, s.HSPID,
    sum(case when m.HBillType in ('3796', '3806', '3828', '3830', '3832') then -s.HQty else s.HQty end) 即时库存
from Sc_MouldStockBillMain m
inner join Sc_MouldStockBillSub s on m.HInterID = s.HInterID
group by s.HMaterID, s.HWHID, s.HSPID
GO

-- ===== 客户关系、人事 =====

-- 市场活动（4006，单表头）
create view h_v_Crm_CampaignBillList
as
select m.HInterID hmainid, 0 hsubid, m.HBillNo 单据号, m.HDate 日期, m.HCampaignName 活动名称, m.HCampaignType 活动类型,
    m.HManager 负责人, m.HBeginDate 开始日期, m.HEndDate 结束日期, m.HChecker 审核人, m.HCloseMan 关闭人, m.HRemark 备注
from Crm_CampaignBillMain m
GO

-- 销售机会（4001）
create view h_v_Crm_SellChanceBillList
as
select m.HInterID hmainid, s.HEntryID hsubid, m.HBillNo 单据号, m.HDate 日期, m.HChanceName 机会名称, m.HCusID,
    c.HName 客户, s.HMaterID, i.HNumber 物料代码, i.HName 物料名称, s.HQty 数量, s.HRelationQty 关联数量, s.HPrice 单价,
    s.HMoney 金额, m.HChecker 审核人, m.HCloseMan 关闭人, m.HRemark 备注
from Crm_SellChanceBillMain m
inner join Crm_SellChanceBillSub s on m.HInterID = s.HInterID
left join Gy_Customer c on m.HCusID = c.HItemID
left join Gy_Material i on s.HMaterID = i.HItemID
GO

-- 客户投诉单（3030）
create view h_v_Crm_CusAppealBillList
as
select m.HInterID hmainid, s.HEntryID hsubid, m.HBillNo 单据号, m.HDate 日期, m.HCusID, c.HName 客户, s.HMaterID,
    i.HNumber 物料代码, i.HName 物料名称, s.HBatchNo 批次, m.HChecker 审核人, m.HCloseMan 关闭人, m.HRemark 备注
from Crm_CusAppealBillMain m
inner join Crm_CusAppealBillSub s on m.HInterID = s.HInterID
left join Gy_Customer c on m.HCusID = c.HItemID
left join Gy_Material i on s.HMaterID = i.HItemID
GO

-- 异常工时申请单（2231，单表头）
create view h_v_Pay_ErrWorkTimesRequestBillList
as
select m.HInterID hmainid, 0 hsubid, m.HBillNo 单据号, m.HDate 日期, m.HDeptID, d.HName 部门, m.HGroupID, m.HEmpID,
    e.HName 职员, m.HMaterID, i.HName 物料名称, m.HPlanQty 计划数量, m.HTimes 工时, m.HRelationQty 关联数量,
    m.HChecker 审核人, m.HCloseMan 关闭人, m.HRemark 备注
from Pay_ErrWorkTimesRequestBillMain m
left join Gy_Department d on m.HDeptID = d.HItemID
left join Gy_Employee e on m.HEmpID = e.HItemID
left join Gy_Material i on m.HMaterID = i.HItemID
GO
