-- A3 系统数据库的替身（stand-in for the A3 system's database）：只含本系统 A3 视图（sql/24_views_a3.sql）所读的 A3 表与列，供测试和试用。
-- A3 的真实库结构无从取得：表名、列名为替身自拟。A3 的单据以单据号为内码（字符），分录以行号区分；
-- 客户、物料、单位、仓库、业务员、部门在单据中记代码。

-- 部门
create table A3Department (
    DeptID int default 0,
    DeptCode varchar(255) default '',
    DeptName varchar(255) default '',
    Stopped bit default 0,
    Remark varchar(1000) default ''
)
GO

-- 计量单位
create table A3Unit (
    UnitID int default 0,
    UnitCode varchar(255) default '',
    UnitName varchar(255) default '',
    Stopped bit default 0,
    Remark varchar(1000) default ''
)
GO

-- 销售订单表头
create table A3SeOrder (
    BillNo varchar(255) default '',
    BillDate datetime null,
    InnerBillNo varchar(255) default '',
    Address varchar(255) default '',
    SSID varchar(255) default '',
    CustCode varchar(255) default '',
    CurrencyCode varchar(255) default '',
    ExRate decimal(18,6) default 1,
    EmpCode varchar(255) default '',
    DeptCode varchar(255) default '',
    CheckerID int default 0,
    Checker varchar(255) default '',
    Closer varchar(255) default '',
    Remark varchar(1000) default ''
)
GO

-- 销售订单分录
create table A3SeOrderEntry (
    BillNo varchar(255) default '',
    RowNo int default 0,
    ItemCode varchar(255) default '',
    UnitCode varchar(255) default '',
    Qty decimal(18,6) default 0,
    Price decimal(18,6) default 0,
    Amount decimal(18,6) default 0,
    TaxRate decimal(18,6) default 0,
    TaxAmount decimal(18,6) default 0,
    Color varchar(255) default '',
    AfterProcess varchar(255) default '',
    TotalMeters decimal(18,6) default 0,
    MeterWeight varchar(255) default '',
    Spec varchar(255) default '',
    PieceQty decimal(18,6) default 0,
    Remark varchar(1000) default ''
)
GO

-- 发货单（销售出库）表头
create table A3SellOut (
    BillNo varchar(255) default '',
    BillDate datetime null,
    InnerBillNo varchar(255) default '',
    CustCode varchar(255) default '',
    EmpCode varchar(255) default '',
    DeptCode varchar(255) default '',
    CheckerID int default 0,
    Remark varchar(1000) default ''
)
GO

-- 发货单分录
create table A3SellOutEntry (
    BillNo varchar(255) default '',
    RowNo int default 0,
    ItemCode varchar(255) default '',
    UnitCode varchar(255) default '',
    QtyMust decimal(18,6) default 0,
    Qty decimal(18,6) default 0,
    Price decimal(18,6) default 0,
    Amount decimal(18,6) default 0,
    StockCode varchar(255) default '',
    Remark varchar(1000) default ''
)
GO
