-- 本系统在金蝶 K3 库中运行的过程（K3 单据类经 ClsCNK3 调用），以及 K3 单据类在本系统库中调用的过程与视图。
-- 测试时本系统的表与 K3 的表同在一库；实际部署时这些过程读本系统表处需加库名前缀。
-- K3 单据类调用的另一些过程在别的文件：h_p_K3_Gy_AddMaterial/UpdateMaterial（11），条码信息、BOM 复制、工序计划、制单人检查（12），
-- h_p_GetNextChecker_Order（13）；方案组视图 h_v_K3_PrjGroup_ExtendList 在 20。
-- 关联数量：K3 源单分录的 FStockQty/FAuxStockQty（入库/出库/领料数量）按引用它的出入库分录重算，
-- 一张单据保存（或修改后重存）时它的数量就计入源单一次；红字单据的数量为负，计入时自然冲减。

-- 本系统自己的表：K3 领料单分录与领料申请分录的对应
create table KF_K3MOSQ (
    HMOInterID int default 0,
    HMOEntryID int default 0,
    HSQInterID int default 0,
    HSQEntryID int default 0
)
GO

-- 本系统自己的表：K3 销售订单的评审记录
create table K3_SeOrderBill_CheckExtend (
    HItemID int identity(1,1) primary key,
    HInterID int default 0,
    HBillNo varchar(255) default '',
    HCusID int default 0,
    HCusNumber varchar(255) default '',
    HBacker varchar(255) default '',
    HBackDate datetime null,
    HDataChecker varchar(255) default '',
    HDataCheckDate datetime null,
    HDataCheckNote varchar(1000) default '',
    HOverRateChecker varchar(255) default '',
    HOverRateCheckDate datetime null,
    HOverRateCheckNote varchar(1000) default '',
    HProdAbilityChecker varchar(255) default '',
    HProdAbilityCheckDate datetime null,
    HProdAbilityCheckNote varchar(1000) default '',
    HCostChecker varchar(255) default '',
    HCostCheckDate datetime null,
    HCostCheckNote varchar(1000) default '',
    HAccAgeChecker varchar(255) default '',
    HAccAgeCheckDate datetime null,
    HAccAgeCheckNote varchar(1000) default '',
    HNowChecker varchar(255) default '',
    HNextChecker varchar(255) default '',
    HStatus int default 0
)
GO

-- 领料申请分录：申请数量与已关联到 K3 领料单的数量
create view h_v_KF_K3MOSQ as
select s.HInterID as hinterid, s.HEntryID as hentryid, s.HQty as hsqqty,
       isnull((select sum(e.FQty) from KF_K3MOSQ k inner join ICStockBillEntry e on e.FInterID = k.HMOInterID and e.FEntryID = k.HMOEntryID
               where k.HSQInterID = s.HInterID and k.HSQEntryID = s.HEntryID), 0) as hmoqty
from Kf_MateOutRequestBillSub s
GO

-- ===================== 关联数量 =====================

-- 重算某张 K3 出入库单所引用的源单分录的关联数量（按分录的 FSourceTranType 找源单：
-- 85 生产任务单 ICMO，71 采购订单 POOrderEntry，72 收料通知/请检单 POInStockEntry（关联数量为 FAuxCommitQty），81 销售订单 SEOrderEntry，88 投料单 PPBomEntry）
create procedure h_p_K3_UpdateSourceStockQty
    @FInterID int
