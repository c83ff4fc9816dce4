-- 基础资料类调用的存储过程：编码级联更新、单据内码与单据号、权限与工价审核后的统一禁用、物料价格、K3 物料新增与修改、绩效平均工资

-- 修改代码后，把下级代码的前缀（旧代码 + '.'）换成新代码 + '.'（不给旧代码时什么也不改）
create procedure h_p_Gy_UpdateNumber
    @Table varchar(100),
    @NewNumber varchar(255),
    @OldNumber varchar(255) = '.'
as
begin
    declare @sql varchar(4000)
    if @NewNumber = @OldNumber or @OldNumber = '.' return
    set @sql = 'update ' + @Table + ' set HNumber=''' + replace(@NewNumber, '''', '''''') + '''+substring(HNumber,'
        + cast(len(@OldNumber) + 1 as varchar(10)) + ',255) where left(HNumber,' + cast(len(@OldNumber) as varchar(10))
        + ')=''' + replace(@OldNumber, '''', '''''') + ''''
    exec(@sql)
end
GO

-- 取新的单据内码：各单据类型共用一个流水（多种单据共用一张表，内码不能重复）
create procedure h_p_Xt_CreateBillID
    @HBillType varchar(50)
as
begin
    declare @HBillID int
    if not exists (select 1 from Xt_BillID where HBillType = '')
        insert into Xt_BillID (HBillType, HBillID, HBillCode) values ('', 0, 0)
    update Xt_BillID set HBillID = HBillID + 1 where HBillType = ''
    select @HBillID = HBillID from Xt_BillID where HBillType = ''
    select @HBillID as HBillID
end
GO

-- 按单据类型取新的单据号（单据类型 + 6 位流水号）；@Update=1 时占用该号
create procedure h_p_Xt_CreateBillCode
    @HBillType varchar(50),
    @Update bit
as
begin
    declare @HBillCode int
    if not exists (select 1 from Xt_BillID where HBillType = @HBillType)
        insert into Xt_BillID (HBillType, HBillID, HBillCode) values (@HBillType, 0, 0)
    select @HBillCode = HBillCode + 1 from Xt_BillID where HBillType = @HBillType
    if @Update = 1
        update Xt_BillID set HBillCode = @HBillCode where HBillType = @HBillType
    select @HBillType + right('000000' + cast(@HBillCode as varchar(10)), 6) as HBillNo
end
GO

-- 审核后统一禁用：同一用户、同一对象的其他权限记录禁用，只留审核的这一条
create procedure h_p_Gy_UserStockRelationStopflag
    @HItemID int
as
begin
    update Gy_UserStockRelation set HStopflag = 1
    where HItemID <> @HItemID
      and HUserID = (select HUserID from Gy_UserStockRelation where HItemID = @HItemID)
      and HWHID = (select HWHID from Gy_UserStockRelation where HItemID = @HItemID)
end
GO

create procedure h_p_Gy_UserCustomerRelationStopflag
    @HItemID int
as
begin
    update Gy_UserCustomerRelation set HStopflag = 1
    where HItemID <> @HItemID
      and HUserID = (select HUserID from Gy_UserCustomerRelation where HItemID = @HItemID)
      and HCusID = (select HCusID from Gy_UserCustomerRelation where HItemID = @HItemID)
end
GO

create procedure h_p_Gy_UserDeptRelationStopflag
    @HItemID int
as
begin
    update Gy_UserDeptRelation set HStopflag = 1
    where HItemID <> @HItemID
      and HUserID = (select HUserID from Gy_UserDeptRelation where HItemID = @HItemID)
      and HDeptID = (select HDeptID from Gy_UserDeptRelation where HItemID = @HItemID)
end
GO

create procedure h_p_Gy_UserGroupRelationStopflag
    @HItemID int
as
begin
    update Gy_UserGroupRelation set HStopflag = 1
    where HItemID <> @HItemID
      and HUserID = (select HUserID from Gy_UserGroupRelation where HItemID = @HItemID)
      and HGroupID = (select HGroupID from Gy_UserGroupRelation where HItemID = @HItemID)
end
GO

create procedure h_p_Gy_UserMaterRelationStopflag
    @HItemID int
as
begin
    update Gy_UserMaterRelation set HStopflag = 1
    where HItemID <> @HItemID
      and HUserID = (select HUserID from Gy_UserMaterRelation where HItemID = @HItemID)
      and HMaterID = (select HMaterID from Gy_UserMaterRelation where HItemID = @HItemID)
end
GO

create procedure h_p_Xt_UserRelationSupplierStopflag
    @HItemID int
as
begin
    update Xt_UserRelationSupplier set HStopflag = 1
    where HItemID <> @HItemID
      and HUserID = (select HUserID from Xt_UserRelationSupplier where HItemID = @HItemID)
      and HSupID = (select HSupID from Xt_UserRelationSupplier where HItemID = @HItemID)
      and HMaterID = (select HMaterID from Xt_UserRelationSupplier where HItemID = @HItemID)
end
GO

-- 工价审核后，同一物料、工序、生产资源的其他工价禁用
create procedure h_p_Gy_ProcPriceStopflag
    @HItemID int
as
begin
    update Gy_ProcPrice set HStopflag = 1
    where HItemID <> @HItemID
      and HMaterID = (select HMaterID from Gy_ProcPrice where HItemID = @HItemID)
      and HProcID = (select HProcID from Gy_ProcPrice where HItemID = @HItemID)
      and HSourceID = (select HSourceID from Gy_ProcPrice where HItemID = @HItemID)
end
GO

-- 物料对客户的现行单价（已审核、未禁用、最近开始的一条；没有为 0）
create procedure h_p_Gy_GetMatePrice_Cus
    @HMaterID int,
    @HCusID int
as
begin
    declare @HPrice decimal(18,6)
    set @HPrice = 0
    select top 1 @HPrice = HPrice from Gy_MatePriceCus
    where HMaterID = @HMaterID and HRelationID = @HCusID and HStopflag = 0 and HChecker <> ''
    order by HBeginDate desc, HItemID desc
    select @HPrice as 单价
end
GO

-- 物料对供应商的现行单价（已审核、最近开始的一条；没有为 0）
create procedure h_p_Gy_GetMatePrice_Sup
    @HMaterID int,
    @HSupID int
as
begin
    declare @HPrice decimal(18,6)
    set @HPrice = 0
    select top 1 @HPrice = HPrice from Gy_MatePriceSup
    where HMaterID = @HMaterID and HRelationID = @HSupID and HChecker <> ''
    order by HBeginDate desc, HItemID desc
    select @HPrice as 单价
end
GO

-- 在 K3 中新增物料（核算项目总表与物料表各一行，内码取最大内码 + 1），备注记在物料扩展表；返回新内码
create procedure h_p_K3_Gy_AddMaterial
    @HUserID int,
    @HUserName varchar(255),
    @HParentID int,
    @HLevel int,
    @HNumber varchar(255),
    @HShortNumber varchar(255),
    @HName varchar(255),
    @HModel varchar(255),
    @HUnitGroupID int,
    @HUnitID int,
    @HErpClsID int,
    @HAcctID int,
    @HRemark varchar(1000)
as
begin
    declare @HItemID int
    select @HItemID = isnull(max(FItemID), 0) + 1 from t_Item
    insert into t_Item (FItemID, FItemClassID, FNumber, FName, FShortNumber, FParentID, FLevel, FDetail, FDeleted)
    values (@HItemID, 4, @HNumber, @HName, @HShortNumber, @HParentID, @HLevel, 1, 0)
    insert into t_ICItem (FItemID, FNumber, FName, FModel, FShortNumber, FParentID, FErpClsID, FUnitID, FUnitGroupID, FDeleted)
    values (@HItemID, @HNumber, @HName, @HModel, @HShortNumber, @HParentID, @HErpClsID, @HUnitID, @HUnitGroupID, 0)
    insert into K3_Material_Extend (HItemID, HNumber, HName, HModel, HRemark)
    values (@HItemID, @HNumber, @HName, @HModel, @HRemark)
    select @HItemID as HItemID
end
GO

-- 修改 K3 物料的代码、名称、规格、单位与备注
create procedure h_p_K3_Gy_UpdateMaterial
    @HUserID int,
    @HUserName varchar(255),
    @HName varchar(255),
    @HModel varchar(255),
    @HUnitGroupID int,
    @HUnitID int,
    @HRemark varchar(1000),
    @HItemID int,
    @HShortNumber varchar(255),
    @HNumber varchar(255)
as
begin
    update t_Item set FNumber = @HNumber, FName = @HName, FShortNumber = @HShortNumber where FItemID = @HItemID
    update t_ICItem set FNumber = @HNumber, FName = @HName, FModel = @HModel, FShortNumber = @HShortNumber,
        FUnitGroupID = @HUnitGroupID, FUnitID = @HUnitID
    where FItemID = @HItemID
    if exists (select 1 from K3_Material_Extend where HItemID = @HItemID)
        update K3_Material_Extend set HNumber = @HNumber, HName = @HName, HModel = @HModel, HRemark = @HRemark where HItemID = @HItemID
    else
        insert into K3_Material_Extend (HItemID, HNumber, HName, HModel, HRemark) values (@HItemID, @HNumber, @HName, @HModel, @HRemark)
end
GO

-- 绩效核算：班组某年某期工资单的计件工资合计、工时合计与每工时平均工资
create procedure h_p_Pay_GetAvgMoney
    @HYear int,
    @HPeriod int,
    @HGroupID int
as
begin
    declare @HSumMoney decimal(18,6), @HSumWorkTimes decimal(18,6)
    select @HSumMoney = isnull(sum(s.HPiecePay), 0), @HSumWorkTimes = isnull(sum(s.HWorkTimes), 0)
    from Pay_PayMentBillMain m
    inner join Pay_PayMentBillSub s on m.HInterID = s.HInterID
    where m.HYear = @HYear and m.HPeriod = @HPeriod and m.HGroupID = @HGroupID
    select @HSumMoney as HSumMoney, @HSumWorkTimes as HSumWorkTimes,
        case when @HSumWorkTimes = 0 then 0 else @HSumMoney / @HSumWorkTimes end as HRate
end
GO
