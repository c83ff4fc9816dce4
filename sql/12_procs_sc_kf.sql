-- 生产（Sc）、仓库（Kf）单据所调用的视图与存储过程
-- 关联量规则：下推单据把数量加到源单明细的 HRelationQty，删除时减回；超过源单数量则 RAISERROR，调用方的事务随之回滚

-- ===== 视图 =====

-- 自动排产单（按派工批次 HRelationInterID 显示）
create view h_v_Sc_WorkBillAutoSortBillMain
as
select * from Sc_WorkBillAutoSortBillMain
GO

-- 自动排产单：按生产任务单排列（只列有任务单的行）
create view h_v_Sc_WorkBillAutoSortBillMain_ICMO
as
select * from Sc_WorkBillAutoSortBillMain where HICMOInterID <> 0
GO

-- 月排产单
create view h_v_Sc_WorkBillMonthSortBillMain
as
select * from Sc_WorkBillMonthSortBillMain
GO

-- 月排产单：按生产任务单排列
create view h_v_Sc_WorkBillMonthSortBillMain_ICMO
as
select * from Sc_WorkBillMonthSortBillMain where HICMOInterID <> 0
GO

-- 包装合并、拆分、倍包单的明细（带表头的单据号、日期）
create view h_v_Sc_PackUnionBillSub
as
select s.*, m.HBillNo, m.HDate from Sc_PackUnionBillSub s left join Sc_PackUnionBillMain m on s.HInterID = m.HInterID
GO

create view h_v_Sc_PackSplitBillSub
as
select s.*, m.HBillNo, m.HDate from Sc_PackSplitBillSub s left join Sc_PackSplitBillMain m on s.HInterID = m.HInterID
GO

create view h_v_Sc_PackDoubleBillSub
as
select s.*, m.HBillNo, m.HDate from Sc_PackDoubleBillSub s left join Sc_PackDoubleBillMain m on s.HInterID = m.HInterID
GO

-- ===== 排产：资源产能、入库量、状态 =====

-- 资源产能：物料标准工艺路线中该工序的单位产量
create procedure h_p_Sc_SetSourceWorkQty
    @HMaterID int,
    @HProcID int,
    @HSourceID int
as
begin
    select top 1 s.HWorkQty
    from Gy_RoutingBillSub s inner join Gy_RoutingBillMain m on s.HInterID = m.HInterID
    where m.HMaterID = @HMaterID and s.HProcID = @HProcID
    order by m.HStandard desc, m.HInterID desc
end
GO

-- 资源产能（新）：优先取工作中心与该资源相同的工艺路线工序
create procedure h_p_Sc_SetSourceWorkQty_New
    @HMaterID int,
    @HProcID int,
    @HSourceID int
as
begin
    declare @HCenterID int
    select @HCenterID = HCenterID from Gy_Source where HItemID = @HSourceID
    select top 1 s.HWorkQty
    from Gy_RoutingBillSub s inner join Gy_RoutingBillMain m on s.HInterID = m.HInterID
    where m.HMaterID = @HMaterID and s.HProcID = @HProcID
    order by case when s.HCenterID = isnull(@HCenterID, 0) then 0 else 1 end, m.HStandard desc, m.HInterID desc
end
GO

-- 产线产能（新）：工艺路线表头的主工序产量
create procedure h_p_Sc_SetLineSourceWorkQty_New
    @HMaterID int,
    @HProcID int,
    @HSourceID int
as
begin
    select top 1 HMainWorkQty as HWorkQty
    from Gy_RoutingBillMain
    where HMaterID = @HMaterID and (HMainProcID = @HProcID or @HProcID = 0)
    order by HStandard desc, HInterID desc
end
GO

-- 生产任务单的入库量（产品入库单 1202 按任务单关联的数量）与该资源上已分日计划的数量
create procedure h_p_Sc_SetSourceStockInQty
    @HICMOInterID int,
    @HSourceID int
as
begin
    declare @RelationQty decimal(18,6), @SplitRelationQty decimal(18,6)
    select @RelationQty = isnull(sum(s.HQty), 0)
    from Kf_ICStockBillSub s inner join Kf_ICStockBillMain m on s.HInterID = m.HInterID
    where m.HBillType = '1202' and s.HSourceInterID = @HICMOInterID
    select @SplitRelationQty = isnull(sum(HDatePlanQty), 0)
    from Sc_ICMOBillStatus_Tmp
    where HICMOInterID = @HICMOInterID and HSourceID = @HSourceID
    select @RelationQty as RelationQty, @SplitRelationQty as SplitRelationQty