as
begin
    update ICMO set
        FStockQty = isnull((select sum(e.FQty) from ICStockBillEntry e where e.FSourceTranType = 85 and e.FSourceInterId = ICMO.FInterID), 0),
        FAuxStockQty = isnull((select sum(e.Fauxqty) from ICStockBillEntry e where e.FSourceTranType = 85 and e.FSourceInterId = ICMO.FInterID), 0)
    where FInterID in (select FSourceInterId from ICStockBillEntry where FInterID = @FInterID and FSourceTranType = 85)

    update POOrderEntry set
        FStockQty = isnull((select sum(e.FQty) from ICStockBillEntry e where e.FSourceTranType = 71 and e.FSourceInterId = POOrderEntry.FInterID and e.FSourceEntryID = POOrderEntry.FEntryID), 0),
        FAuxStockQty = isnull((select sum(e.Fauxqty) from ICStockBillEntry e where e.FSourceTranType = 71 and e.FSourceInterId = POOrderEntry.FInterID and e.FSourceEntryID = POOrderEntry.FEntryID), 0)
    where exists (select 1 from ICStockBillEntry b where b.FInterID = @FInterID and b.FSourceTranType = 71 and b.FSourceInterId = POOrderEntry.FInterID and b.FSourceEntryID = POOrderEntry.FEntryID)

    update POInStockEntry set
        FAuxCommitQty = isnull((select sum(e.Fauxqty) from ICStockBillEntry e where e.FSourceTranType = 72 and e.FSourceInterId = POInStockEntry.FInterID and e.FSourceEntryID = POInStockEntry.FEntryID), 0)
    where exists (select 1 from ICStockBillEntry b where b.FInterID = @FInterID and b.FSourceTranType = 72 and b.FSourceInterId = POInStockEntry.FInterID and b.FSourceEntryID = POInStockEntry.FEntryID)

    update SEOrderEntry set
        FStockQty = isnull((select sum(e.FQty) from ICStockBillEntry e where e.FSourceTranType = 81 and e.FSourceInterId = SEOrderEntry.FInterID and e.FSourceEntryID = SEOrderEntry.FEntryID), 0),
        FAuxStockQty = isnull((select sum(e.Fauxqty) from ICStockBillEntry e where e.FSourceTranType = 81 and e.FSourceInterId = SEOrderEntry.FInterID and e.FSourceEntryID = SEOrderEntry.FEntryID), 0)
    where exists (select 1 from ICStockBillEntry b where b.FInterID = @FInterID and b.FSourceTranType = 81 and b.FSourceInterId = SEOrderEntry.FInterID and b.FSourceEntryID = SEOrderEntry.FEntryID)

    update PPBomEntry set
        FStockQty = isnull((select sum(e.FQty) from ICStockBillEntry e where e.FSourceTranType = 88 and e.FSourceInterId = PPBomEntry.FInterID and e.FSourceEntryID = PPBomEntry.FEntryID), 0),
        FAuxStockQty = isnull((select sum(e.Fauxqty) from ICStockBillEntry e where e.FSourceTranType = 88 and e.FSourceInterId = PPBomEntry.FInterID and e.FSourceEntryID = PPBomEntry.FEntryID), 0)
    where exists (select 1 from ICStockBillEntry b where b.FInterID = @FInterID and b.FSourceTranType = 88 and b.FSourceInterId = PPBomEntry.FInterID and b.FSourceEntryID = PPBomEntry.FEntryID)
end
GO

create procedure h_p_K3_UpdateBillRelateData_ProdIn_New @FInterID int, @FBillerID int = 0 as exec h_p_K3_UpdateSourceStockQty @FInterID
GO
create procedure h_p_K3_UpdateBillRelateData_POStockIn @FInterID int as exec h_p_K3_UpdateSourceStockQty @FInterID
GO
create procedure h_p_K3_UpdateBillRelateData_POStockInByCheck @FInterID int as exec h_p_K3_UpdateSourceStockQty @FInterID
GO
create procedure h_p_K3_UpdateBillRelateData_POStockIn_New @FInterID int as exec h_p_K3_UpdateSourceStockQty @FInterID
GO
create procedure h_p_K3_UpdateBillRelateData_POStockIn_Red_New @FInterID int as exec h_p_K3_UpdateSourceStockQty @FInterID
GO
create procedure h_p_K3_UpdateBillRelateData_POStockIn_New_POOrder @FInterID int as exec h_p_K3_UpdateSourceStockQty @FInterID
GO
create procedure h_p_K3_UpdateBillRelateData_POStockIn_Red_New_POOrder @FInterID int as exec h_p_K3_UpdateSourceStockQty @FInterID
GO
create procedure h_p_K3_UpdateBillRelateData_MateOut_New @FInterID int as exec h_p_K3_UpdateSourceStockQty @FInterID
GO
create procedure h_p_K3_UpdateBillRelateData_MoveStock_New @FInterID int as exec h_p_K3_UpdateSourceStockQty @FInterID
GO
create procedure h_p_K3_UpdateBillRelateData_MoveStock_Back_New @FInterID int as exec h_p_K3_UpdateSourceStockQty @FInterID
GO
create procedure h_p_K3_UpdateBillRelateData_EntrustOut_New @FInterID int as exec h_p_K3_UpdateSourceStockQty @FInterID
GO
create procedure h_p_K3_UpdateBillRelateData_SellOut_New @FInterID int as exec h_p_K3_UpdateSourceStockQty @FInterID
GO
create procedure h_p_Kf_MateOutBillRelationQty_K3 @FInterID int as exec h_p_K3_UpdateSourceStockQty @FInterID
GO

