-- 网页端的单据、基础资料视图（…_ForWeb 及 CRM 单据的表头、表体视图）：表头或表体的全部列，加上往来单位、部门、职员、物料、单位、仓库、币别的代码与名称

-- 采购普通发票（1106）表头
create view h_v_Cg_InvoiceBillMain_ForWeb
as
select m.*, p.HNumber HSupNumber, p.HName HSupName, d.HNumber HDeptNumber, d.HName HDeptName, e.HNumber HEmpNumber,
    e.HName HEmpName, r.HNumber HCurNumber, r.HName HCurName
from Cg_InvoiceBillMain m
left join Gy_Supplier p on m.HSupID = p.HItemID
left join Gy_Department d on m.HDeptID = d.HItemID
left join Gy_Employee e on m.HEmpID = e.HItemID
left join Gy_Currency r on m.HCurID = r.HItemID
where m.HBillType = '1106'
GO

-- 采购普通发票（1106）表体
create view h_v_Cg_InvoiceBillSub_ForWeb
as
select s.*, m.HBillNo, m.HDate, m.HBillType, m.HMaker, m.HChecker, i.HNumber HMaterNumber, i.HName HMaterName,
    i.HModel HMaterModel, u.HNumber HUnitNumber, u.HName HUnitName, p.HNumber HSupNumber, p.HName HSupName,
    d.HNumber HDeptNumber, d.HName HDeptName, e.HNumber HEmpNumber, e.HName HEmpName, r.HNumber HCurNumber,
    r.HName HCurName
from Cg_InvoiceBillSub s
inner join Cg_InvoiceBillMain m on s.HInterID = m.HInterID
left join Gy_Material i on s.HMaterID = i.HItemID
left join Gy_Unit u on s.HUnitID = u.HItemID
left join Gy_Supplier p on m.HSupID = p.HItemID
left join Gy_Department d on m.HDeptID = d.HItemID
left join Gy_Employee e on m.HEmpID = e.HItemID
left join Gy_Currency r on m.HCurID = r.HItemID
where m.HBillType = '1106'
GO

-- 采购专用发票（1108）表头
create view h_v_Cg_InvoiceSpecBillMain_ForWeb
as
select m.*, p.HNumber HSupNumber, p.HName HSupName, d.HNumber HDeptNumber, d.HName HDeptName, e.HNumber HEmpNumber,
    e.HName HEmpName, r.HNumber HCurNumber, r.HName HCurName
from Cg_InvoiceBillMain m
left join Gy_Supplier p on m.HSupID = p.HItemID
left join Gy_Department d on m.HDeptID = d.HItemID
left join Gy_Employee e on m.HEmpID = e.HItemID
left join Gy_Currency r on m.HCurID = r.HItemID
where m.HBillType = '1108'
GO

-- 采购专用发票（1108）表体
create view h_v_Cg_InvoiceSpecBillSub_ForWeb
as
select s.*, m.HBillNo, m.HDate, m.HBillType, m.HMaker, m.HChecker, i.HNumber HMaterNumber, i.HName HMaterName,
    i.HModel HMaterModel, u.HNumber HUnitNumber, u.HName HUnitName, p.HNumber HSupNumber, p.HName HSupName,
    d.HNumber HDeptNumber, d.HName HDeptName, e.HNumber HEmpNumber, e.HName HEmpName, r.HNumber HCurNumber,
    r.HName HCurName
from Cg_InvoiceBillSub s
inner join Cg_InvoiceBillMain m on s.HInterID = m.HInterID
left join Gy_Material i on s.HMaterID = i.HItemID
left join Gy_Unit u on s.HUnitID = u.HItemID
left join Gy_Supplier p on m.HSupID = p.HItemID
left join Gy_Department d on m.HDeptID = d.HItemID
left join Gy_Employee e on m.HEmpID = e.HItemID
left join Gy_Currency r on m.HCurID = r.HItemID
where m.HBillType = '1108'
GO

-- 收料通知单表头
create view h_v_Cg_POInStockBillMain_ForWeb
as
select m.*, p.HNumber HSupNumber, p.HName HSupName, d.HNumber HDeptNumber, d.HName HDeptName, e.HNumber HEmpNumber,
    e.HName HEmpName, w.HNumber HWHNumber, w.HName HWHName, r.HNumber HCurNumber, r.HName HCurName
from Cg_POInStockBillMain m
left join Gy_Supplier p on m.HSupID = p.HItemID
left join Gy_Department d on m.HDeptID = d.HItemID
left join Gy_Employee e on m.HEmpID = e.HItemID
left join Gy_Warehouse w on m.HWHID = w.HItemID
left join Gy_Currency r on m.HCurID = r.HItemID
GO

-- 收料通知单表体
create view h_v_Cg_POInStockBillSub_ForWeb
as
select s.*, m.HBillNo, m.HDate, m.HBillType, m.HMaker, m.HChecker, i.HNumber HMaterNumber, i.HName HMaterName,
    i.HModel HMaterModel, u.HNumber HUnitNumber, u.HName HUnitName, w.HNumber HWHNumber, w.HName HWHName,
    p.HNumber HSupNumber, p.HName HSupName, d.HNumber HDeptNumber, d.HName HDeptName, e.HNumber HEmpNumber,
    e.HName HEmpName, r.HNumber HCurNumber, r.HName HCurName
from Cg_POInStockBillSub s
inner join Cg_POInStockBillMain m on s.HInterID = m.HInterID
left join Gy_Material i on s.HMaterID = i.HItemID
left join Gy_Unit u on s.HUnitID = u.HItemID
left join Gy_Warehouse w on s.HWHID = w.HItemID
left join Gy_Supplier p on m.HSupID = p.HItemID
left join Gy_Department d on m.HDeptID = d.HItemID
left join Gy_Employee e on m.HEmpID = e.HItemID
left join Gy_Currency r on m.HCurID = r.HItemID
GO