end
GO

-- 资源预约：任务单在该资源、该日的状态置为传入的状态（备料）
create procedure h_p_Sc_SetICMOStatus_ReadyMater
    @HSourceID int,
    @HICMOInterID int,
    @HDate datetime,
    @HStatus int,
    @HUser varchar(50)
as
begin
    update Sc_ICMOBillStatus_Tmp set HICMOStatus = @HStatus
    where HICMOInterID = @HICMOInterID and HSourceID = @HSourceID and HDate = @HDate
    update Sc_WorkBillAutoSortBillMain set HICMOStatus = @HStatus, HUpDater = @HUser, HUpDateDate = convert(varchar(20), getdate(), 120)
    where HICMOInterID = @HICMOInterID and HSourceID = @HSourceID
    update Sc_WorkBillMonthSortBillMain set HICMOStatus = @HStatus, HUpDater = @HUser, HUpDateDate = convert(varchar(20), getdate(), 120)
    where HICMOInterID = @HICMOInterID and HSourceID = @HSourceID
end
GO

-- 资源开工：任务单在该资源、该日置为传入的状态并记开工时间，该资源上其他任务单不再是当前生产
create procedure h_p_Sc_SetICMOStatus_ReadyStart
    @HSourceID int,
    @HICMOInterID int,
    @HDate datetime,
    @HStatus int,
    @HUser varchar(50)
as
begin
    update Sc_ICMOBillStatus_Tmp set HCurWorkFlag = 0 where HSourceID = @HSourceID
    update Sc_ICMOBillStatus_Tmp set HICMOStatus = @HStatus, HCurWorkFlag = 1, HBeginDate = getdate()
    where HICMOInterID = @HICMOInterID and HSourceID = @HSourceID and HDate = @HDate
    update Sc_WorkBillAutoSortBillMain set HICMOStatus = @HStatus, HUpDater = @HUser, HUpDateDate = convert(varchar(20), getdate(), 120)
    where HICMOInterID = @HICMOInterID and HSourceID = @HSourceID
    update Sc_WorkBillMonthSortBillMain set HICMOStatus = @HStatus, HUpDater = @HUser, HUpDateDate = convert(varchar(20), getdate(), 120)
    where HICMOInterID = @HICMOInterID and HSourceID = @HSourceID
end
GO

-- 清除排产单：该用户、该部门未锁定的排产行标为删除（@HDate 为删除日期，省略取当前时间）
create procedure h_p_Sc_DeleteWorkAutoBillList
    @HUser varchar(50),
    @HDeptID int,
    @HDate varchar(50) = ''
as
begin
    if isnull(@HDate, '') = '' set @HDate = convert(varchar(20), getdate(), 120)
    update Sc_WorkBillAutoSortBillMain set HDeleteMan = @HUser, HDeleteDate = @HDate
    where HDeptID = @HDeptID and HMaker = @HUser and HLocked = 0 and HDeleteMan = ''
    update Sc_WorkBillMonthSortBillMain set HDeleteMan = @HUser, HDeleteDate = @HDate
    where HDeptID = @HDeptID and HMaker = @HUser and HLocked = 0 and HDeleteMan = ''
end
GO

-- 生产任务单是否完工：扫描汇报（Sc_ICMOReportBillSub_WMS）的数量达到计划数量时 HBool 非空
create procedure h_p_Sc_ICMOReportBill_WMSQty
    @HInterID int
as
begin
    declare @HQty decimal(18,6), @HPlanQty decimal(18,6)
    select @HQty = isnull(sum(HQty), 0) from Sc_ICMOReportBillSub_WMS where HSourceInterID = @HInterID
    select @HPlanQty = HPlanQty from Sc_ICMOBillMain where HInterID = @HInterID
    select @HQty as HQty, isnull(@HPlanQty, 0) as HPlanQty,
        case when @HPlanQty > 0 and @HQty >= @HPlanQty then '完工' else '' end as HBool
end
GO

-- 生产计划变更申请单生效：按单上的任务单、分批号、资源改日计划数量
create procedure h_p_Sc_ICMOSortBill_UPDATE
    @HInterID int