-- 本系统源单（@SubTable，按 HInterID/HEntryID）的关联数量 HRelationQty 按引用它的 K3 分录（@EntryTable）重算；
-- 只处理单据 @FInterID 引用、且源单类型为 @SourceBillType 的源单分录
create procedure h_p_K3_UpdateRelationQty
    @EntryTable varchar(100),
    @MainTable varchar(100),
    @SubTable varchar(100),
    @FInterID int,
    @SourceBillType varchar(50)
as
begin
    declare @s varchar(4000)
    set @s = 'update ' + @SubTable + ' set HRelationQty = isnull((select sum(e.FQty) from ' + @EntryTable + ' e where e.FSourceTranType = ''' + @SourceBillType + ''''
        + ' and e.FSourceInterId = ' + @SubTable + '.HInterID and e.FSourceEntryID = ' + @SubTable + '.HEntryID), 0)'
        + ' where exists (select 1 from ' + @EntryTable + ' b where b.FInterID = ' + ltrim(@FInterID) + ' and b.FSourceTranType = ''' + @SourceBillType + ''''
        + ' and b.FSourceInterId = ' + @SubTable + '.HInterID and b.FSourceEntryID = ' + @SubTable + '.HEntryID)'
    exec(@s)
end
GO

-- 采购订单保存后：请购单分录的已下单数量按引用它的采购订单分录重算（源单类型 70）
create procedure h_p_Cg_POOrderToUpdate_K3
    @FInterID int
as
begin
    update PORequestEntry set
        FCommitQty = isnull((select sum(e.FQty) from POOrderEntry e where e.FSourceTranType = 70 and e.FSourceInterId = PORequestEntry.FInterID and e.FSourceEntryID = PORequestEntry.FEntryID), 0),
        FAuxCommitQty = isnull((select sum(e.Fauxqty) from POOrderEntry e where e.FSourceTranType = 70 and e.FSourceInterId = PORequestEntry.FInterID and e.FSourceEntryID = PORequestEntry.FEntryID), 0)
    where exists (select 1 from POOrderEntry b where b.FInterID = @FInterID and b.FSourceTranType = 70 and b.FSourceInterId = PORequestEntry.FInterID and b.FSourceEntryID = PORequestEntry.FEntryID)
end
GO

-- ===================== 审核 =====================

-- 审核 K3 出入库单：状态 1，审核人为制单人，审核日期为今天
create procedure h_p_Kf_ICStockBill_Check_K3
    @FInterID int
as
begin
    update ICStockBill set FStatus = 1, FCheckerID = FBillerID, FCheckDate = convert(varchar(10), getdate(), 120)
    where FInterID = @FInterID
end
GO

create procedure h_p_Kf_ProdInBill_Check_K3 @FInterID int as exec h_p_Kf_ICStockBill_Check_K3 @FInterID
GO
create procedure h_p_Kf_POStockInBill_Check_K3 @FInterID int as exec h_p_Kf_ICStockBill_Check_K3 @FInterID
GO
create procedure h_p_Kf_MateOutBill_Check_K3 @FInterID int as exec h_p_Kf_ICStockBill_Check_K3 @FInterID
GO
create procedure h_p_Kf_OtherInBill_Check_K3 @FInterID int as exec h_p_Kf_ICStockBill_Check_K3 @FInterID
GO
create procedure h_p_Kf_OtherOutBill_Check_K3 @FInterID int as exec h_p_Kf_ICStockBill_Check_K3 @FInterID
GO
create procedure h_p_Kf_MoveStockBill_Check_K3 @FInterID int as exec h_p_Kf_ICStockBill_Check_K3 @FInterID
GO
create procedure h_p_Kf_EntrustOutBill_Check_K3 @FInterID int as exec h_p_Kf_ICStockBill_Check_K3 @FInterID
GO

-- 审核（@sType=1）或反审核（其他）K3 预测单 / 销售订单；审核人取 K3 中同名用户，审核日期为 @HDate（@HEntryID 不用：审核整张单据）
create procedure h_p_Sc_PPOrderBill_K3_Check
    @HInterID int,
    @HEntryID int,
    @HDate datetime,
    @HUserName varchar(255),
    @sType int
as
begin
    if @sType = 1
        update PPOrder set FStatus = 1, FCheckDate = @HDate,
            FCheckerID = isnull((select top 1 FUserID from t_User where FName = @HUserName), 0)
        where FInterID = @HInterID
    else
        update PPOrder set FStatus = 0, FCheckDate = null, FCheckerID = 0 where FInterID = @HInterID
end
GO

create procedure h_p_Xs_SeOrderBill_K3_Check
    @HInterID int,
    @HEntryID int,
    @HDate datetime,
    @HUserName varchar(255),
    @sType int
as
begin
    if @sType = 1
        update SEOrder set FStatus = 1, FCheckDate = @HDate,
            FCheckerID = isnull((select top 1 FUserID from t_User where FName = @HUserName), 0)
        where FInterID = @HInterID
    else
        update SEOrder set FStatus = 0, FCheckDate = null, FCheckerID = 0 where FInterID = @HInterID
end
GO

-- 审核 K3 BOM 并设为使用（FUseStatus 1072）
create procedure h_p_K3_Gy_ICBomCheckAndUsed
    @FInterID int,
    @FCheckerID int
as
begin
    update ICBom set FStatus = 1, FCheckerID = @FCheckerID, FAudDate = getdate(), FCheckDate = convert(varchar(10), getdate(), 120), FUseStatus = 1072
    where FInterID = @FInterID
end
GO

-- ===================== 扫描记录 → 单据分录 =====================

-- 条码临时表 KF_PonderationBillMain_Temp 中一张单据（或一条源单分录）的扫描记录移入 Kf_ICStockBillSub_WMS
create procedure h_p_Kf_ICStockBillSub_WMS_Insert
    @HInterID int,
    @HBillType varchar(50),
    @HBillNo varchar(255)
as
begin
    insert into Kf_ICStockBillSub_WMS (HInterID, HEntryID, HBillType, HMaterID, HProcID, HWhID, HSCWhID, HStockPlaceID, HOutStockPlaceID, HGroupID,
        HQty, HBarCode, HAddr, HBatchNo, HMaker, HMakeDate, HSourceInterID, HSourceEntryID, HSourceBillType, HSourceItemID, HSourceBillNo)
    select t.HInterID,
        (select count(*) from KF_PonderationBillMain_Temp t2 where t2.HInterID = t.HInterID and t2.HBillType = t.HBillType and t2.HItemID <= t.HItemID)
            + isnull((select max(w.HEntryID) from Kf_ICStockBillSub_WMS w where w.HInterID = t.HInterID and w.HBillType = t.HBillType), 0),
        t.HBillType, t.HMaterID, t.HProcID, t.HWhID, t.HSCWHID, t.HStockPlaceID, t.HOutStockPlaceID, t.HGroupID,
        t.HQty, t.HBarCode, t.HAddr, t.HBatchNo, t.HMaker, isnull(t.HMakeDate, getdate()), t.HSourceInterID, t.HSourceEntryID, t.HSourceBillType, t.HItemID, t.HSourceBillNo
    from KF_PonderationBillMain_Temp t
    where t.HInterID = @HInterID and t.HBillType = @HBillType
    delete from KF_PonderationBillMain_Temp where HInterID = @HInterID and HBillType = @HBillType
end
GO

create procedure h_p_Kf_ICStockBillSub_WMS_RowInsert
    @HSourceInterID int,
    @HSourceEntryID int,
    @HBillType varchar(50)
as
begin
    insert into Kf_ICStockBillSub_WMS (HInterID, HEntryID, HBillType, HMaterID, HProcID, HWhID, HSCWhID, HStockPlaceID, HOutStockPlaceID, HGroupID,
        HQty, HBarCode, HAddr, HBatchNo, HMaker, HMakeDate, HSourceInterID, HSourceEntryID, HSourceBillType, HSourceItemID, HSourceBillNo)
    select t.HInterID,
        (select count(*) from KF_PonderationBillMain_Temp t2 where t2.HInterID = t.HInterID and t2.HBillType = t.HBillType and t2.HItemID <= t.HItemID)
            + isnull((select max(w.HEntryID) from Kf_ICStockBillSub_WMS w where w.HInterID = t.HInterID and w.HBillType = t.HBillType), 0),
        t.HBillType, t.HMaterID, t.HProcID, t.HWhID, t.HSCWHID, t.HStockPlaceID, t.HOutStockPlaceID, t.HGroupID,
        t.HQty, t.HBarCode, t.HAddr, t.HBatchNo, t.HMaker, isnull(t.HMakeDate, getdate()), t.HSourceInterID, t.HSourceEntryID, t.HSourceBillType, t.HItemID, t.HSourceBillNo
    from KF_PonderationBillMain_Temp t
    where t.HSourceInterID = @HSourceInterID and t.HSourceEntryID = @HSourceEntryID and t.HBillType = @HBillType
    delete from KF_PonderationBillMain_Temp where HSourceInterID = @HSourceInterID and HSourceEntryID = @HSourceEntryID and HBillType = @HBillType
end
GO

-- 一张 K3 单据的扫描记录（Kf_ICStockBillSub_WMS，单据类型 @HBillType）生成它的 ICStockBillEntry 分录（先清掉原有分录）；
-- @Sign 为 -1 时是红字单据，数量为负。仓库与仓位按各单据类自己的写法：生产领料单（24）在 FSCStockID，
-- 调拨单（41）调出在 FSCStockID、调入在 FDCStockID，其余在 FDCStockID
create procedure h_p_Kf_ICStockBillSub_Insert_K3
    @FInterID int,
    @HBillType varchar(50),
    @Sign int
as
begin
    delete from ICStockBillEntry where FInterID = @FInterID
    insert into ICStockBillEntry (FInterID, FEntryID, FBrNo, FItemID, FUnitID, FBatchNo, FQtyMust, FQty, FAuxQtyMust, Fauxqty,
        FDCStockID, FDCSPID, FSCStockID, FSCSPID, Fnote, FSourceBillNo, FSourceTranType, FSourceInterId, FSourceEntryID,
        FICMOBillNo, FICMOInterID, FPPBomEntryID, FOrderBillNo, FOrderInterID, FOrderEntryID)
    select @FInterID,
        (select count(*) from Kf_ICStockBillSub_WMS w2 where w2.HInterID = w.HInterID and w2.HBillType = w.HBillType and w2.HItemID <= w.HItemID),
        '0', w.HMaterID, isnull((select top 1 i.FUnitID from t_ICItem i where i.FItemID = w.HMaterID), 0), w.HBatchNo,
        @Sign * w.HQty, @Sign * w.HQty, @Sign * w.HQty, @Sign * w.HQty,
        case when @HBillType = '24' then 0 else w.HWhID end,
        case when @HBillType = '24' then 0 else w.HStockPlaceID end,
        case when @HBillType = '24' then w.HWhID when @HBillType = '41' then w.HSCWhID else 0 end,
        case when @HBillType = '24' then w.HStockPlaceID when @HBillType = '41' then w.HOutStockPlaceID else 0 end,
        w.HBarCode, w.HSourceBillNo, case when isnumeric(w.HSourceBillType) = 1 then convert(int, w.HSourceBillType) else 0 end, w.HSourceInterID, w.HSourceEntryID,
        case when w.HSourceBillType = '85' then w.HSourceBillNo else '' end,
        case when w.HSourceBillType = '85' then w.HSourceInterID else 0 end,
        case when w.HSourceBillType = '88' then w.HSourceEntryID else 0 end,
        case when w.HSourceBillType = '71' then w.HSourceBillNo else '' end,
        case when w.HSourceBillType = '71' then w.HSourceInterID else 0 end,
        case when w.HSourceBillType = '71' then w.HSourceEntryID else 0 end
    from Kf_ICStockBillSub_WMS w
    where w.HInterID = @FInterID and w.HBillType = @HBillType
end
GO

create procedure h_p_Kf_ProdInBillSub_Insert_K3 @FInterID int, @FBillNo varchar(255) as exec h_p_Kf_ICStockBillSub_Insert_K3 @FInterID, '2', 1
GO
create procedure h_p_Kf_ProdInBillSub_Red_Insert_K3 @FInterID int, @FBillNo varchar(255) as exec h_p_Kf_ICStockBillSub_Insert_K3 @FInterID, '2', -1
GO
create procedure h_p_Kf_POStockInBillSub_Insert_K3 @FInterID int, @FBillNo varchar(255) as exec h_p_Kf_ICStockBillSub_Insert_K3 @FInterID, '1', 1
GO
create procedure h_p_Kf_POStockInBillSub_Red_Insert_K3 @FInterID int, @FBillNo varchar(255) as exec h_p_Kf_ICStockBillSub_Insert_K3 @FInterID, '1', -1
GO
create procedure h_p_Kf_POStockInBillSub_Insert_K3_POOrder @FInterID int, @FBillNo varchar(255) as exec h_p_Kf_ICStockBillSub_Insert_K3 @FInterID, '1', 1
GO
create procedure h_p_Kf_POStockInBillSub_Red_Insert_K3_POOrder @FInterID int, @FBillNo varchar(255) as exec h_p_Kf_ICStockBillSub_Insert_K3 @FInterID, '1', -1
GO
create procedure h_p_Kf_MateOutBillSub_Insert_K3 @FInterID int, @FBillNo varchar(255) as exec h_p_Kf_ICStockBillSub_Insert_K3 @FInterID, '24', 1
GO
create procedure h_p_Kf_MateOutBillSub_Red_Insert_K3 @FInterID int, @FBillNo varchar(255) as exec h_p_Kf_ICStockBillSub_Insert_K3 @FInterID, '24', -1
GO
create procedure h_p_Kf_OtherInBillSub_Insert_K3 @FInterID int, @FBillNo varchar(255) as exec h_p_Kf_ICStockBillSub_Insert_K3 @FInterID, '10', 1
GO
create procedure h_p_Kf_OtherInBillSub_Red_Insert_K3 @FInterID int, @FBillNo varchar(255) as exec h_p_Kf_ICStockBillSub_Insert_K3 @FInterID, '10', -1
GO
create procedure h_p_Kf_OtherOutBillSub_Insert_K3 @FInterID int, @FBillNo varchar(255) as exec h_p_Kf_ICStockBillSub_Insert_K3 @FInterID, '29', 1
GO
create procedure h_p_Kf_OtherOutBillSub_Red_Insert_K3 @FInterID int, @FBillNo varchar(255) as exec h_p_Kf_ICStockBillSub_Insert_K3 @FInterID, '29', -1
GO
create procedure h_p_Kf_MoveStockBillSub_Insert_K3 @FInterID int, @FBillNo varchar(255) as exec h_p_Kf_ICStockBillSub_Insert_K3 @FInterID, '41', 1
GO
create procedure h_p_Kf_EntrustOutBillSub_Insert_K3 @FInterID int, @FBillNo varchar(255) as exec h_p_Kf_ICStockBillSub_Insert_K3 @FInterID, '28', 1
GO
create procedure h_p_Kf_EntrustOutBillSub_Red_Insert_K3 @FInterID int, @FBillNo varchar(255) as exec h_p_Kf_ICStockBillSub_Insert_K3 @FInterID, '28', -1
GO
create procedure h_p_Kf_SellOutBillSub_Insert_K3 @FInterID int, @FBillNo varchar(255) as exec h_p_Kf_ICStockBillSub_Insert_K3 @FInterID, '21', 1
GO

-- WMS 扫描后单据的状态：产品入库单把 K3 单据状态设为 @FStatus（调用方传 0，未审核）
create procedure h_p_K3_ProductIn_Status_UPDate
    @FInterID int,
    @FStatus int,
    @HBillType varchar(50)
as
begin
    update ICStockBill set FStatus = @FStatus where FInterID = @FInterID and FTranType = convert(int, @HBillType)
end
GO

-- 按源单分录移入 WMS 之后的源单状态：本库与 K3 库中都没有记这种状态的列，调用方也不读，故什么也不做
create procedure h_p_K3_MateOut_Status_UPDate @HSourceInterID int, @HSourceEntryID int, @HBillType varchar(50) as return 0
GO
create procedure h_p_K3_OtherOut_Status_UPDate @HSourceInterID int, @HSourceEntryID int, @HBillType varchar(50) as return 0
GO
create procedure h_p_K3_MoveStock_Status_UPDate @HSourceInterID int, @HSourceEntryID int, @HBillType varchar(50) as return 0
GO
create procedure h_p_K3_EntrustOut_Status_UPDate @HSourceInterID int, @HSourceEntryID int, @HBillType varchar(50) as return 0
GO

-- ===================== 其他 =====================

-- 生产投料变更单变更：把变更分录写回 K3 投料单（有投料分录号的改原分录，没有的新增分录）
create procedure PPBomChangeEntry_update
    @FID int
as
begin
    update PPBomEntry set
        FItemID = c.FItemID, FUnitID = c.FUnitID, FMaterielType = c.FMaterielType, FQtyScrap = c.FQtyScrap, FScrap = c.FScrap,
        FAuxQtyMust = c.FAuxQtyMust, FBOMInPutAuxQTY = c.FBOMInPutAuxQTY, FStockID = c.FStockID, FSPID = c.FSPID, FBatchNo = c.FBatchNo
    from PPBomChangeEntry c
    where c.FID = @FID and c.FPPBomInterID = PPBomEntry.FInterID and c.FPPBomEntryID = PPBomEntry.FEntryID and c.FPPBomEntryID <> 0
    insert into PPBomEntry (FInterID, FEntryID, FItemID, FUnitID, FMaterielType, FQtyScrap, FScrap, FAuxQtyMust, FBOMInPutAuxQTY, FStockID, FSPID, FBatchNo)
    select c.FPPBomInterID,
        isnull((select max(e.FEntryID) from PPBomEntry e where e.FInterID = c.FPPBomInterID), 0)
            + (select count(*) from PPBomChangeEntry c2 where c2.FID = c.FID and c2.FPPBomInterID = c.FPPBomInterID and c2.FPPBomEntryID = 0 and c2.FIndex <= c.FIndex),
        c.FItemID, c.FUnitID, c.FMaterielType, c.FQtyScrap, c.FScrap, c.FAuxQtyMust, c.FBOMInPutAuxQTY, c.FStockID, c.FSPID, c.FBatchNo
    from PPBomChangeEntry c
    where c.FID = @FID and c.FPPBomEntryID = 0
end
GO