-- 采购订单表头
create view h_v_Cg_POOrderBillMain_ForWeb
as
select m.*, p.HNumber HSupNumber, p.HName HSupName, d.HNumber HDeptNumber, d.HName HDeptName, e.HNumber HEmpNumber,
    e.HName HEmpName, r.HNumber HCurNumber, r.HName HCurName
from Cg_POOrderBillMain m
left join Gy_Supplier p on m.HSupID = p.HItemID
left join Gy_Department d on m.HDeptID = d.HItemID
left join Gy_Employee e on m.HEmpID = e.HItemID
left join Gy_Currency r on m.HCurID = r.HItemID
GO

-- 采购订单表体
create view h_v_Cg_POOrderBillSub_ForWeb
as
select s.*, m.HBillNo, m.HBillType, m.HMaker, m.HChecker, i.HNumber HMaterNumber, i.HName HMaterName,
    i.HModel HMaterModel, u.HNumber HUnitNumber, u.HName HUnitName, p.HNumber HSupNumber, p.HName HSupName,
    d.HNumber HDeptNumber, d.HName HDeptName, e.HNumber HEmpNumber, e.HName HEmpName, r.HNumber HCurNumber,
    r.HName HCurName
from Cg_POOrderBillSub s
inner join Cg_POOrderBillMain m on s.HInterID = m.HInterID
left join Gy_Material i on s.HMaterID = i.HItemID
left join Gy_Unit u on s.HUnitID = u.HItemID
left join Gy_Supplier p on m.HSupID = p.HItemID
left join Gy_Department d on m.HDeptID = d.HItemID
left join Gy_Employee e on m.HEmpID = e.HItemID
left join Gy_Currency r on m.HCurID = r.HItemID
GO

-- 市场活动表头
create view h_v_Crm_CampaignBillMain
as
select m.*
from Crm_CampaignBillMain m
GO

-- 竞争对手表头
create view h_v_Crm_CounterWorkerBillMain
as
select m.*
from Crm_CounterWorkerBillMain m
GO

-- 客户纪念日表头
create view h_v_Crm_CusCommemorateBillMain
as
select m.*, c.HNumber HCusNumber, c.HName HCusName
from Crm_CusCommemorateBillMain m
left join Gy_Customer c on m.HCusID = c.HItemID
GO

-- 联系人表头
create view h_v_Crm_LinkManBillMain
as
select m.*, c.HNumber HCusNumber, c.HName HCusName
from Crm_LinkManBillMain m
left join Gy_Customer c on m.HCusID = c.HItemID
GO

-- 联系记录表头
create view h_v_Crm_LinkNoteBillMain
as
select m.*, c.HNumber HCusNumber, c.HName HCusName
from Crm_LinkNoteBillMain m
left join Gy_Customer c on m.HCusID = c.HItemID
GO

-- 产品质量登记表头
create view h_v_Crm_ProdQualityBookBillMain
as
select m.*, c.HNumber HCusNumber, c.HName HCusName, i.HName HMaterName, i.HModel HMaterModel, u.HName HUnitName
from Crm_ProdQualityBookBillMain m
left join Gy_Customer c on m.HCusID = c.HItemID
left join Gy_Material i on m.HMaterID = i.HItemID
left join Gy_Unit u on m.HUnitID = u.HItemID
GO

-- 销售机会表体
create view h_v_Crm_SellChanceBillSub
as
select s.*, m.HBillNo, m.HBillType, m.HMaker, m.HChecker, m.HCloseMan, i.HName HMaterName, i.HModel HMaterModel,
    u.HName HUnitName, c.HNumber HCusNumber, c.HName HCusName
from Crm_SellChanceBillSub s
inner join Crm_SellChanceBillMain m on s.HInterID = m.HInterID
left join Gy_Material i on s.HMaterID = i.HItemID
left join Gy_Unit u on s.HUnitID = u.HItemID
left join Gy_Customer c on m.HCusID = c.HItemID
GO

-- 月工作计划表头
create view h_v_Crm_WorkMonthPlanBillMain
as
select m.*, d.HName HDeptName, e.HName HEmpName
from Crm_WorkMonthPlanBillMain m
left join Gy_Department d on m.HDeptID = d.HItemID
left join Gy_Employee e on m.HEmpID = e.HItemID
GO

-- 月工作计划表体
create view h_v_Crm_WorkMonthPlanBillSub
as
select s.*, m.HBillNo, m.HDate, m.HBillType, m.HMaker, m.HChecker, c.HNumber HCusNumber, c.HName HCusName,
    d.HNumber HDeptNumber, d.HName HDeptName, e.HNumber HEmpNumber, e.HName HEmpName
from Crm_WorkMonthPlanBillSub s
inner join Crm_WorkMonthPlanBillMain m on s.HInterID = m.HInterID
left join Gy_Customer c on s.HCusID = c.HItemID
left join Gy_Department d on m.HDeptID = d.HItemID
left join Gy_Employee e on m.HEmpID = e.HItemID
GO

-- 工作日志表头
create view h_v_Crm_WorkNoteBillMain
as
select m.*, c.HName HCusName
from Crm_WorkNoteBillMain m
left join Gy_Customer c on m.HCusID = c.HItemID
GO

-- 工作计划表头
create view h_v_Crm_WorkPlanBillMain
as
select m.*, c.HName HCusName
from Crm_WorkPlanBillMain m
left join Gy_Customer c on m.HCusID = c.HItemID
GO

-- 合同登记表头
create view h_v_HR_ContractBookBillMain_ForWeb
as
select m.*, e.HNumber HEmpNumber, e.HName HEmpName
from HR_ContractBookBillMain m
left join Gy_Employee e on m.HEmpID = e.HItemID
GO

-- 合同登记表体
create view h_v_HR_ContractBookBillSub_ForWeb
as
select s.*, m.HBillNo, m.HDate, m.HBillType, m.HMaker, m.HChecker, e.HNumber HEmpNumber, e.HName HEmpName
from HR_ContractBookBillSub s
inner join HR_ContractBookBillMain m on s.HInterID = m.HInterID
left join Gy_Employee e on m.HEmpID = e.HItemID
GO