as
begin
    declare @HICMOInterID int, @HSplitNO varchar(255), @HSourceID int, @HChangeQty decimal(18,6)
    select @HICMOInterID = HSourceInterID, @HSplitNO = HSplitNO, @HSourceID = HSourceID, @HChangeQty = HChangeQty
    from Sc_ICMOSortChangeBillMain where HInterID = @HInterID
    if @HICMOInterID is null
    begin
        raiserror('生产计划变更申请单不存在', 16, 1)
        return
    end
    update Sc_ICMOBillStatus_Tmp set HDatePlanQty = @HChangeQty
    where HICMOInterID = @HICMOInterID and HSplitNO = @HSplitNO and HSourceID = @HSourceID
end
GO

-- 工序计划变更单生效：变更单明细的数量、资源、计划时间写回工序计划单的对应明细
create procedure Sc_ProcessPlanChange_update
    @HInterID int
as
begin
    update Sc_ProcessPlanSub set
        HQty = (select top 1 c.HQty from Sc_ProcessPlanChangeSub c where c.HInterID = @HInterID and c.HSourceInterID = Sc_ProcessPlanSub.HInterID and c.HSourceEntryID = Sc_ProcessPlanSub.HEntryID),
        HSourceID = (select top 1 c.HSourceID from Sc_ProcessPlanChangeSub c where c.HInterID = @HInterID and c.HSourceInterID = Sc_ProcessPlanSub.HInterID and c.HSourceEntryID = Sc_ProcessPlanSub.HEntryID),
        HPlanBeginDate = (select top 1 c.HPlanBeginDate from Sc_ProcessPlanChangeSub c where c.HInterID = @HInterID and c.HSourceInterID = Sc_ProcessPlanSub.HInterID and c.HSourceEntryID = Sc_ProcessPlanSub.HEntryID),
        HPlanEndDate = (select top 1 c.HPlanEndDate from Sc_ProcessPlanChangeSub c where c.HInterID = @HInterID and c.HSourceInterID = Sc_ProcessPlanSub.HInterID and c.HSourceEntryID = Sc_ProcessPlanSub.HEntryID)
    where exists (select 1 from Sc_ProcessPlanChangeSub c where c.HInterID = @HInterID and c.HSourceInterID = Sc_ProcessPlanSub.HInterID and c.HSourceEntryID = Sc_ProcessPlanSub.HEntryID)
end
GO

-- ===== 源单关联量（新增时加上，删除时减回） =====

-- 新增返工工序单：源工序计划单明细的关联数量加上本单数量（@HSign 为 -1 时减去）
create procedure h_p_Sc_ProcessPlanUpdateToPlan
    @HInterID int,
    @HSign int = 1
as
begin
    update Sc_ProcessPlanSub set HRelationQty = HRelationQty + @HSign *
        (select isnull(sum(b.HQty), 0) from Sc_ProcessBackPlanSub b
         where b.HInterID = @HInterID and b.HSourceInterID = Sc_ProcessPlanSub.HInterID and b.HSourceEntryID = Sc_ProcessPlanSub.HEntryID)
    where exists (select 1 from Sc_ProcessBackPlanSub b
         where b.HInterID = @HInterID and b.HSourceInterID = Sc_ProcessPlanSub.HInterID and b.HSourceEntryID = Sc_ProcessPlanSub.HEntryID)
end
GO

-- 删除返工工序单：从源工序计划单明细的关联数量中减去本单数量
create procedure h_p_Sc_ProcessPlanUpdateToPlanDelete
    @HInterID int
as
begin
    exec h_p_Sc_ProcessPlanUpdateToPlan @HInterID, -1
end
GO

-- 新增委外工序入库单：源委外工序出库单明细的关联数量加上本单数量（@HSign 为 -1 时减去）
create procedure h_p_Kf_EntrustProcInUpdateToProcOut
    @HInterID int,
    @HSign int = 1
as
begin
    update Kf_ICStockBillSub set HRelationQty = HRelationQty + @HSign *
        (select isnull(sum(b.HQty), 0) from Kf_ICStockBillSub b
         where b.HInterID = @HInterID and b.HSourceInterID = Kf_ICStockBillSub.HInterID and b.HSourceEntryID = Kf_ICStockBillSub.HEntryID)
    where HInterID <> @HInterID and exists (select 1 from Kf_ICStockBillSub b
         where b.HInterID = @HInterID and b.HSourceInterID = Kf_ICStockBillSub.HInterID and b.HSourceEntryID = Kf_ICStockBillSub.HEntryID)
