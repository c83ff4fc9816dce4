-- 金蝶 K3 数据库的替身（stand-in for Kingdee K3's database）：本系统代码调用的 K3 自带存储过程，只做调用方需要的最朴素的事

-- 取表的下一个内码（记在 ICMaxNum），每次调用返回新内码
create procedure GetICMaxNum
    @TableName varchar(50),
    @FInterID int output,
    @Increment int = 1,
    @UserID int = 0
as
begin
    if not exists (select 1 from ICMaxNum where FTableName = @TableName)
        insert into ICMaxNum (FTableName, FMaxNum) values (@TableName, 1000)
    update ICMaxNum set FMaxNum = FMaxNum + isnull(@Increment, 1) where FTableName = @TableName
    select @FInterID = FMaxNum from ICMaxNum where FTableName = @TableName
end
GO

-- 旧版取内码，与 GetICMaxNum 共用 ICMaxNum
create procedure GetICMaxNumOld
    @TableName varchar(50),
    @FInterID int output,
    @Increment int = 1,
    @UserID int = 0
as
begin
    exec GetICMaxNum @TableName, @FInterID output, @Increment, @UserID
end
GO

-- K3 保存单据后重算关联数据（源单的关联数量等）。替身里什么也不做：
-- 调用方不读它的结果，本系统的关联数量由 h_p_K3_UpdateBillRelateData_… 与 h_p_K3_UpdateRelationQty 维护
create procedure p_UpdateBillRelateData
    @TranType int,
    @InterID int,
    @Table varchar(50),
    @EntryTable varchar(50)
as
begin
    return 0
end
GO

-- 取单据类型的下一个单据编号（记在 ICBillNo）；@IsSave=1 时占用该编号
create procedure HX_GetICBillNo
    @IsSave int,
    @BillType int
as
begin
    if not exists (select 1 from ICBillNo where FBillID = @BillType)
        insert into ICBillNo (FBillID, FPreLetter, FCurNo) values (@BillType, 'K3' + ltrim(@BillType) + '-', 0)
    declare @No int
    select @No = FCurNo + 1 from ICBillNo where FBillID = @BillType
    if @IsSave = 1
        update ICBillNo set FCurNo = @No where FBillID = @BillType
    select FPreLetter + right('000000' + ltrim(@No), 6) as FBillNo from ICBillNo where FBillID = @BillType
end
GO