-- 家庭成员表头
create view h_v_HR_FamilyMemberBillMain_ForWeb
as
select m.*, e.HNumber HEmpNumber, e.HName HEmpName
from HR_FamilyMemberBillMain m
left join Gy_Employee e on m.HEmpID = e.HItemID
GO

-- 家庭成员表体
create view h_v_HR_FamilyMemberBillSub_ForWeb
as
select s.*, m.HBillNo, m.HBillType, m.HMaker, m.HChecker, e.HNumber HEmpNumber
from HR_FamilyMemberBillSub s
inner join HR_FamilyMemberBillMain m on s.HInterID = m.HInterID
left join Gy_Employee e on m.HEmpID = e.HItemID
GO

-- 证件照片表头
create view h_v_HR_PaperPhotoBillMain_ForWeb
as
select m.*, e.HNumber HEmpNumber, e.HName HEmpName
from HR_PaperPhotoBillMain m
left join Gy_Employee e on m.HEmpID = e.HItemID
GO

-- 证件照片表体
create view h_v_HR_PaperPhotoBillSub_ForWeb
as
select s.*, m.HBillNo, m.HDate, m.HBillType, m.HMaker, m.HChecker, e.HNumber HEmpNumber, e.HName HEmpName
from HR_PaperPhotoBillSub s
inner join HR_PaperPhotoBillMain m on s.HInterID = m.HInterID
left join Gy_Employee e on m.HEmpID = e.HItemID
GO

-- 工伤登记表头
create view h_v_HR_WorkInjuryBillMain_ForWeb
as
select m.*, e.HNumber HEmpNumber, e.HName HEmpName
from HR_WorkInjuryBillMain m
left join Gy_Employee e on m.HEmpID = e.HItemID
GO

-- 工伤登记表体
create view h_v_HR_WorkInjuryBillSub_ForWeb
as
select s.*, m.HBillNo, m.HDate, m.HBillType, m.HMaker, m.HChecker, e.HNumber HEmpNumber, e.HName HEmpName
from HR_WorkInjuryBillSub s
inner join HR_WorkInjuryBillMain m on s.HInterID = m.HInterID
left join Gy_Employee e on m.HEmpID = e.HItemID
GO

-- 技能登记表头
create view h_v_HR_WorkSkillBillMain_ForWeb
as
select m.*, e.HNumber HEmpNumber, e.HName HEmpName
from HR_WorkSkillBillMain m
left join Gy_Employee e on m.HEmpID = e.HItemID
GO

-- 技能登记表体
create view h_v_HR_WorkSkillBillSub_ForWeb
as
select s.*, m.HBillNo, m.HDate, m.HBillType, m.HMaker, m.HChecker, e.HNumber HEmpNumber, e.HName HEmpName
from HR_WorkSkillBillSub s
inner join HR_WorkSkillBillMain m on s.HInterID = m.HInterID
left join Gy_Employee e on m.HEmpID = e.HItemID
GO

-- 生产领料单表头
create view h_v_Kf_MateOutBillMain_ForWeb
as
select m.*, p.HNumber HSupNumber, p.HName HSupName, d.HNumber HDeptNumber, d.HName HDeptName, e.HNumber HEmpNumber,
    e.HName HEmpName, w.HNumber HWHNumber, w.HName HWHName
from Kf_ICStockBillMain m
left join Gy_Supplier p on m.HSupID = p.HItemID
left join Gy_Department d on m.HDeptID = d.HItemID
left join Gy_Employee e on m.HEmpID = e.HItemID
left join Gy_Warehouse w on m.HWHID = w.HItemID
where m.HBillType = '1204'
GO

-- 生产领料单表体
create view h_v_Kf_MateOutBillSub_ForWeb
as
select s.*, m.HBillNo, m.HDate, m.HBillType, m.HMaker, m.HChecker, i.HNumber HMaterNumber, i.HName HMaterName,
    i.HModel HMaterModel, u.HNumber HUnitNumber, u.HName HUnitName, w.HNumber HWHNumber, w.HName HWHName,
    p.HNumber HSupNumber, p.HName HSupName, d.HNumber HDeptNumber, d.HName HDeptName, e.HNumber HEmpNumber,
    e.HName HEmpName
from Kf_ICStockBillSub s
inner join Kf_ICStockBillMain m on s.HInterID = m.HInterID
left join Gy_Material i on s.HMaterID = i.HItemID
left join Gy_Unit u on s.HUnitID = u.HItemID
left join Gy_Warehouse w on s.HWHID = w.HItemID
left join Gy_Supplier p on m.HSupID = p.HItemID
left join Gy_Department d on m.HDeptID = d.HItemID
left join Gy_Employee e on m.HEmpID = e.HItemID
where m.HBillType = '1204'
GO

-- 调拨单表头
create view h_v_Kf_MoveStockBillMain_ForWeb
as
select m.*, p.HNumber HSupNumber, p.HName HSupName, d.HNumber HDeptNumber, d.HName HDeptName, e.HNumber HEmpNumber,
    e.HName HEmpName, w.HNumber HWHNumber, w.HName HWHName
from Kf_ICStockBillMain m
left join Gy_Supplier p on m.HSupID = p.HItemID
left join Gy_Department d on m.HDeptID = d.HItemID
left join Gy_Employee e on m.HEmpID = e.HItemID
left join Gy_Warehouse w on m.HWHID = w.HItemID
where m.HBillType = '1207'
GO

-- 调拨单表体
create view h_v_Kf_MoveStockBillSub_ForWeb
as
select s.*, m.HBillNo, m.HDate, m.HBillType, m.HMaker, m.HChecker, i.HNumber HMaterNumber, i.HName HMaterName,
    i.HModel HMaterModel, u.HNumber HUnitNumber, u.HName HUnitName, w.HNumber HWHNumber, w.HName HWHName,
    p.HNumber HSupNumber, p.HName HSupName, d.HNumber HDeptNumber, d.HName HDeptName, e.HNumber HEmpNumber,
    e.HName HEmpName