end
GO

-- 删除委外工序入库单：从源委外工序出库单明细的关联数量中减去本单数量
create procedure h_p_Kf_EntrustProcInUpdateToProcOutDelete
    @HInterID int
as
begin
    exec h_p_Kf_EntrustProcInUpdateToProcOut @HInterID, -1
end
GO

-- ===== 审核生成调拨单 =====

-- 由报废申请单（3735）或模具保养计划表（3818）生成调拨单（1207）：
-- 明细为源单未调拨的数量，源单明细的 HRelationQty 加上调拨数量；超过源单数量（已全部调拨）时报错
create procedure h_p_Kf_MoveStockBill_Add
    @HSourceInterID int,
    @HInterID int,
    @HBillNo varchar(50),
    @HUser varchar(50)
as
begin
    declare @HSourceBillType varchar(20), @HSourceBillNo varchar(50), @HWHID int, @HSCWHID int, @HDeptID int
    if exists (select 1 from Sc_MateWasterRequestBillMain where HInterID = @HSourceInterID)
    begin
        select @HSourceBillType = '3735', @HSourceBillNo = HBillNo, @HWHID = HWHID, @HSCWHID = HSCWHID, @HDeptID = HDeptID
        from Sc_MateWasterRequestBillMain where HInterID = @HSourceInterID
        if not exists (select 1 from Sc_MateWasterRequestBillSub where HInterID = @HSourceInterID and HQty - HRelationQty > 0)
        begin
            raiserror('报废申请单已全部调拨，关联数量不能超过申请数量', 16, 1)
            return
        end
        insert into Kf_ICStockBillMain (HInterID, HBillNo, HBillType, HBillSubType, HDate, HYear, HPeriod, HWHID, HSCWHID, HDeptID, HMaker, HMakeDate, HRemark)
        values (@HInterID, @HBillNo, '1207', '1207', convert(varchar(10), getdate(), 120), year(getdate()), month(getdate()), @HWHID, @HSCWHID, @HDeptID, @HUser, convert(varchar(20), getdate(), 120), '由报废申请单 ' + @HSourceBillNo + ' 生成')
        insert into Kf_ICStockBillSub (HInterID, HEntryID, HMaterID, HUnitID, HBatchNo, HQtyMust, HQty, HPrice, HMoney, HWHID, HSCWHID,
            HSourceInterID, HSourceEntryID, HSourceBillType, HSourceBillNo, HRemark)
        select @HInterID, HEntryID, HMaterID, HUnitID, HBatchNo, HQty - HRelationQty, HQty - HRelationQty, HPrice, HPrice * (HQty - HRelationQty), @HWHID, @HSCWHID,
            HInterID, HEntryID, @HSourceBillType, @HSourceBillNo, HRemark
        from Sc_MateWasterRequestBillSub where HInterID = @HSourceInterID and HQty - HRelationQty > 0
        update Sc_MateWasterRequestBillSub set HRelationQty = HQty where HInterID = @HSourceInterID
        return
    end
    if exists (select 1 from Sc_MouldMaintainPlanBillMain where HInterID = @HSourceInterID)
    begin
        select @HSourceBillType = '3818', @HSourceBillNo = HBillNo
        from Sc_MouldMaintainPlanBillMain where HInterID = @HSourceInterID
        if not exists (select 1 from Sc_MouldMaintainPlanBillSub where HInterID = @HSourceInterID and HQty - HRelationQty > 0)
        begin
            raiserror('模具保养计划表已全部调拨，关联数量不能超过计划数量', 16, 1)
            return
        end
        insert into Kf_ICStockBillMain (HInterID, HBillNo, HBillType, HBillSubType, HDate, HYear, HPeriod, HMaker, HMakeDate, HRemark)
        values (@HInterID, @HBillNo, '1207', '1207', convert(varchar(10), getdate(), 120), year(getdate()), month(getdate()), @HUser, convert(varchar(20), getdate(), 120), '由模具保养计划表 ' + @HSourceBillNo + ' 生成')
        insert into Kf_ICStockBillSub (HInterID, HEntryID, HMaterID, HUnitID, HQtyMust, HQty, HSourceInterID, HSourceEntryID, HSourceBillType, HSourceBillNo, HRemark)
        select @HInterID, HEntryID, HMaterID, HUnitID, HQty - HRelationQty, HQty - HRelationQty, HInterID, HEntryID, @HSourceBillType, @HSourceBillNo, HRemark
        from Sc_MouldMaintainPlanBillSub where HInterID = @HSourceInterID and HQty - HRelationQty > 0
        update Sc_MouldMaintainPlanBillSub set HRelationQty = HQty where HInterID = @HSourceInterID
        return
    end
    raiserror('源单不存在', 16, 1)
