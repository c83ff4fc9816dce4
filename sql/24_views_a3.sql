-- A3 系统的资料与单据视图：读 A3 的表（stubs/A3）
-- （测试时 A3 的表与本系统的表同在一库；实际部署时这些视图读 A3 表处需加 A3 库名前缀）
-- 单据列表：hmainid = 单据号（A3 以单据号为内码，字符），hsubid = 分录行号

-- 部门
create view h_v_A3_Department
as
select DeptID HItemID, DeptCode HNumber, DeptName HName, Stopped HStopflag, Remark HRemark
from A3Department
GO

-- 计量单位
create view h_v_A3_Unit
as
select UnitID HItemID, UnitCode HNumber, UnitName HName, Stopped HStopflag, Remark HRemark
from A3Unit
GO

-- 销售订单（作源单：Cls_S_Xs_SeOrderBill 的第二列表；ClsA3_SeOrderBill 按 hmainid 显示）
create view h_v_Xs_SeOrderBillList_A3
as
select o.BillNo hmainid, e.RowNo hsubid, o.BillNo 单据号, o.BillDate 日期, o.InnerBillNo 内部编号, o.Remark 表头备注,
    o.Address 交货地址, o.SSID HSSID, o.CustCode 客户代码, c.HName 客户, o.CurrencyCode 币别代码, o.ExRate 汇率,
    o.EmpCode 业务员代码, o.DeptCode 部门代码, o.CheckerID HCheckerID, o.Checker 审核人, o.Closer 关闭人,
    e.ItemCode 物料代码, e.UnitCode 计量单位代码, e.Qty 数量, e.Price 单价, e.Amount 金额, e.TaxRate 税率, e.TaxAmount 税额,
    e.Color 颜色, e.AfterProcess 后处理方式, e.TotalMeters 总米数, e.MeterWeight 米重, e.Spec 规格, e.PieceQty 根数,
    e.Remark 表体备注
from A3SeOrder o
inner join A3SeOrderEntry e on o.BillNo = e.BillNo
left join A3_Customer_Extend c on o.CustCode = c.HNumber
GO

-- 发货单（ClsA3_SellOutBill 按 hmainid 显示）
create view h_v_Kf_SellOutBillList_A3
as
select o.BillNo hmainid, e.RowNo hsubid, o.BillNo 单据号, o.BillDate 日期, o.InnerBillNo 内部编号, o.Remark 表头备注,
    o.CustCode 客户代码, o.EmpCode 业务员代码, o.DeptCode 部门代码, o.CheckerID HCheckerID,
    e.ItemCode 物料代码, e.UnitCode 计量单位代码, e.QtyMust 应发数量, e.Qty 实发数量, e.Price 单价, e.Amount 金额,
    e.StockCode 发货仓库代码, e.Remark 表体备注
from A3SellOut o
inner join A3SellOutEntry e on o.BillNo = e.BillNo
GO