from Kf_ICStockBillSub s
inner join Kf_ICStockBillMain m on s.HInterID = m.HInterID
left join Gy_Material i on s.HMaterID = i.HItemID
left join Gy_Unit u on s.HUnitID = u.HItemID
left join Gy_Warehouse w on s.HWHID = w.HItemID
left join Gy_Supplier p on m.HSupID = p.HItemID
left join Gy_Department d on m.HDeptID = d.HItemID
left join Gy_Employee e on m.HEmpID = e.HItemID
where m.HBillType = '1207'
GO

-- 其他出库单表头
create view h_v_Kf_OtherOutBillMain_ForWeb
as
select m.*, p.HNumber HSupNumber, p.HName HSupName, d.HNumber HDeptNumber, d.HName HDeptName, e.HNumber HEmpNumber,
    e.HName HEmpName, w.HNumber HWHNumber, w.HName HWHName
from Kf_ICStockBillMain m
left join Gy_Supplier p on m.HSupID = p.HItemID
left join Gy_Department d on m.HDeptID = d.HItemID
left join Gy_Employee e on m.HEmpID = e.HItemID
left join Gy_Warehouse w on m.HWHID = w.HItemID
where m.HBillType = '1206'
GO

-- 其他出库单表体
create view h_v_Kf_OtherOutBillSub_ForWeb
as
select s.*, m.HBillNo, m.HDate, m.HBillType, m.HMaker, m.HChecker, i.HNumber HMaterNumber, i.HName HMaterName,
    i.HModel HMaterModel, u.HNumber HUnitNumber, u.HName HUnitName, w.HNumber HWHNumber, w.HName HWHName,
    p.HNumber HSupNumber, p.HName HSupName, d.HNumber HDeptNumber, d.HName HDeptName, e.HNumber HEmpNumber,
    e.HName HEmpName
from Kf_ICStockBillSub s
inner join Kf_ICStockBillMain m on s.HInterID = m.HInterID
left join Gy_Material i on s.HMaterID = i.HItemID
left join Gy_Unit u on s.HUnitID = u.HItemID
left join Gy_Warehouse w on s.HWHID = w.HItemID
left join Gy_Supplier p on m.HSupID = p.HItemID
left join Gy_Department d on m.HDeptID = d.HItemID
left join Gy_Employee e on m.HEmpID = e.HItemID
where m.HBillType = '1206'
GO

-- 产品入库单（1202）表头
create view h_v_Kf_ProductInBillMain_ForWeb
as
select m.*, p.HNumber HSupNumber, p.HName HSupName, d.HNumber HDeptNumber, d.HName HDeptName, e.HNumber HEmpNumber,
    e.HName HEmpName, w.HNumber HWHNumber, w.HName HWHName
from Kf_ICStockBillMain m
left join Gy_Supplier p on m.HSupID = p.HItemID
left join Gy_Department d on m.HDeptID = d.HItemID
left join Gy_Employee e on m.HEmpID = e.HItemID
left join Gy_Warehouse w on m.HWHID = w.HItemID
where m.HBillType = '1202'
GO

-- 产品入库单（1202）表体
create view h_v_Kf_ProductInBillSub_ForWeb
as
select s.*, m.HBillNo, m.HDate, m.HBillType, m.HMaker, m.HChecker, i.HNumber HMaterNumber, i.HName HMaterName,
    i.HModel HMaterModel, u.HNumber HUnitNumber, u.HName HUnitName, w.HNumber HWHNumber, w.HName HWHName,
    p.HNumber HSupNumber, p.HName HSupName, d.HNumber HDeptNumber, d.HName HDeptName, e.HNumber HEmpNumber,
    e.HName HEmpName
from Kf_ICStockBillSub s
inner join Kf_ICStockBillMain m on s.HInterID = m.HInterID
left join Gy_Material i on s.HMaterID = i.HItemID
left join Gy_Unit u on s.HUnitID = u.HItemID
left join Gy_Warehouse w on s.HWHID = w.HItemID
left join Gy_Supplier p on m.HSupID = p.HItemID
left join Gy_Department d on m.HDeptID = d.HItemID
left join Gy_Employee e on m.HEmpID = e.HItemID
where m.HBillType = '1202'
GO

-- 销售出库单（1205）表头
create view h_v_Kf_SellOutBillMain_ForWeb
as
select m.*, p.HNumber HSupNumber, p.HName HSupName, d.HNumber HDeptNumber, d.HName HDeptName, e.HNumber HEmpNumber,
    e.HName HEmpName, w.HNumber HWHNumber, w.HName HWHName
from Kf_ICStockBillMain m
left join Gy_Supplier p on m.HSupID = p.HItemID
left join Gy_Department d on m.HDeptID = d.HItemID
left join Gy_Employee e on m.HEmpID = e.HItemID
left join Gy_Warehouse w on m.HWHID = w.HItemID
where m.HBillType = '1205'
GO

-- 销售出库单（1205）表体
create view h_v_Kf_SellOutBillSub_ForWeb
as
select s.*, m.HBillNo, m.HDate, m.HBillType, m.HMaker, m.HChecker, i.HNumber HMaterNumber, i.HName HMaterName,
    i.HModel HMaterModel, u.HNumber HUnitNumber, u.HName HUnitName, w.HNumber HWHNumber, w.HName HWHName,
    p.HNumber HSupNumber, p.HName HSupName, d.HNumber HDeptNumber, d.HName HDeptName, e.HNumber HEmpNumber,
    e.HName HEmpName
from Kf_ICStockBillSub s
inner join Kf_ICStockBillMain m on s.HInterID = m.HInterID
left join Gy_Material i on s.HMaterID = i.HItemID
left join Gy_Unit u on s.HUnitID = u.HItemID
left join Gy_Warehouse w on s.HWHID = w.HItemID
left join Gy_Supplier p on m.HSupID = p.HItemID
left join Gy_Department d on m.HDeptID = d.HItemID
left join Gy_Employee e on m.HEmpID = e.HItemID
where m.HBillType = '1205'
GO