end
GO

-- ===== 模具单据：扫描记录转为明细、按条码取信息 =====

-- 扫描记录（Kf_ICStockBillSub_WMS，按内码与单据类型）转为模具出入库单明细（Sc_MouldStockBillSub），原有明细先删除
create procedure h_p_Sc_MouldStockBillSub_WMS_Insert
    @HInterID int,
    @HBillType varchar(20),
    @HBillNo varchar(50)
as
begin
    delete from Sc_MouldStockBillSub where HInterID = @HInterID
    insert into Sc_MouldStockBillSub (HInterID, HEntryID, HMaterID, HQtyMust, HQty, HWHID, HSCWHID, HSPID, HSCSPID, HBatchNo, HBarCode,
        HSourceInterID, HSourceEntryID, HSourceBillType, HSourceBillNo, HRemark)
    select @HInterID, HItemID, HMaterID, HQty, HQty, HWhID, HSCWhID, HStockPlaceID, HOutStockPlaceID, HBatchNo, HBarCode,
        HSourceInterID, HSourceEntryID, HSourceBillType, HSourceBillNo, @HBillNo
    from Kf_ICStockBillSub_WMS where HInterID = @HInterID and HBillType = @HBillType
end
GO

create procedure h_p_Sc_MouldProdOutBillSub_Insert @HInterID int, @HBillNo varchar(50)
as
begin
    exec h_p_Sc_MouldStockBillSub_WMS_Insert @HInterID, '3796', @HBillNo
end
GO

create procedure h_p_Sc_MouldProdMoveBillSub_Insert @HInterID int, @HBillNo varchar(50)
as
begin
    exec h_p_Sc_MouldStockBillSub_WMS_Insert @HInterID, '3814', @HBillNo
end
GO

create procedure h_p_Sc_MouldOtherInBillSub_Insert @HInterID int, @HBillNo varchar(50)
as
begin
    exec h_p_Sc_MouldStockBillSub_WMS_Insert @HInterID, '3827', @HBillNo
end
GO

create procedure h_p_Sc_MouldOtherOutBillSub_Insert @HInterID int, @HBillNo varchar(50)
as
begin
    exec h_p_Sc_MouldStockBillSub_WMS_Insert @HInterID, '3828', @HBillNo
end
GO

create procedure h_p_Sc_MouldBorrowInBillSub_Insert @HInterID int, @HBillNo varchar(50)
as
begin
    exec h_p_Sc_MouldStockBillSub_WMS_Insert @HInterID, '3829', @HBillNo
end
GO

create procedure h_p_Sc_MouldBorrowOutBillSub_Insert @HInterID int, @HBillNo varchar(50)
as
begin
    exec h_p_Sc_MouldStockBillSub_WMS_Insert @HInterID, '3830', @HBillNo
end
GO

create procedure h_p_Sc_MouldScrapInBillSub_Insert @HInterID int, @HBillNo varchar(50)
as
begin
    exec h_p_Sc_MouldStockBillSub_WMS_Insert @HInterID, '3831', @HBillNo
end
GO

create procedure h_p_Sc_MouldScrapOutBillSub_Insert @HInterID int, @HBillNo varchar(50)
as
begin
    exec h_p_Sc_MouldStockBillSub_WMS_Insert @HInterID, '3832', @HBillNo
end
GO

-- 条码信息：条码档案的物料、数量、批次，单价取物料的计划单价（销售出库取销售单价），金额 = 数量 × 单价
create procedure h_p_Sc_MouldProdOutInfoByBarCode
    @HBarCode varchar(255)
as
begin
    select b.HMaterID, b.HQty, b.HBatchNo, isnull(m.HPlanPrice, 0) as HPrice, b.HQty * isnull(m.HPlanPrice, 0) as HAmount
    from Gy_BarCodeBill b left join Gy_Material m on b.HMaterID = m.HItemID
    where b.HBarCode = @HBarCode
end
GO