-- 用车申请表头
create view h_v_OF_UseCarQuestBillMain_ForWeb
as
select m.*, d.HNumber HDeptNumber, d.HName HDeptName, e.HNumber HEmpNumber, e.HName HEmpName
from OF_UseCarQuestBillMain m
left join Gy_Department d on m.HDeptID = d.HItemID
left join Gy_Employee e on m.HEmpID = e.HItemID
GO

-- 用车申请表体
create view h_v_OF_UseCarQuestBillSub_ForWeb
as
select s.*, m.HBillNo, m.HDate, m.HBillType, m.HMaker, m.HChecker, m.HCloseMan, d.HNumber HDeptNumber,
    d.HName HDeptName, e.HNumber HEmpNumber, e.HName HEmpName
from OF_UseCarQuestBillSub s
inner join OF_UseCarQuestBillMain m on s.HInterID = m.HInterID
left join Gy_Department d on m.HDeptID = d.HItemID
left join Gy_Employee e on m.HEmpID = e.HItemID
GO

-- 来访计划表头
create view h_v_OF_VisitorPlanBillMain_ForWeb
as
select m.*
from OF_VisitorPlanBillMain m
GO

-- 来访计划表体
create view h_v_OF_VisitorPlanBillSub_ForWeb
as
select s.*, m.HBillNo, m.HDate, m.HBillType, m.HMaker, m.HChecker
from OF_VisitorPlanBillSub s
inner join OF_VisitorPlanBillMain m on s.HInterID = m.HInterID
GO

-- 工伤申报表头
create view h_v_OF_WorkInjuryBillMain
as
select m.*, e.HNumber HEmpNumber, e.HName HEmpName
from OF_WorkInjuryBillMain m
left join Gy_Employee e on m.HEmpID = e.HItemID
GO

-- 外出申请表头
create view h_v_Pay_OutApplyBillMain_ForWeb
as
select m.*, d.HNumber HDeptNumber, d.HName HDeptName, e.HNumber HEmpNumber, e.HName HEmpName
from Pay_OutApplyBillMain m
left join Gy_Department d on m.HDeptID = d.HItemID
left join Gy_Employee e on m.HEmpID = e.HItemID
GO

-- 外出申请表体
create view h_v_Pay_OutApplyBillSub_ForWeb
as
select s.*, m.HBillNo, m.HDate, m.HBillType, m.HMaker, m.HChecker, e.HNumber HEmpNumber, e.HName HEmpName,
    d.HNumber HDeptNumber, d.HName HDeptName
from Pay_OutApplyBillSub s
inner join Pay_OutApplyBillMain m on s.HInterID = m.HInterID
left join Gy_Employee e on s.HEmpID = e.HItemID
left join Gy_Department d on m.HDeptID = d.HItemID
GO

-- 公出申请表头
create view h_v_Pay_OutForComApplyBillMain_ForWeb
as
select m.*, d.HNumber HDeptNumber, d.HName HDeptName
from Pay_OutForComApplyBillMain m
left join Gy_Department d on m.HDeptID = d.HItemID
GO

-- 公出申请表体
create view h_v_Pay_OutForComApplyBillSub_ForWeb
as
select s.*, m.HBillNo, m.HDate, m.HBillType, m.HMaker, m.HChecker, e.HNumber HEmpNumber, e.HName HEmpName,
    d.HNumber HDeptNumber, d.HName HDeptName
from Pay_OutForComApplyBillSub s
inner join Pay_OutForComApplyBillMain m on s.HInterID = m.HInterID
left join Gy_Employee e on s.HEmpID = e.HItemID
left join Gy_Department d on m.HDeptID = d.HItemID
GO

-- 加班申请表头
create view h_v_Pay_OverApplyBillMain_ForWeb
as
select m.*, d.HNumber HDeptNumber, d.HName HDeptName
from Pay_OverApplyBillMain m
left join Gy_Department d on m.HDeptID = d.HItemID
GO

-- 加班申请表体
create view h_v_Pay_OverApplyBillSub_ForWeb
as
select s.*, m.HBillNo, m.HDate, m.HBillType, m.HMaker, m.HChecker, e.HNumber HEmpNumber, e.HName HEmpName,
    d.HNumber HDeptNumber, d.HName HDeptName
from Pay_OverApplyBillSub s
inner join Pay_OverApplyBillMain m on s.HInterID = m.HInterID
left join Gy_Employee e on s.HEmpID = e.HItemID
left join Gy_Department d on m.HDeptID = d.HItemID
GO

-- 询价单表头
create view h_v_Sup_AskPriceBillMain_ForWeb
as
select m.*, d.HNumber HDeptNumber, d.HName HDeptName, e.HNumber HEmpNumber, e.HName HEmpName, r.HNumber HCurNumber,
    r.HName HCurName
from Sup_AskPriceBillMain m
left join Gy_Department d on m.HDeptID = d.HItemID
left join Gy_Employee e on m.HEmpID = e.HItemID
left join Gy_Currency r on m.HCurID = r.HItemID
GO

-- 询价单表体
create view h_v_Sup_AskPriceBillSub_ForWeb
as
select s.*, m.HBillNo, m.HBillType, m.HMaker, m.HChecker, i.HNumber HMaterNumber, i.HName HMaterName,
    i.HModel HMaterModel, u.HNumber HUnitNumber, u.HName HUnitName, d.HNumber HDeptNumber, d.HName HDeptName,
    e.HNumber HEmpNumber, e.HName HEmpName, r.HNumber HCurNumber, r.HName HCurName
from Sup_AskPriceBillSub s
inner join Sup_AskPriceBillMain m on s.HInterID = m.HInterID
left join Gy_Material i on s.HMaterID = i.HItemID
left join Gy_Unit u on s.HUnitID = u.HItemID
left join Gy_Department d on m.HDeptID = d.HItemID
left join Gy_Employee e on m.HEmpID = e.HItemID
left join Gy_Currency r on m.HCurID = r.HItemID
GO

-- 供应商评估表头
create view h_v_Sup_EvaluateBillMain_ForWeb
as
select m.*, p.HNumber HSupNumber, p.HName HSupName, d.HNumber HDeptNumber, d.HName HDeptName, e.HNumber HEmpNumber,
    e.HName HEmpName
from Sup_EvaluateBillMain m
left join Gy_Supplier p on m.HSupID = p.HItemID
left join Gy_Department d on m.HDeptID = d.HItemID
left join Gy_Employee e on m.HEmpID = e.HItemID
GO

-- 供应商评估表体
create view h_v_Sup_EvaluateBillSub_ForWeb
as
select s.*, m.HBillNo, m.HDate, m.HBillType, m.HMaker, m.HChecker, p.HNumber HSupNumber, p.HName HSupName,
    d.HNumber HDeptNumber, d.HName HDeptName, e.HNumber HEmpNumber, e.HName HEmpName
from Sup_EvaluateBillSub s
inner join Sup_EvaluateBillMain m on s.HInterID = m.HInterID
left join Gy_Supplier p on m.HSupID = p.HItemID
left join Gy_Department d on m.HDeptID = d.HItemID
left join Gy_Employee e on m.HEmpID = e.HItemID
GO

-- 评估方案表头
create view h_v_Sup_EvaluateSchemeBillMain_ForWeb
as
select m.*, d.HNumber HDeptNumber, d.HName HDeptName
from Sup_EvaluateSchemeBillMain m
left join Gy_Department d on m.HDeptID = d.HItemID
GO

-- 评估方案表体
create view h_v_Sup_EvaluateSchemeBillSub_ForWeb
as
select s.*, m.HBillNo, m.HDate, m.HBillType, m.HMaker, m.HChecker, d.HNumber HDeptNumber, d.HName HDeptName
from Sup_EvaluateSchemeBillSub s
inner join Sup_EvaluateSchemeBillMain m on s.HInterID = m.HInterID
left join Gy_Department d on m.HDeptID = d.HItemID
GO

-- 报价单表头
create view h_v_Sup_QuotePriceBillMain_ForWeb
as
select m.*, p.HNumber HSupNumber, p.HName HSupName, r.HNumber HCurNumber, r.HName HCurName
from Sup_QuotePriceBillMain m
left join Gy_Supplier p on m.HSupID = p.HItemID
left join Gy_Currency r on m.HCurID = r.HItemID
GO

-- 报价单表体
create view h_v_Sup_QuotePriceBillSub_ForWeb
as
select s.*, m.HBillNo, m.HBillType, m.HMaker, m.HChecker, i.HNumber HMaterNumber, i.HName HMaterName,
    i.HModel HMaterModel, u.HNumber HUnitNumber, u.HName HUnitName, p.HNumber HSupNumber, p.HName HSupName,
    r.HNumber HCurNumber, r.HName HCurName
from Sup_QuotePriceBillSub s
inner join Sup_QuotePriceBillMain m on s.HInterID = m.HInterID
left join Gy_Material i on s.HMaterID = i.HItemID
left join Gy_Unit u on s.HUnitID = u.HItemID
left join Gy_Supplier p on m.HSupID = p.HItemID
left join Gy_Currency r on m.HCurID = r.HItemID
GO

-- 供应商档案表头
create view h_v_Sup_SupplyFileMain_ForWeb
as
select m.*, p.HNumber HSupNumber, p.HName HSupName, d.HNumber HDeptNumber, d.HName HDeptName
from Sup_SupplyFileMain m
left join Gy_Supplier p on m.HSupID = p.HItemID
left join Gy_Department d on m.HDeptID = d.HItemID
GO

-- 供应商档案表体
create view h_v_Sup_SupplyFileSub_ForWeb
as
select s.*, m.HBillNo, m.HDate, m.HBillType, m.HMaker, m.HChecker, p.HNumber HSupNumber, p.HName HSupName,
    d.HNumber HDeptNumber, d.HName HDeptName
from Sup_SupplyFileSub s
inner join Sup_SupplyFileMain m on s.HInterID = m.HInterID
left join Gy_Supplier p on m.HSupID = p.HItemID
left join Gy_Department d on m.HDeptID = d.HItemID
GO

-- 销售普通发票（1404）表头
create view h_v_Xs_InvoiceBillMain_ForWeb
as
select m.*, c.HNumber HCusNumber, c.HName HCusName, d.HNumber HDeptNumber, d.HName HDeptName, e.HNumber HEmpNumber,
    e.HName HEmpName, r.HNumber HCurNumber, r.HName HCurName
from Xs_InvoiceBillMain m
left join Gy_Customer c on m.HCusID = c.HItemID
left join Gy_Department d on m.HDeptID = d.HItemID
left join Gy_Employee e on m.HEmpID = e.HItemID
left join Gy_Currency r on m.HCurID = r.HItemID
where m.HBillType = '1404'
GO

-- 销售普通发票（1404）表体
create view h_v_Xs_InvoiceBillSub_ForWeb
as
select s.*, m.HBillNo, m.HDate, m.HBillType, m.HMaker, m.HChecker, i.HNumber HMaterNumber, i.HName HMaterName,
    i.HModel HMaterModel, u.HNumber HUnitNumber, u.HName HUnitName, c.HNumber HCusNumber, c.HName HCusName,
    d.HNumber HDeptNumber, d.HName HDeptName, e.HNumber HEmpNumber, e.HName HEmpName, r.HNumber HCurNumber,
    r.HName HCurName
from Xs_InvoiceBillSub s
inner join Xs_InvoiceBillMain m on s.HInterID = m.HInterID
left join Gy_Material i on s.HMaterID = i.HItemID
left join Gy_Unit u on s.HUnitID = u.HItemID
left join Gy_Customer c on m.HCusID = c.HItemID
left join Gy_Department d on m.HDeptID = d.HItemID
left join Gy_Employee e on m.HEmpID = e.HItemID
left join Gy_Currency r on m.HCurID = r.HItemID
where m.HBillType = '1404'
GO