create procedure h_p_Sc_MouldProdMoveInfoByBarCode
    @HBarCode varchar(255)
as
begin
    exec h_p_Sc_MouldProdOutInfoByBarCode @HBarCode
end
GO

create procedure h_p_Kf_ProductInInfoByBarCode
    @HBarCode varchar(255)
as
begin
    exec h_p_Sc_MouldProdOutInfoByBarCode @HBarCode
end
GO

create procedure h_p_Kf_EntrustOutInfoByBarCode
    @HBarCode varchar(255)
as
begin
    exec h_p_Sc_MouldProdOutInfoByBarCode @HBarCode
end
GO

create procedure h_p_Kf_SellOutInfoByBarCode
    @HBarCode varchar(255)
as
begin
    select b.HMaterID, b.HQty, b.HBatchNo, isnull(m.HSalePrice, 0) as HPrice, b.HQty * isnull(m.HSalePrice, 0) as HAmount
    from Gy_BarCodeBill b left join Gy_Material m on b.HMaterID = m.HItemID
    where b.HBarCode = @HBarCode
end
GO

-- ===== 仓库：库存、处理方式 =====

-- 物料即时库存（@HWHID=0 为全部仓库），以文字返回
create procedure h_p_Kf_GetMaterStockQty
    @HMaterID int,
    @HWHID int
as
begin
    select cast(isnull(sum(即时库存), 0) as varchar(50)) as sSQL
    from h_v_KF_ICInventoryList where HMaterID = @HMaterID and (@HWHID = 0 or HWHID = @HWHID)
end
GO

-- 物料该批次有不良或报废的质检记录（待处理）时返回这些记录；无记录表示可以调拨
create procedure h_p_Kf_CheckDisposeWay
    @HMaterID int,
    @HBatchNo varchar(255)
as
begin
    select q.*
    from Sc_QualityReportBillSub_WMS q inner join Gy_BarCodeBill b on q.HBarCode = b.HBarCode
    where b.HMaterID = @HMaterID and b.HBatchNo = @HBatchNo and (q.HBadReasonID <> 0 or q.HWasterReasonID <> 0)
end
GO

-- ===== 过磅临时表 =====

-- 扫描条码：按条码档案的物料、数量、批次加一行
create procedure h_p_KF_PonderationBillMain_Temp_Add
    @HInterID int,
    @HWhID int,
    @HBillType varchar(20),
    @HBarCode varchar(255),
    @HSourceInterID int,
    @HSourceEntryID int,
    @HSourceBillType varchar(20),
    @HMaker varchar(50)
as
begin
    insert into KF_PonderationBillMain_Temp (HInterID, HBillType, HMaterID, HWhID, HQty, HBatchNo, HBarCode, HSourceInterID, HSourceEntryID, HSourceBillType, HMaker, HMakeDate)
    select @HInterID, @HBillType, HMaterID, @HWhID, HQty, HBatchNo, @HBarCode, @HSourceInterID, @HSourceEntryID, @HSourceBillType, @HMaker, getdate()
    from Gy_BarCodeBill where HBarCode = @HBarCode
end
GO

-- 销售出库扫描：带发出、调入仓库
create procedure h_p_KF_PonderationBillMain_Temp_Add_Sell
    @HInterID int,
    @HBillType varchar(20),
    @HBarCode varchar(255),
    @HWhID int,
    @HSCWHID int,
    @HMaker varchar(50)
as
begin
    insert into KF_PonderationBillMain_Temp (HInterID, HBillType, HMaterID, HWhID, HSCWHID, HQty, HBatchNo, HBarCode, HMaker, HMakeDate)
    select @HInterID, @HBillType, HMaterID, @HWhID, @HSCWHID, HQty, HBatchNo, @HBarCode, @HMaker, getdate()
    from Gy_BarCodeBill where HBarCode = @HBarCode
end
GO

-- 选单扫描：带源单
create procedure h_p_KF_PonderationBillMain_Temp_Add_Select
    @HInterID int,
    @HBillType varchar(20),
    @HBarCode varchar(255),
    @HMaker varchar(50),
    @HSourceInterID int,
    @HSourceEntryID int