-- 销售专用发票（1406）表头
create view h_v_Xs_InvoiceSpecBillMain_ForWeb
as
select m.*, c.HNumber HCusNumber, c.HName HCusName, d.HNumber HDeptNumber, d.HName HDeptName, e.HNumber HEmpNumber,
    e.HName HEmpName, r.HNumber HCurNumber, r.HName HCurName
from Xs_InvoiceBillMain m
left join Gy_Customer c on m.HCusID = c.HItemID
left join Gy_Department d on m.HDeptID = d.HItemID
left join Gy_Employee e on m.HEmpID = e.HItemID
left join Gy_Currency r on m.HCurID = r.HItemID
where m.HBillType = '1406'
GO

-- 销售专用发票（1406）表体
create view h_v_Xs_InvoiceSpecBillSub_ForWeb
as
select s.*, m.HBillNo, m.HDate, m.HBillType, m.HMaker, m.HChecker, i.HNumber HMaterNumber, i.HName HMaterName,
    i.HModel HMaterModel, u.HNumber HUnitNumber, u.HName HUnitName, c.HNumber HCusNumber, c.HName HCusName,
    d.HNumber HDeptNumber, d.HName HDeptName, e.HNumber HEmpNumber, e.HName HEmpName, r.HNumber HCurNumber,
    r.HName HCurName
from Xs_InvoiceBillSub s
inner join Xs_InvoiceBillMain m on s.HInterID = m.HInterID
left join Gy_Material i on s.HMaterID = i.HItemID
left join Gy_Unit u on s.HUnitID = u.HItemID
left join Gy_Customer c on m.HCusID = c.HItemID
left join Gy_Department d on m.HDeptID = d.HItemID
left join Gy_Employee e on m.HEmpID = e.HItemID
left join Gy_Currency r on m.HCurID = r.HItemID
where m.HBillType = '1406'
GO

-- 发货通知单表头
create view h_v_Xs_SeOutStockBillMain_ForWeb
as
select m.*, c.HNumber HCusNumber, c.HName HCusName, d.HNumber HDeptNumber, d.HName HDeptName, e.HNumber HEmpNumber,
    e.HName HEmpName, w.HNumber HWHNumber, w.HName HWHName, r.HNumber HCurNumber, r.HName HCurName
from Xs_SeOutStockBillMain m
left join Gy_Customer c on m.HCusID = c.HItemID
left join Gy_Department d on m.HDeptID = d.HItemID
left join Gy_Employee e on m.HEmpID = e.HItemID
left join Gy_Warehouse w on m.HWHID = w.HItemID
left join Gy_Currency r on m.HCurID = r.HItemID
GO

-- 发货通知单表体
create view h_v_Xs_SeOutStockBillSub_ForWeb
as
select s.*, m.HBillNo, m.HDate, m.HBillType, m.HMaker, m.HChecker, i.HNumber HMaterNumber, i.HName HMaterName,
    i.HModel HMaterModel, u.HNumber HUnitNumber, u.HName HUnitName, w.HNumber HWHNumber, w.HName HWHName,
    c.HNumber HCusNumber, c.HName HCusName, d.HNumber HDeptNumber, d.HName HDeptName, e.HNumber HEmpNumber,
    e.HName HEmpName, r.HNumber HCurNumber, r.HName HCurName
from Xs_SeOutStockBillSub s
inner join Xs_SeOutStockBillMain m on s.HInterID = m.HInterID
left join Gy_Material i on s.HMaterID = i.HItemID
left join Gy_Unit u on s.HUnitID = u.HItemID
left join Gy_Warehouse w on s.HWHID = w.HItemID
left join Gy_Customer c on m.HCusID = c.HItemID
left join Gy_Department d on m.HDeptID = d.HItemID
left join Gy_Employee e on m.HEmpID = e.HItemID
left join Gy_Currency r on m.HCurID = r.HItemID
GO

-- 送样单表头
create view h_v_Xs_SeSampleBillMain
as
select m.*, c.HNumber HCusNumber, c.HName HCusName, d.HNumber HDeptNumber, d.HName HDeptName, e.HNumber HEmpNumber,
    e.HName HEmpName
from Xs_SeSampleBillMain m
left join Gy_Customer c on m.HCusID = c.HItemID
left join Gy_Department d on m.HDeptID = d.HItemID
left join Gy_Employee e on m.HEmpID = e.HItemID
GO

-- 送样单表体
create view h_v_Xs_SeSampleBillSub
as
select s.*, m.HBillNo, m.HDate, m.HMaker, m.HChecker, m.HCloseMan, i.HName HMaterName, i.HModel HMaterModel,
    u.HName HUnitName, c.HNumber HCusNumber, c.HName HCusName, d.HNumber HDeptNumber, d.HName HDeptName,
    e.HNumber HEmpNumber, e.HName HEmpName
from Xs_SeSampleBillSub s
inner join Xs_SeSampleBillMain m on s.HInterID = m.HInterID
left join Gy_Material i on s.HMaterID = i.HItemID
left join Gy_Unit u on s.HUnitID = u.HItemID
left join Gy_Customer c on m.HCusID = c.HItemID
left join Gy_Department d on m.HDeptID = d.HItemID
left join Gy_Employee e on m.HEmpID = e.HItemID
GO

-- 付款单表头
create view h_v_YF_PayMentBillMain_ForWeb
as
select m.*, p.HNumber HSupNumber, p.HName HSupName, d.HNumber HDeptNumber, d.HName HDeptName, e.HNumber HEmpNumber,
    e.HName HEmpName, r.HNumber HCurNumber, r.HName HCurName
from YF_PayMentBillMain m
left join Gy_Supplier p on m.HSupID = p.HItemID
left join Gy_Department d on m.HDeptID = d.HItemID
left join Gy_Employee e on m.HEmpID = e.HItemID
left join Gy_Currency r on m.HCurID = r.HItemID
GO

-- 付款单表体
create view h_v_YF_PayMentBillSub_ForWeb
as
select s.*, m.HBillNo, m.HDate, m.HBillType, m.HMaker, m.HChecker, i.HNumber HMaterNumber, i.HName HMaterName,
    i.HModel HMaterModel, u.HNumber HUnitNumber, u.HName HUnitName, p.HNumber HSupNumber, p.HName HSupName,
    d.HNumber HDeptNumber, d.HName HDeptName, e.HNumber HEmpNumber, e.HName HEmpName, r.HNumber HCurNumber,
    r.HName HCurName
from YF_PayMentBillSub s
inner join YF_PayMentBillMain m on s.HInterID = m.HInterID
left join Gy_Material i on s.HMaterID = i.HItemID
left join Gy_Unit u on s.HUnitID = u.HItemID
left join Gy_Supplier p on m.HSupID = p.HItemID
left join Gy_Department d on m.HDeptID = d.HItemID
left join Gy_Employee e on m.HEmpID = e.HItemID
left join Gy_Currency r on m.HCurID = r.HItemID
GO

-- 预收款单表头
create view h_v_YS_ReceiveBeforeBillMain_ForWeb
as
select m.*, c.HNumber HCusNumber, c.HName HCusName, d.HNumber HDeptNumber, d.HName HDeptName, e.HNumber HEmpNumber,
    e.HName HEmpName, r.HNumber HCurNumber, r.HName HCurName
from YS_ReceiveBillMain m
left join Gy_Customer c on m.HCusID = c.HItemID
left join Gy_Department d on m.HDeptID = d.HItemID
left join Gy_Employee e on m.HEmpID = e.HItemID
left join Gy_Currency r on m.HCurID = r.HItemID
GO

-- 预收款单表体
create view h_v_YS_ReceiveBeforeBillSub_ForWeb
as
select s.*, m.HBillNo, m.HDate, m.HBillType, m.HMaker, m.HChecker, i.HNumber HMaterNumber, i.HName HMaterName,
    i.HModel HMaterModel, u.HNumber HUnitNumber, u.HName HUnitName, c.HNumber HCusNumber, c.HName HCusName,
    d.HNumber HDeptNumber, d.HName HDeptName, e.HNumber HEmpNumber, e.HName HEmpName, r.HNumber HCurNumber,
    r.HName HCurName
from YS_ReceiveBillSub s
inner join YS_ReceiveBillMain m on s.HInterID = m.HInterID
left join Gy_Material i on s.HMaterID = i.HItemID
left join Gy_Unit u on s.HUnitID = u.HItemID
left join Gy_Customer c on m.HCusID = c.HItemID
left join Gy_Department d on m.HDeptID = d.HItemID
left join Gy_Employee e on m.HEmpID = e.HItemID
left join Gy_Currency r on m.HCurID = r.HItemID
GO

-- 区域
create view h_v_Gy_AreaSet_ForWeb
as
select m.*
from Gy_AreaSet m
GO

-- 币别
create view h_v_Gy_Currency_ForWeb
as
select m.*
from Gy_Currency m
GO

-- 客户
create view h_v_Gy_Customer_ForWeb
as
select m.*, e.HNumber HEmpNumber, e.HName HEmpName, r.HNumber HCurNumber, r.HName HCurName
from Gy_Customer m
left join Gy_Employee e on m.HEmpID = e.HItemID
left join Gy_Currency r on m.HCurID = r.HItemID
GO

-- 客户类别
create view h_v_Gy_CusType_ForWeb
as
select m.*
from Gy_CusType m
GO

-- 部门
create view h_v_Gy_Department_ForWeb
as
select m.*, e.HNumber HEmpNumber, e.HName HEmpName
from Gy_Department m
left join Gy_Employee e on m.HEmpID = e.HItemID
GO

-- 职务
create view h_v_Gy_Duty_ForWeb
as
select m.*
from Gy_Duty m
GO

-- 职员
create view h_v_Gy_Employee_ForWeb
as
select m.*, d.HNumber HDeptNumber, d.HName HDeptName
from Gy_Employee m
left join Gy_Department d on m.HDeptID = d.HItemID
GO

-- 物料
create view h_v_Gy_Material_ForWeb
as
select m.*, w.HNumber HWHNumber, w.HName HWHName
from Gy_Material m
left join Gy_Warehouse w on m.HWHID = w.HItemID
GO

-- 采购方式
create view h_v_Gy_PoStockStyle_ForWeb
as
select m.*
from Gy_PoStockStyle m
GO

-- 销售方式
create view h_v_Gy_SellStyle_ForWeb
as
select m.*
from Gy_SellStyle m
GO

-- 结算方式
create view h_v_Gy_SettleStyle_ForWeb
as
select m.*
from Gy_SettleStyle m
GO

-- 单一采购员
create view h_v_Gy_SingleBuyer_ForWeb
as
select m.*, e.HNumber HEmpNumber, e.HName HEmpName
from Gy_SingleBuyer m
left join Gy_Employee e on m.HEmpID = e.HItemID
GO

-- 入库方式
create view h_v_Gy_StockInStyle_ForWeb
as
select m.*
from Gy_StockInStyle m
GO

-- 出库方式
create view h_v_Gy_StockOutStyle_ForWeb
as
select m.*
from Gy_StockOutStyle m
GO

-- 供应商
create view h_v_Gy_Supplier_ForWeb
as
select m.*, r.HNumber HCurNumber, r.HName HCurName
from Gy_Supplier m
left join Gy_Currency r on m.HCurID = r.HItemID
GO

-- 行业
create view h_v_Gy_Trade_ForWeb
as
select m.*
from Gy_Trade m
GO

-- 计量单位
create view h_v_Gy_Unit_ForWeb
as
select m.*
from Gy_Unit m
GO