as
begin
    insert into KF_PonderationBillMain_Temp (HInterID, HBillType, HMaterID, HQty, HBatchNo, HBarCode, HSourceInterID, HSourceEntryID, HMaker, HMakeDate)
    select @HInterID, @HBillType, HMaterID, HQty, HBatchNo, @HBarCode, @HSourceInterID, @HSourceEntryID, @HMaker, getdate()
    from Gy_BarCodeBill where HBarCode = @HBarCode
end
GO

-- 常规（无条码）：物料与数量
create procedure h_p_KF_PonderationBillMain_Temp_Add_ChangGui
    @HInterID int,
    @HBillType varchar(20),
    @HMaterID int,
    @HQty decimal(18,6)
as
begin
    insert into KF_PonderationBillMain_Temp (HInterID, HBillType, HMaterID, HQty, HMakeDate)
    values (@HInterID, @HBillType, @HMaterID, @HQty, getdate())
end
GO

-- 按批次：物料、仓库仓位、批次、源单、条码、数量
create procedure h_p_KF_PonderationBillMain_Temp_Add_BatchNo
    @HInterID int,
    @HBillType varchar(20),
    @HMaterID int,
    @HWhID int,
    @HSPID int,
    @HSCWhID int,
    @HSCSPID int,
    @HBatchNo varchar(255),
    @HSourceInterID int,
    @HSourceEntryID int,
    @HBarCode varchar(255),
    @HQty decimal(18,6)
as
begin
    insert into KF_PonderationBillMain_Temp (HInterID, HBillType, HMaterID, HWhID, HStockPlaceID, HSCWHID, HOutStockPlaceID, HBatchNo,
        HSourceInterID, HSourceEntryID, HBarCode, HQty, HMakeDate)
    values (@HInterID, @HBillType, @HMaterID, @HWhID, @HSPID, @HSCWhID, @HSCSPID, @HBatchNo, @HSourceInterID, @HSourceEntryID, @HBarCode, @HQty, getdate())
end
GO

-- 按批次清除：删去同一单据、物料、仓库仓位、批次、源单、条码的行
create procedure h_p_KF_PonderationBillMain_Temp_Clear_BatchNo
    @HInterID int,
    @HBillType varchar(20),
    @HMaterID int,
    @HWhID int,
    @HSPID int,
    @HSCWhID int,
    @HSCSPID int,
    @HBatchNo varchar(255),
    @HSourceInterID int,
    @HSourceEntryID int,
    @HBarCode varchar(255),
    @HQty decimal(18,6)
as
begin
    delete from KF_PonderationBillMain_Temp
    where HInterID = @HInterID and HBillType = @HBillType and HMaterID = @HMaterID and HWhID = @HWhID and HStockPlaceID = @HSPID
        and HSCWHID = @HSCWhID and HOutStockPlaceID = @HSCSPID and HBatchNo = @HBatchNo
        and HSourceInterID = @HSourceInterID and HSourceEntryID = @HSourceEntryID and HBarCode = @HBarCode
end
GO

-- ===== 工序计划单、BOM =====

-- 由生产任务单（K3 的 ICMO）按工艺路线 @HRoutingID 生成工序计划单（3715）；返回一行：9 成功，否则 0 与原因
create procedure h_p_Sc_ProcessPlanBill_Add2
    @HICMOInterID int,
    @HRoutingID int,
    @HInterID int,
    @HBillNo varchar(50),
    @HUser varchar(50)
as
begin
    if not exists (select 1 from ICMO where FInterID = @HICMOInterID)
    begin
        select 0 as HResult, '生产任务单不存在' as HRemark
        return
    end
    if not exists (select 1 from Gy_RoutingBillSub where HInterID = @HRoutingID)
    begin
        select 0 as HResult, '工艺路线没有工序' as HRemark
        return
    end
    if exists (select 1 from Sc_ProcessPlanMain where HICMOInterID = @HICMOInterID)
    begin
        select 0 as HResult, '该生产任务单已生成工序计划单' as HRemark
        return
    end
    insert into Sc_ProcessPlanMain (HInterID, HBillNo, HBillType, HBillSubType, HDate, HYear, HPeriod, HICMOInterID, HICMOBillNo,
        HMaterID, HUnitID, HPlanQty, HPlanBeginDate, HPlanEndDate, HMaker, HMakeDate)
    select @HInterID, @HBillNo, '3715', '3715', convert(varchar(10), getdate(), 120), year(getdate()), month(getdate()), FInterID, FBillNo,
        FItemID, FUnitID, Fauxqty, FPlanCommitDate, FPlanFinishDate, @HUser, convert(varchar(20), getdate(), 120)
    from ICMO where FInterID = @HICMOInterID
    insert into Sc_ProcessPlanSub (HInterID, HEntryID, HBillNo, HProcNo, HProcID, HCenterID, HQty, HTimeUnit, HPlanBeginDate, HPlanEndDate,
        HICMOInterID, HICMOBillNo, HSourceInterID, HSourceEntryID, HSourceBillType, HSourceBillNo, HReadyTime, HQueueTime, HMoveTime, HRemark)
    select @HInterID, r.HEntryID, @HBillNo, r.HProcNo, r.HProcID, r.HCenterID, i.Fauxqty, r.HTimeUnit, i.FPlanCommitDate, i.FPlanFinishDate,
        i.FInterID, i.FBillNo, i.FInterID, 0, '85', i.FBillNo, r.HReadyTime, r.HQueueTime, r.HMoveTime, r.HRemark
    from Gy_RoutingBillSub r, ICMO i
    where r.HInterID = @HRoutingID and i.FInterID = @HICMOInterID
    select 9 as HResult, '' as HRemark
end
GO

-- 由生产任务单生成工序计划单：工艺路线取任务单上的，没有则取物料的标准工艺路线
create procedure h_p_Sc_ProcessPlanBill_Add
    @HICMOInterID int,
    @HInterID int,
    @HBillNo varchar(50),
    @HUser varchar(50)
as
begin
    declare @HRoutingID int, @HMaterID int
    select @HRoutingID = isnull(FRoutingID, 0), @HMaterID = FItemID from ICMO where FInterID = @HICMOInterID
    if isnull(@HRoutingID, 0) = 0
        select top 1 @HRoutingID = HInterID from Gy_RoutingBillMain where HMaterID = @HMaterID order by HStandard desc, HInterID desc
    exec h_p_Sc_ProcessPlanBill_Add2 @HICMOInterID, @HRoutingID, @HInterID, @HBillNo, @HUser
end
GO

-- BOM 的子项物料在物料档案中不存在时逐条返回说明；无返回行表示不缺
create procedure h_p_Sc_ICBomBill_Tmp_MaterCheck
    @HInterID int
as
begin
    select '第 ' + cast(c.FEntryID as varchar(10)) + ' 行子项物料不存在（' + cast(c.FItemID as varchar(10)) + '）' as HRemark
    from ICBomChild c
    where c.FInterID = @HInterID and not exists (select 1 from t_ICItem i where i.FItemID = c.FItemID)
end
GO

-- 复制 BOM @HInterID 为新 BOM（新内码 @HNewInterID、新编号 @HNewBillNo、制单人 @HMakerID：K3 用户内码），返回新内码
create procedure h_p_Sc_ICBomBill_Add
    @HInterID int,
    @HNewInterID int,
    @HNewBillNo varchar(50),
    @HMakerID int
as
begin
    if not exists (select 1 from ICBom where FInterID = @HInterID)
    begin
        raiserror('BOM 不存在', 16, 1)
        return
    end
    insert into ICBom (FInterID, FTranType, FBomNumber, FNote, FParentID, FVersion, FStatus, FItemID, FUnitID, FAuxQty, FYield, FBOMSkip, FUseStatus, FOperatorID)
    select @HNewInterID, FTranType, @HNewBillNo, FNote, FParentID, FVersion, '0', FItemID, FUnitID, FAuxQty, FYield, FBOMSkip, FUseStatus, @HMakerID
    from ICBom where FInterID = @HInterID
    insert into ICBomChild (FInterID, FEntryID, FStockID, FSPID, FScrap, FItemID, FUnitID, FAuxQty, FQty, FOperID, FMaterielType, FNote)
    select @HNewInterID, FEntryID, FStockID, FSPID, FScrap, FItemID, FUnitID, FAuxQty, FQty, FOperID, FMaterielType, FNote
    from ICBomChild where FInterID = @HInterID
    select @HNewInterID as HInterID
end
GO

-- BOM 的制单人是否为该用户：返回 1 是、0 否
create procedure h_p_Sc_CheckMakerIsSame
    @HBomInterID int,
    @HUserID int
as
begin
    if exists (select 1 from ICBom where FInterID = @HBomInterID and FOperatorID = cast(@HUserID as varchar(20)))
        select 1 as HSame
    else
        select 0 as HSame
end
GO
